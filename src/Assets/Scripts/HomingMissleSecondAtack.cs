using UnityEngine;

public class HomingMissleSecondAtack : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Detaches at start so the missile no longer follows its spawner.
        transform.parent = null;
    }
}
