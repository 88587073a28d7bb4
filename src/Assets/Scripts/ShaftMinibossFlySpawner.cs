using UnityEngine;

public class ShaftMinibossFlySpawner : MonoBehaviour
{
    public float maxDelay;
    private float currentDelay;
    public GameObject prefab;
    private GameObject spawnedGO;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Runs only on Hard or above. At most one spawned object exists at a time. Unity reports a
        // destroyed object as null, so the delay restarts once it is gone.
        if(spawnedGO == null && Manager.difficulty >= Difficult.Hard)
        {
            currentDelay += Time.deltaTime;
            if(currentDelay >= maxDelay)
            {
                currentDelay = 0;
                spawnedGO = Instantiate(prefab, transform.position, transform.rotation);
            }
        }
    }
}
