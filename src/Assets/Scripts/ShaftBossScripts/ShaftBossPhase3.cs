/*
 * Runs a four-state attack sequence from Update. State 0 flashes the left danger warning for
 * dangerShowMax seconds and then docks the gun holder. State 1 sweeps the holder to endFirePos
 * with the targeting laser and the audio source on. State 2 fires the left big laser and then the
 * right one, each after a warm-up. State 3 hands bossShaft on to phase 3 and deactivates.
 * DestroyBoss stops whichever effects belong to the current state.
 */
using UnityEngine;

public class ShaftBossPhase3 : MonoBehaviour
{
    public AudioSource source;
    public BossShaftDangerFlash dangerLeft;
    public BossShaftDangerFlash dangerRight;
    public ShaftBossAutodocker docker;
    public BossShaft bossShaft;

    public Animator gun1, gun1Cover;
    public Animator gun2, gun2Cover;
    public int spriteLayer1, spriteLayer2;
    private int currentPhase = 0;

    public GameObject gunHolder;
    public GameObject gunHolderTargetingLaser;
    public GameObject bulletPrefab;
    public ParticleSystem bigLaserWarmingUpLeft;
    public ParticleSystem bigLaserWarmingUpRight;
    public ShaftBossBigLaser bigLaserFireLeft;
    public ShaftBossBigLaser bigLaserFireRight;
    public Transform dockingPos;
    public Transform firePos1, firePos2;
    public Transform endFirePos;
    public float speedDocking;
    public float minDeltaToTarget;
    public float speed;
    public float dangerShowMax;
    public float bigLaserWarminUpMax;
    public float bigLaserFireMax;
    public float fasterLeftBigGunFire;
    private float dangerShowMaxCurrent;
    private float shootDelayCurrent;
    private float bigLaserWarminUpCurrent;
    private float bigLaserFireCurrent;
    private bool fireRightGun;
    /// <summary>
    /// Whether the warning before docking has finished; docking movement waits on it.
    /// </summary>
    private bool dangerRapidFireWasShown;
    /// <summary>
    /// Whether the current big laser has finished warming up and is firing.
    /// </summary>
    private bool dangerBigGunFireWasShown;
    /// <summary>
    /// False while the left laser is in use and true once the sequence has moved on to the right
    /// one.
    /// </summary>
    private bool bigLaserRightFiring;
    private bool bossIsDead;

    public void ResetPhase()
    {
        bigLaserFireCurrent = 0f;
        bigLaserRightFiring = false;
        dangerRight.Restart();
        dangerBigGunFireWasShown = false;
        dangerRapidFireWasShown = false;
        dangerShowMaxCurrent = 0f;
        currentPhase = 0;
        dangerLeft.Restart();
        bigLaserWarminUpCurrent = 0f;
        bigLaserFireLeft.StopFire(false);
        bigLaserFireRight.StopFire(false);
    }

    public void DestroyBoss()
    {
        bossIsDead = true;
        source.Stop();
        dangerLeft.Stop();
        dangerRight.Stop();
        // In state 1 the targeting laser, the audio and the docker's auto-docking are still
        // active, so they are switched off here.
        if (currentPhase == 1)
        {
            docker.autoDocking = false;
            gunHolderTargetingLaser.SetActive(false);
            source.Stop();
            docker.SpawnSmoke();
        }
        if (currentPhase == 2)
        {
            bigLaserWarmingUpLeft.Stop();
            bigLaserWarmingUpRight.Stop();
            // Only the laser that belongs to the current stage of the sequence is stopped.
            if (bigLaserRightFiring)
            {
                bigLaserFireRight.StopFire(true);
            }
            else
            {
                bigLaserFireLeft.StopFire(true);
            }
        }
    }

    private void DockRoofGun()
    {
        if (dangerRapidFireWasShown)
        {
            // Moves only in x, at speedDocking; reaching the dock within minDeltaToTarget starts
            // the sweep.
            gunHolder.transform.position = Vector2.MoveTowards(gunHolder.transform.position, new Vector2(dockingPos.position.x, gunHolder.transform.position.y), speedDocking * Time.deltaTime);
            if (Mathf.Abs(dockingPos.position.x - gunHolder.transform.position.x) <= minDeltaToTarget)
            {
                source.Play();
                gunHolderTargetingLaser.SetActive(true);
                currentPhase = 1;
            }
        }
        else
        {
            // Play is called every frame until dangerShowMax has elapsed; after that the flag
            // sends later frames to the docking branch.
            dangerLeft.Play();
            dangerShowMaxCurrent += Time.deltaTime;
            if (dangerShowMaxCurrent >= dangerShowMax)
            {
                dangerShowMaxCurrent = 0f;
                dangerRapidFireWasShown = true;
                dangerLeft.Stop();
            }
        }
    }

    private void RapidFire()
    {
        gunHolder.transform.position = Vector2.MoveTowards(gunHolder.transform.position, new Vector2(endFirePos.position.x, gunHolder.transform.position.y), speed * Time.deltaTime);
        if (Mathf.Abs(endFirePos.position.x - gunHolder.transform.position.x) <= minDeltaToTarget)
        {
            // The end of the sweep starts state 2. It shows the right-side warning and begins
            // warming up the left laser, so the left laser fires first.
            docker.autoDocking = true;
            docker.SpawnSmoke();
            currentPhase = 2;
            dangerRight.Play();
            bigLaserWarmingUpLeft.Play();
            gunHolderTargetingLaser.SetActive(false);
            source.Stop();
        }
    }

    /// <summary>
    /// Left laser: warm up for bigLaserWarminUpMax, then fire for bigLaserFireMax. Right laser:
    /// warm up and then fire for bigLaserFireMax, after which the state becomes 3.
    /// </summary>
    private void BigLaserFire()
    {
        if (dangerBigGunFireWasShown)
        {
            bigLaserFireCurrent += Time.deltaTime;
            if (bigLaserRightFiring)
            {
                if (bigLaserFireCurrent >= bigLaserFireMax)
                {
                    bigLaserFireRight.StopFire(true);
                    currentPhase = 3;
                    bigLaserRightFiring = false;
                }
            }
            else
            {
                if (bigLaserFireCurrent >= bigLaserFireMax)
                {
                    // The fire timer is reset for the right laser. The warm-up timer is not reset
                    // here, because it was already preset when the left laser started.
                    bigLaserFireCurrent = 0f;
                    bigLaserFireLeft.StopFire(true);
                    bigLaserRightFiring = true;
                    dangerBigGunFireWasShown = false;
                    bigLaserWarmingUpRight.Play();
                    dangerLeft.Play();
                }
            }
        }
        else
        {
            bigLaserWarminUpCurrent += Time.deltaTime;
            if (bigLaserWarminUpCurrent >= bigLaserWarminUpMax)
            {
                if (bigLaserRightFiring)
                {
                    bigLaserWarminUpCurrent = 0f;
                    bigLaserWarmingUpRight.Stop();
                    bigLaserFireRight.StartFire();
                    dangerLeft.Stop();
                    dangerBigGunFireWasShown = true;
                }
                else
                {
                    // Presetting the timer shortens the right laser's warm-up. With
                    // bigLaserWarminUpMax 3 and fasterLeftBigGunFire 1, the right laser warms for
                    // 2 seconds instead of 3.
                    bigLaserWarminUpCurrent = fasterLeftBigGunFire;
                    bigLaserWarmingUpLeft.Stop();
                    bigLaserFireLeft.StartFire();
                    dangerRight.Stop();
                    dangerBigGunFireWasShown = true;
                }
            }
        }
    }

    private void EndPhase()
    {
        bossShaft.currentPhase = 3;
        bossShaft.pauseBetweenPhases = true;
        bossShaft.phaseEnabled = false;
        // ResetPhase restarts the danger flashes, so the left one is stopped again right
        // afterwards, before deactivation.
        ResetPhase();
        dangerLeft.Stop();
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if (bossIsDead)
            return;

        switch (currentPhase)
        {
            case 0:
                DockRoofGun();
                break;
            case 1:
                RapidFire();
                break;
            case 2:
                BigLaserFire();
                break;
            case 3:
                EndPhase();
                break;
        }
    }
}
