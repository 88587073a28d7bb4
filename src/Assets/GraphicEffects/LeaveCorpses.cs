/*
 * Runs a timed death explosion. Start shakes the main camera for lifeTimeMax seconds. When that
 * time has passed, Update stops the sounds and particles, destroys the enemy passed to
 * SetUpExplosion, optionally spawns a corpse prefab and removes this object five seconds later.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaveCorpses : MonoBehaviour, IDeathExplosion
{
    //Big Burust Effect Script --//

    public SoundOfManyExplosions explosionsSounds;
    public List<ParticleSystem> particles;

    //Params
    public float lifeTimeMax;
    public float soundTimerMax;

    //Timers
    private float lifeTimeCurrent;
    private float soundTimerCurrent;

    //Tricks

    private bool stopped;
    public GameObject corpses;
    public GameObject objectToDestroy;

    // Use this for initialization
    private void Start()
    {
        Camera.main.GetComponent<ChasePlayerCamera>().Shake(lifeTimeMax);
    }

    public void SetUpExplosion(GameObject _go)
    {
        objectToDestroy = _go;
    }

    // Update is called once per frame
    private void Update()
    {
        // stopped makes the ending run once, even though the object lives on for five more
        // seconds.
        if (!stopped)
        {
            lifeTimeCurrent += Time.deltaTime;

            if (lifeTimeCurrent >= lifeTimeMax)
            {
                stopped = true;

                foreach (ParticleSystem ps in particles)
                {
                    // The sound Stop call runs once per particle system rather than once in total.
                    explosionsSounds.Stop();
                    ps.Stop();
                }

                Destroy(gameObject, 5); //Until last sounds end

                Destroy(objectToDestroy); //Enemy

                if (corpses != null)
                {
                    Instantiate(corpses, transform.position, transform.rotation);
                }
            }

        }
    }
}
