/*
 * Every delayMax seconds, spawns one of the lasers prefabs at spawnPos. The index follows a random
 * walk over 0 to 4 that moves one step each spawn and bounces off the ends, so the array needs at
 * least five entries.
 */
using UnityEngine;

public class ShaftMinibossRedLaserSPawner : MonoBehaviour
{
    public Transform spawnPos;
    public float delayMax;
    private float delayCurrent;

    public GameObject[] lasers;

    private int lastRnd;
    private int rndFinal;
    private bool doRnd;
    // Start is called before the first frame update
    void Start()
    {
        lastRnd = 0;
    }

    private void SpawnLaser()
    {
        int rndNormal = Random.Range(0, 2);
        doRnd = true;

        // The ends force the step inward, so starting from 0 the first spawn always uses index 1;
        // from 2, a roll of 0 gives 1.
        if(lastRnd == 0)
        {
            rndFinal = 1;
            doRnd = false;
        }
        if (lastRnd == 4)
        {
            rndFinal = 3;
            doRnd = false;
        }

        if (doRnd)
        {
            if (rndNormal == 0)
            {
                rndFinal = lastRnd - 1;
            }
            else
            {
                rndFinal = lastRnd + 1;
            }
        }
        Instantiate(lasers[rndFinal], spawnPos.position, transform.rotation);

        lastRnd = rndFinal;
    }

    // Update is called once per frame
    void Update()
    {
        delayCurrent += Time.deltaTime;
        if (delayCurrent >= delayMax)
        {
            delayCurrent = 0;
            SpawnLaser();
        }
    }
}
