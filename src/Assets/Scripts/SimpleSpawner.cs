/*
 * Spawns a randomly chosen prefab from listOfEnemies at spawnPos every spawnDelayMax seconds, with
 * the delay picked by difficulty. It starts disabled, begins spawning once it becomes visible, and
 * destroys itself once no camera renders it.
 */
using UnityEngine;

public class SimpleSpawner : MonoBehaviour
{
    public GameObject[] listOfEnemies;
    public float spawnDelayMax;
    public float spawnDelayMaxNormal;
    public float spawnDelayMaxEasy;
    private float spawnDelayCurrent;

    public Transform spawnPos;

    // Start is called before the first frame update
    void Start()
    {
        SetDifficulty();
        enabled = false;
    }

    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                spawnDelayMax = spawnDelayMaxEasy;
                break;
            case Difficult.normal:
                spawnDelayMax = spawnDelayMaxNormal;
                break;
        }
    }

    private void OnBecameVisible()
    {
        enabled = true;
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    private GameObject GetRandomEnemy()
    {
        // The integer Random.Range excludes its upper bound, so every index from 0 to Length - 1
        // can be picked; an empty array throws.
        return listOfEnemies[Random.Range(0, listOfEnemies.Length)];
    }

    private void Spawn()
    {
        Instantiate(GetRandomEnemy(), spawnPos.position, Quaternion.identity);
    }

    // Update is called once per frame
    void Update()
    {
        spawnDelayCurrent += Time.deltaTime;
        if(spawnDelayCurrent >= spawnDelayMax)
        {
            Spawn();
            spawnDelayCurrent = 0;
        }
    }
}
