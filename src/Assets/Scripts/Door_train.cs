/*
 * Drives a door animator from a linked spawner. The door opens shortly before the spawner's delay
 * runs out while no spawned enemy is alive. It closes either once the enemy is gone after spawning
 * time has passed, or after openTimeMax seconds.
 */
using UnityEngine;

public class Door_train : MonoBehaviour
{
    public Spawner_Flyer spawner_;
    public ParticleSystem particles;
    public Animator anim;

    public float preOpenTimeMax;
    public float openTimeMax;
    private float preOpenTimeCurrent;
    private float openTimeCurrent;

    private bool open;

    void Start()
    {
        
    }

    public void SpawnParticles()
    {
        particles.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (open)
        {
            openTimeCurrent += Time.deltaTime;
            // Closes early when no enemy is alive and the whole spawn window has passed, with a
            // 0.1 s margin.
            if (spawner_.spawnedEnemy == null && openTimeCurrent > spawner_.spawnDelayMax + preOpenTimeMax + 0.1f)
            {
                openTimeCurrent = 0;
                open = false;
                anim.SetTrigger("Close");
            }
            else
            {
                if (openTimeCurrent >= openTimeMax)
                {
                    openTimeCurrent = 0;
                    open = false;
                    anim.SetTrigger("Close");
                }
            }
        }
        else
        {
            // Opens preOpenTimeMax seconds ahead of the spawn; e.g. with spawnDelayMax 3 and
            // preOpenTimeMax 0.5 it opens once spawnDelayCurrent reaches 2.5.
            if (spawner_.spawnDelayCurrent >= spawner_.spawnDelayMax - preOpenTimeMax && spawner_.spawnedEnemy == null)
            {
                // Waits until the current animation has finished, so a closing animation completes
                // before the door reopens.
                if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                {
                    anim.SetTrigger("Open");
                    open = true;
                }
            }
        }        
    }
}
