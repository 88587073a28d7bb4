/*
 * Keeps up to numberOfActiveEnemies enemies alive while the spawner is visible, spawning one per
 * spawnDelayMax seconds at spawnPos until numberOfEnemiesToSpawn is used up, or forever when
 * endlessSpawn is set. Each enemy gets dirX, the exit position and optionally the aggressive flag
 * before it is tracked in listOfSpawnedEnemies.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject enemyPrefab;
    public List<GameObject> listOfSpawnedEnemies;
    public bool hasTroopsToSpawn;
    public bool spawnAggressive;
    public bool endlessSpawn;
    public int numberOfActiveEnemies;
    public int numberOfEnemiesToSpawn;
    public Transform spawnPos;
    public Transform exitPos;
    public float spawnDelayMax;
    public float dirX;
    private float spawnDelay;
    public float enemyStartSpawnLayer;
    public float enemyEndSpawnLayer;

    private void Start()
    {
        // Update runs only between OnBecameVisible and OnBecameInvisible, so spawning pauses off
        // screen.
        enabled = false;
    }

    private void OnBecameVisible()
    {
        enabled = true;
    }

    private void OnBecameInvisible()
    {
        enabled = false;
    }

    void CheckSpawnedEnemies()
    {
        // Destroyed enemies compare equal to null; walking backwards keeps RemoveAt from skipping
        // entries.
        for (int i = listOfSpawnedEnemies.Count - 1; i >= 0; i--)
        {
            if (listOfSpawnedEnemies[i] == null)
                listOfSpawnedEnemies.RemoveAt(i);
        }
    }

    private void Update()
    {
        if (hasTroopsToSpawn)
        {
            CheckSpawnedEnemies();
            if (listOfSpawnedEnemies.Count < numberOfActiveEnemies)
            {
                if (numberOfEnemiesToSpawn > 0 || endlessSpawn)
                {
                    // The delay advances only while below the cap; in endless mode
                    // numberOfEnemiesToSpawn keeps dropping below zero and is ignored.
                    spawnDelay += Time.deltaTime;
                    if (spawnDelay > spawnDelayMax)
                    {
                        spawnDelay = 0;
                        GameObject instantiatedEnemy = Instantiate(enemyPrefab, spawnPos.position, Quaternion.identity);
                        instantiatedEnemy.GetComponent<AI_Runner>().dirX = dirX;
                        if (spawnAggressive)
                            instantiatedEnemy.GetComponent<AI_basic>().aggred = true;
                        instantiatedEnemy.GetComponent<AI_basic>().spawningInProgress = true;
                        instantiatedEnemy.GetComponent<AI_basic>().changeLayerPos = exitPos.position;
                        numberOfEnemiesToSpawn -= 1;
                        listOfSpawnedEnemies.Add(instantiatedEnemy);
                    }
                }
                else
                    hasTroopsToSpawn = false;
            }
        }
    }
}
