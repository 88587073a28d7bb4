/*
 * Spawns RoofCrawler copies at its own position while off-screen, at random delays drawn from a
 * difficulty-chosen range, in packs of packSize followed by a pauseTimeMax pause, and removes
 * itself once it becomes visible.
 */
using UnityEngine;

public class InvisibleSpawner : MonoBehaviour
{
    public GameObject go;
    public float spawnDelayMin, spawnDelayMax, dirX, pauseTimeMax;
    float delayCurrent, delayMaxCurrent, pauseTimeCurrent;
    public int packSize;
    int currentPackSize;
    bool pause;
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
        // Difficulty values other than Easy and Normal keep the inspector's spawnDelayMin and
        // spawnDelayMax.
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
        if (pause)
        {
            pauseTimeCurrent += Time.deltaTime;
            if(pauseTimeCurrent >= pauseTimeMax)
            {
                pause = false;
                pauseTimeCurrent = 0;
            }
            return;
        }
        delayCurrent += Time.deltaTime;
        if(delayCurrent >= delayMaxCurrent)
        {
            // With packSize 3 the third spawn of a pack still happens on the frame the pause
            // begins, giving three crawlers per pack; a packSize of 1 or less pauses after every
            // spawn.
            currentPackSize++;
            if(currentPackSize >= packSize) 
            { 
                currentPackSize = 0;
                pause = true;
            }
            
            delayMaxCurrent = UnityEngine.Random.Range(
                spawnDelayMin,
                spawnDelayMax
                );
            delayCurrent = 0;

            GameObject crawler = Instantiate(go, transform.position, transform.rotation);
            // The prefab must carry a RoofCrawler, which receives this spawner's dirX.
            crawler.GetComponent<RoofCrawler>().dirX = dirX;
            
        }
    }
}
