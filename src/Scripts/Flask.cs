using UnityEngine;

public class Flask : MonoBehaviour
{
    // Start is called before the first frame update

    public GameObject crawler;
    public Transform spawnPos;

    /// <summary>
    /// On its first frame, the object replaces itself with crawler at spawnPos.
    /// </summary>
    void Start()
    {
        Instantiate(crawler, spawnPos.position, spawnPos.rotation);
        Destroy(gameObject);
    }
}
