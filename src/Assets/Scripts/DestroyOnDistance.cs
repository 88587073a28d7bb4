using UnityEngine;

/// <summary>
/// Removes this object once the main camera is more than destroyDistance to its right.
/// </summary>
public class DestroyOnDistance : MonoBehaviour
{
    public float destroyDistance;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // One-sided check: objects ahead of the camera, or left behind by less than
        // destroyDistance, are kept.
        if (Camera.main.transform.position.x - transform.position.x > destroyDistance)
        {
            Destroy(gameObject);
        }
    }
}
