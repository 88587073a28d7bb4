/*
 * Runs a per-frame state machine keyed on currentPhase. In state 0 the gun holder tracks the
 * player's x and alternates shots between two guns. State 1 slides the holder to the docking x.
 * State 2 spawns two complex bullets and waits for both to be gone. State 3 hands control back to
 * bossShaft and deactivates this object. Every floor shot is kept in fireWallList so ClearUp can
 * destroy the ones still alive, and that list is only created in ResetPhase, so ResetPhase has to
 * run before the first shot.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShaftBossPhase1 : MonoBehaviour
{
    public BossShaft bossShaft;
    public Animator gun1, gun1Cover;
    public Animator gun2, gun2Cover;
    public GameObject gunHolder;
    public GameObject bulletPrefab;
    public GameObject complexBulletPrefab;
    public GameObject cleaner;
    public GameObject fireSound;
    public Transform firePos1, firePos2;
    public Transform dockingPos;
    public Transform bigGunFirePosLeft;
    public Transform bigGunFirePosRight;
    public Transform bigGunFirePosExitLeft;
    public Transform bigGunFirePosExitRight;
    public Transform roofGunMiddle;
    public float speedChase;
    public float speedDocking;
    public float minDeltaToFire;
    public float firingPauseTimeMax;
    public float gun1XCorrection;
    public float gun2XCorrection;
    public float volume;
    /// <summary>
    /// Time spent in the current pause after a shot; it only counts while firingPause is true.
    /// </summary>
    private float firingPauseTimeCurrent;
    private bool firingPause;
    private bool bigGunEnabled;
    private bool bossIsDead;
    public int fireCounterMax;
    public int spriteLayer1, spriteLayer2;
    public int currentPhase = 0;
    /// <summary>
    /// Number of completed shots in this chase. Its parity picks the gun, and reaching
    /// fireCounterMax ends the chase: with fireCounterMax 4 the shots go gun1, gun2, gun1, gun2 and
    /// then the state becomes 1.
    /// </summary>
    private int fireCounter = 0;

    private GameObject bullet1, bullet2, cleanerSpanwed;

    public AudioClip audioClip1, audioClip2;

    private List<GameObject> fireWallList;

    // Difficulty
    public int fireCounterMaxNormal;
    public int fireCounterMaxEasy;

    private void Start()
    {
        SetDifficulty();
    }

    /// <summary>
    /// Difficulties other than Easy and normal leave the inspector value of fireCounterMax
    /// unchanged.
    /// </summary>
    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                fireCounterMax = fireCounterMaxEasy;
                break;
            case Difficult.normal:
                fireCounterMax = fireCounterMaxNormal;
                break;
        }
    }

    public void ResetPhase()
    {
        fireWallList = new List<GameObject>();
        bigGunEnabled = false;
        currentPhase = 0;
        fireCounter = 0;
    }

    public void DestroyBoss()
    {
        bossIsDead = true;
    }

    private void Fire()
    {
        // An even counter fires gun1 at firePos1 with spriteLayer1, and an odd counter fires gun2
        // at firePos2 with spriteLayer2. Each shot also spawns a sound object with its own clip.
        if (fireCounter % 2 == 0)
        {
            gun1.SetTrigger("Fire");
            gun1Cover.SetTrigger("Fire");
            GameObject gun1Fire = Instantiate(bulletPrefab, firePos1.position, firePos1.rotation);
            gun1Fire.GetComponentInChildren<ParticleSystemRenderer>().sortingOrder = spriteLayer1;
            fireWallList.Add(gun1Fire);

            GameObject sound = Instantiate(fireSound, transform.position, transform.rotation);
            sound.GetComponent<SelfDestroySound>().SetUpSound(audioClip1, volume);
        }
        else
        {
            gun2.SetTrigger("Fire");
            gun2Cover.SetTrigger("Fire");
            GameObject gun2Fire = Instantiate(bulletPrefab, firePos2.position, firePos1.rotation);
            gun2Fire.GetComponentInChildren<ParticleSystemRenderer>().sortingOrder = spriteLayer2;
            fireWallList.Add(gun2Fire);

            GameObject sound = Instantiate(fireSound, transform.position, transform.rotation);
            sound.GetComponent<SelfDestroySound>().SetUpSound(audioClip2, volume);
        }
    }

    /// <summary>
    /// Alternates between moving and pausing. A shot starts the pause, and fireCounter only
    /// advances when the pause ends, so the next movement already aims with the other gun's
    /// correction.
    /// </summary>
    private void ChasePlayer()
    {
        if (firingPause)
        {
            firingPauseTimeCurrent += Time.deltaTime;
            if (firingPauseTimeCurrent >= firingPauseTimeMax)
            {
                firingPauseTimeCurrent = 0;
                firingPause = false;
                fireCounter++;
                if (fireCounter >= fireCounterMax)
                {
                    fireCounter = 0;
                    currentPhase = 1;
                }
            }
        }
        else
        {
            float tempX;

            // The target x is the player's current x shifted by the correction of the gun that
            // fires next.
            if (fireCounter % 2 == 0)
                tempX = Manager.player.transform.position.x + gun1XCorrection;
            else
                tempX = Manager.player.transform.position.x + gun2XCorrection;

            // Only x moves toward the target; y is kept, and each frame covers at most speedChase
            // * deltaTime.
            gunHolder.transform.position = Vector2.MoveTowards(gunHolder.transform.position, new Vector2(tempX, gunHolder.transform.position.y), speedChase * Time.deltaTime);
            
            // A shot fires as soon as the holder is within minDeltaToFire of the target. Setting
            // firingPause first keeps this to one shot per approach.
            if (Mathf.Abs(tempX - gunHolder.transform.position.x) <= minDeltaToFire)
            {
                firingPause = true;
                firingPauseTimeCurrent = 0;
                Fire();
            }
        }
    }

    private void DockRoofGun()
    {
        // Docks at the same tolerance used for firing, then moves to state 2.
        gunHolder.transform.position = Vector2.MoveTowards(gunHolder.transform.position, new Vector2(dockingPos.position.x, gunHolder.transform.position.y), speedDocking * Time.deltaTime);
        if (Mathf.Abs(dockingPos.position.x - gunHolder.transform.position.x) <= minDeltaToFire)
            currentPhase = 2;
    }

    private void BigGunFire()
    {
        // bigGunEnabled makes the two bullets spawn once per run of this state; ResetPhase clears
        // it for the next run.
        if (!bigGunEnabled)
        {
            bigGunEnabled = true;
            bullet1 = Instantiate(complexBulletPrefab, bigGunFirePosLeft.position, transform.rotation);
            bullet1.GetComponent<ShaftBossBulletRot>().exitPos = bigGunFirePosExitLeft;
            bullet2 = Instantiate(complexBulletPrefab, bigGunFirePosRight.position, transform.rotation);
            bullet2.GetComponent<ShaftBossBulletRot>().exitPos = bigGunFirePosExitRight;
        }
        else
        {
            // Destroyed Unity objects compare equal to null, so the state ends only after both big
            // bullets are gone.
            if (bullet1 == null && bullet2 == null)
                currentPhase = 3;
        }
    }

    private void ClearUp()
    {
        // Tells bossShaft that its next phase is 1 and that it should pause before enabling it.
        bossShaft.currentPhase = 1;
        bossShaft.pauseBetweenPhases = true;
        bossShaft.phaseEnabled = false;

        // Entries that were already destroyed are skipped; the others receive DestroyFire.
        foreach (var fireWall in fireWallList)
            if (fireWall != null)
                fireWall.GetComponent<ShaftBossFloorFire>().DestroyFire();

        // Resetting before deactivation means the next activation starts again at the chase with
        // zero shots.
        ResetPhase();
        gameObject.SetActive(false);
    }

    private void Update()
    {
        // Once DestroyBoss has run, nothing here clears bossIsDead, so the object stays frozen.
        if (bossIsDead)
            return;

        switch (currentPhase)
        {
            case 0:
                ChasePlayer();
                break;
            case 1:
                DockRoofGun();
                break;
            case 2:
                BigGunFire();
                break;
            case 3:
                ClearUp();
                break;
        }
    }
}
