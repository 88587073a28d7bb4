/*
 * Spawns AI_Runner copies at its own position while off-screen, one per random delay from a
 * difficulty-chosen range, and removes itself once it becomes visible.
 */
using UnityEngine;

public class InvisibleSpawnerCrowler : MonoBehaviour
{
    public GameObject go;
    public float spawnDelayMin, spawnDelayMax, dirX;
    float delayCurrent, delayMaxCurrent;
    public float spawnDelayMinNormal, spawnDelayMaxNormal;
    public float spawnDelayMinEasy, spawnDelayMaxEasy;

    private void Start()
    {
        SetDifficulty();
        delayMaxCurrent = UnityEngine.Random.Range(
            spawnDelayMin,
            spawnDelayMax
            );
    }

    private void SetDifficulty()
    {
        // Difficulty values other than Easy and Normal keep the inspector's delay range.
        switch ((Manager.Difficulty)Manager.difficulty)
        {
            case Manager.Difficulty.Easy:
                {
                    spawnDelayMin = spawnDelayMinEasy;
                    spawnDelayMax = spawnDelayMaxEasy;
                    break;
                }
            case Manager.Difficulty.Normal:
                {
                    spawnDelayMin = spawnDelayMinNormal;
                    spawnDelayMax = spawnDelayMaxNormal;
                    break;
                }
        }
    }

    private void OnBecameVisible()
    {
        Destroy(gameObject);
    }
    private void Update()
    {

        // Unlike the pack spawner, spawns continue with no pauses until the spawner is destroyed.
        delayCurrent += Time.deltaTime;
        if(delayCurrent >= delayMaxCurrent)
        {
            
            delayMaxCurrent = UnityEngine.Random.Range(
                spawnDelayMin,
                spawnDelayMax
                );
            delayCurrent = 0;

            GameObject crawler = Instantiate(go, transform.position, transform.rotation);
            // The prefab must carry an AI_Runner, which receives this spawner's dirX.
            crawler.GetComponent<AI_Runner>().dirX = dirX;
            
        }
    }
}
