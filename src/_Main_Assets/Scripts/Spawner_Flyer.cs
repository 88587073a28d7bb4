/*
 * Spawns one randomly chosen flyer at a time from listOfEnemies once the spawner is on screen,
 * waiting spawnDelayMax seconds after the previous flyer is gone and pointing each new one at
 * exitPos. The spawner destroys itself when it leaves view.
 */
using UnityEngine;

public class Spawner_Flyer : MonoBehaviour
{

    public GameObject[] listOfEnemies;
    public GameObject spawnedEnemy;
    public Transform spawnPos;
    public Transform exitPos;
    public float spawnDelayMax, spawnDelayMaxNormal, spawnDelayMaxEasy;
    public float spawnDelayCurrent;

    void Start()
    {
        SetDifficulty();
        enabled = false;
        foreach (GameObject flyer in listOfEnemies)
        {
            flyer.GetComponent<AI_FlyingBotCloser>().SwitchVisibilityMask(SpriteMaskInteraction.VisibleOutsideMask);
        }
    }

    void SetDifficulty()
    {

        // Only Easy and normal override spawnDelayMax; any other difficulty keeps the Inspector
        // value.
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

    GameObject GetRandomEnemy()
    {
        // The int overload excludes the upper bound, so every index can be picked; the array needs
        // at least one entry.
        return listOfEnemies[Random.Range(0, listOfEnemies.Length)];

    }

    void Spawn()
    {
        GameObject tmpFlyer = Instantiate(GetRandomEnemy(), spawnPos.position, Quaternion.identity);
        tmpFlyer.GetComponent<AI_FlyingBotCloser>().SetUpFlyer(exitPos.position,true);
        spawnedEnemy = tmpFlyer;
    }

    // Update is called once per frame
    void Update()
    {
        // A destroyed flyer compares equal to null, so the timer runs again only after the
        // previous flyer is gone.
        if (spawnedEnemy != null)
            return;
        spawnDelayCurrent += Time.deltaTime;

        if(spawnDelayCurrent >= spawnDelayMax)
        {
            Spawn();
            spawnDelayCurrent = 0;
        }
    }
}
