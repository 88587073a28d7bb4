/*
 * Runs a door that releases enemies in packs. Once the camera passes the door by triggerPos on x,
 * the Open animation and sound start, and EndOpenDoor then enables spawning. Enemies appear every
 * spawnDelayMax seconds until numberOfEnemiesInPackMax have come out, then packDelayMax seconds
 * pass before the next pack, bounded by numberOfActiveEnemies alive and numberOfEnemiesToSpawn in
 * total unless endlessSpawn is set. Nothing happens while the game is paused or the linked
 * EnemyHealth is dead.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spawner_Runner : MonoBehaviour
{
    public Animator anim;
    public EnemyHealth enemyHealth;
    public GameObject enemyPrefab;
    public List<GameObject> listOfSpawnedEnemies;
    public bool hasTroopsToSpawn;
    public bool endlessSpawn;
    public int numberOfActiveEnemies;
    public int numberOfEnemiesToSpawn;
    public int enemyStartSpawnLayer;
    public int enemyEndSpawnLayer;
    public int numberOfEnemiesInPackMax;
    private int numberOfEnemiesInPackCurrent;
    public Transform spawnPos;
    public Transform changeLayerPos;
    public Transform lerpExitPos;
    public Transform damageablePos;
    public float spawnDelayMax;
    public float packDelayMax;
    public float dirX;
    public float packDelayCurrent;
    public float triggerPos;
    private float spawnDelay;
    private bool doorOpen;
    private bool triggered;
    public Color darknessColor;
    public AudioSource audioSource;
    public float packDelayMaxNormal, packDelayEasy;
    

    private void Start()
    {
        SetDifficulty();
        enabled = false;
        triggered = false;

    }

    void SetDifficulty()
    {
        
        // Only Easy and normal override packDelayMax; other difficulties keep the Inspector value.
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                packDelayMax = packDelayEasy;
                break;
            case Difficult.normal:
                packDelayMax = packDelayMaxNormal;
                break;
        }

    }

    public void EndOpenDoor()
    {
        doorOpen = true;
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
        for (int i = listOfSpawnedEnemies.Count - 1; i >= 0; i--)
        {
            if (listOfSpawnedEnemies[i] == null)
                listOfSpawnedEnemies.RemoveAt(i);
        }
    }

    /// <summary>
    /// Configures each enemy with dirX, the entry positions, the start and end sprite layers and
    /// darknessColor, sets it to the Untagged tag and layer 0, and counts it against
    /// numberOfEnemiesToSpawn.
    /// </summary>
    void Spawn()
    {
        spawnDelay = 0;
        GameObject instantiatedEnemy = Instantiate(enemyPrefab, spawnPos.position, Quaternion.identity);
        instantiatedEnemy.GetComponent<AI_Runner>().dirX = dirX;
        instantiatedEnemy.GetComponent<AI_basic>().spawningInProgress = true;
        instantiatedEnemy.GetComponent<AI_basic>().changeLayerPos = changeLayerPos.position;
        instantiatedEnemy.GetComponent<AI_basic>().lerpExitPos = lerpExitPos.position;
        instantiatedEnemy.GetComponent<AI_basic>().damageablePos = damageablePos.position;
        instantiatedEnemy.GetComponent<AI_Runner>().borningSpriteLayer = enemyStartSpawnLayer;
        instantiatedEnemy.GetComponent<AI_Runner>().normalSpriteLayer = enemyEndSpawnLayer;
        instantiatedEnemy.GetComponent<AI_Runner>().SetFlashColor(darknessColor);
        instantiatedEnemy.tag = "Untagged";
        instantiatedEnemy.layer = 0;
        numberOfEnemiesToSpawn -= 1;
        listOfSpawnedEnemies.Add(instantiatedEnemy);
    }

    private void Update()
    {
        if (Manager.GetPauseState())
            return;

        if (enemyHealth != null && enemyHealth.isDead)
            return;

        if (!triggered)
        {
            // Fires once when the camera's x exceeds the spawner's x plus triggerPos; with no anim
            // assigned, triggered stays false and the check repeats each frame.
            if (transform.position.x + triggerPos < Camera.main.transform.position.x)
            {
                if (anim != null)
                {
                    audioSource.Play();
                    anim.SetTrigger("Open");
                    triggered = true;
                }
            }
        }
        // Nothing spawns until EndOpenDoor sets doorOpen.
        if (!doorOpen)
            return;
        if (hasTroopsToSpawn)
        {
            CheckSpawnedEnemies();
            // endlessSpawn lifts both the alive cap and the total count.
            if (listOfSpawnedEnemies.Count < numberOfActiveEnemies || endlessSpawn)
            {
                if (numberOfEnemiesToSpawn > 0 || endlessSpawn)
                {
                    packDelayCurrent += Time.deltaTime;

                    // Traced with counters at zero and below the cap: packDelayMax 2,
                    // spawnDelayMax 0.5 and numberOfEnemiesInPackMax 3 give enemies about 2.5, 3
                    // and 3.5 s after the door opens; the third resets packDelayCurrent, so the
                    // next pack starts near 6 s.
                    if(packDelayCurrent > packDelayMax)
                    {

                    spawnDelay += Time.deltaTime;
                        if (spawnDelay > spawnDelayMax)
                        {
                            numberOfEnemiesInPackCurrent++;
                            // The counter rises before Spawn, so the pack's last enemy still
                            // spawns in the frame that starts the pause; a max of 0 or 1 pauses
                            // after every enemy.
                            if (numberOfEnemiesInPackCurrent >= numberOfEnemiesInPackMax)
                            {
                                numberOfEnemiesInPackCurrent = 0;
                                packDelayCurrent = 0;
                            }
                            Spawn();
                        }
                    }
                }
                else
                    hasTroopsToSpawn = false;
            }
        }
    }
}
