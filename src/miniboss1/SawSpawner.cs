/*
 * Spawns a saw at spawnPos every few seconds, with the delay chosen by difficulty, and gives each
 * saw the startPos position. It destroys itself once the main camera is yDistanceToDestroy or more
 * above it.
 */
using UnityEngine;

public class SawSpawner : MonoBehaviour
{
    public float spawnDelayEasy;
    public float spawnDelayNormal;
    public float spawnDelayHard;
    public float yDistanceToDestroy;
    float spawnDelayMax;
    float spawnDelayCurrent;
    public GameObject saw;
    public Transform spawnPos;
    public Transform startPos;

    void Start()
    {
        SetDifficulty();
    }
    void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy: spawnDelayMax = spawnDelayEasy; break;
            case Difficult.normal: spawnDelayMax = spawnDelayNormal; break;
            case Difficult.Hard: spawnDelayMax = spawnDelayHard; break;
        }
    }

    void CheckVisibility()
    {
        // For example, camera y 25, spawner y 14 and yDistanceToDestroy 10 give a gap of 11, so
        // the spawner is removed.
        if (Camera.main.transform.position.y - transform.position.y >= yDistanceToDestroy)
        {
            Destroy(gameObject);
        }
    }
    void Update()
    {
        CheckVisibility();
        spawnDelayCurrent += Time.deltaTime;
        if (spawnDelayCurrent >= spawnDelayMax)
        {
            // Resetting to 0 drops any overshoot from that frame.
            spawnDelayCurrent = 0;
            GameObject newSaw = Instantiate(saw, spawnPos.position, spawnPos.rotation);
            newSaw.GetComponent<Saw>().startPos = startPos.position;
        }
    }
}
