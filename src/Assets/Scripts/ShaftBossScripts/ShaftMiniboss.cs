/*
 * Drives the miniboss through currentPhase 0 to 5 in Update, with pauseBetweenPhases inserting a
 * timed break between phases. Phase 0 is a timer that opens the iron curtain. Phase 1 alternates
 * laser patterns with bullet volleys. Phase 2 switches on the phase2 object, and phase 3 opens the
 * doors and enables turrets and a laser. Phase 4 enables phase4, with laser patterns and a ball
 * spawner on difficulties above Easy. Phase 5 awards points and frees the camera and platforms.
 * Each combat phase calls CheckHealth, which advances currentPhase and destroys everything under
 * parentOfDestroyable that has ShaftMinibossDestroyByCommand.
 */
using UnityEngine;

public class ShaftMiniboss : MonoBehaviour
{
    public Animator ironCurtain;
    public Animator[] platformAnim;
    public SpriteRenderer spRenderer;
    public Sprite[] spritesStages;
    public GameObject[] movingPlatform;
    public GameObject explosion;
    public GameObject bulletPrefab;
    public GameObject parentOfDestroyable;
    public GameObject phase2;
    public GameObject phase3turret1, phase3turret2, phase3fake;
    public GameObject phase3Laser;
    public GameObject phase4;
    public GameObject corpses;
    public GameObject ballSpawner1, ballSpawner2, ballSpawner3;
    public ShaftMinibossRoborSpawner rightDoor, leftDoor;
    public ShaftMinibossFireHole[] fireHoles;
    public Transform[] bulletStart;
    public Transform[] bulletMiddle;
    public ShaftMinibossLaser[] lasers;
    public int currentPhase = 0;
    public float phase0Max;
    public float currentTime1, currentTime2;
    public float phase1Sub1Delay, phase1Sub2Delay;
    public float phaseDelay;
    public bool subPhaseIsActive, subPhase2IsActive;
    public bool phase1Active;
    public bool phase2Active;
    public bool phase3Active;
    public bool phase4Active;
    public bool phase5Active;
    public Health health;
    public HealthChild healthChild;
    public int healthStage1;
    public int healthStage1_1;
    public int healthStage2;
    public int healthStage3;
    public int healthStage4;
    /// <summary>
    /// While true, Update only runs the break timer, and no phase method runs.
    /// </summary>
    private bool pauseBetweenPhases;
    private bool spriteChanged;
    private float phaseDelayCurrent;
    private float phase0Current;
    /// <summary>
    /// Index of the previous laser pattern. It starts at 0, so the first pattern is never 0.
    /// </summary>
    private int tempInt;

    public GameObject floorByTrigger;
    public GameObject floorToHidden;

    // Difficulty
    public float phase1Sub1DelayNormal;
    public float phase1Sub1DelayEasy;
    public float phase1Sub2DelayNormal;
    public float phase1Sub2DelayEasy;

    private void Start()
    {
        SetDifficulty();
        floorByTrigger.SetActive(true);
        floorToHidden.SetActive(false);
    }

    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                phase1Sub1Delay = phase1Sub1DelayEasy;
                phase1Sub2Delay = phase1Sub2DelayEasy;
                break;
            case Difficult.normal:
                phase1Sub1Delay = phase1Sub1DelayNormal;
                phase1Sub2Delay = phase1Sub2DelayNormal;
                break;
        }
    }

    private void Phase0()
    {
        phase0Current += Time.deltaTime;
        if (phase0Current >= phase0Max)
        {
            currentPhase = 1;
            ironCurtain.SetTrigger("Open");
        }
    }

    private void Phase1()
    {
        // Crossing the health threshold starts the break, turns off all three lasers and returns
        // early, so no new pattern or volley starts.
        if (CheckHealth(healthStage1))
        {
            GameObject explosionGO = Instantiate(explosion, transform.position, transform.rotation);
            pauseBetweenPhases = true;
            lasers[0].gameObject.SetActive(false);
            lasers[1].gameObject.SetActive(false);
            lasers[2].gameObject.SetActive(false);
            return;
        }

        // A second, separate threshold inside phase 1 swaps the sprite once, without leaving the
        // phase.
        if (!phase1Active && health.health <= healthStage1_1)
        {
            spRenderer.sprite = spritesStages[0];
            phase1Active = true;
        }

        Phase1Subphase1(false);
        Phase1Subphase2();
    }

    private void Phase2()
    {
        if (CheckHealth(healthStage2))
        {
            GameObject explosionGO = Instantiate(explosion, transform.position, transform.rotation);
            pauseBetweenPhases = true;
            phase2.SetActive(false);
        }

        // The activation block runs once per fight, guarded by phase2Active.
        if (!phase2Active)
        {
            phase2.SetActive(true);
            phase2Active = true;
        }
    }

    private void Phase3()
    {
        if (CheckHealth(healthStage3))
        {
            GameObject explosionGO = Instantiate(explosion, transform.position, transform.rotation);
            pauseBetweenPhases = true;
            phase3Laser.SetActive(false);
        }

        if (!phase3Active)
        {
            rightDoor.OpenDoor();
            leftDoor.OpenDoor();
            phase3turret1.SetActive(true);
            phase3turret2.SetActive(true);
            // The turrets are re-parented under parentOfDestroyable, so the next ChangeStageTo
            // destroys them.
            phase3turret1.transform.parent = parentOfDestroyable.transform;
            phase3turret2.transform.parent = parentOfDestroyable.transform;
            phase3fake.SetActive(false);
            phase3Active = true;
            phase3Laser.SetActive(true);
        }
    }

    private void Phase4()
    {
        if (CheckHealth(healthStage4))
        {
            phase4.SetActive(false);
            GameObject explosionGO = Instantiate(explosion, transform.position, transform.rotation);
            pauseBetweenPhases = true;
            lasers[0].gameObject.SetActive(false);
            lasers[1].gameObject.SetActive(false);
            lasers[2].gameObject.SetActive(false);
            return;
        }

        if (!phase4Active)
        {
            lasers[0].gameObject.SetActive(false);
            lasers[1].gameObject.SetActive(false);
            lasers[2].gameObject.SetActive(false);
            currentTime1 = 0f;
            phase4.SetActive(true);
            phase4Active = true;
        }

        // The laser patterns, together with the ball spawner selection, only run on difficulties
        // ordered above Easy.
        if (Manager.difficulty > Difficult.Easy)
            Phase1Subphase1(true);
    }

    /// <summary>
    /// Starts one laser pattern at the start of each phase1Sub1Delay cycle. The flag is cleared
    /// when the cycle's time is up, so the next frame picks a new pattern.
    /// </summary>
    private void Phase1Subphase1(bool _additional)
    {
        if (!subPhaseIsActive)
        {
            subPhaseIsActive = true;
            RandomLaserFire(_additional);
        }
        currentTime1 += Time.deltaTime;
        if (currentTime1 >= phase1Sub1Delay)
        {
            currentTime1 = 0f;
            subPhaseIsActive = false;
        }
    }

    private void RandomLaserFire(bool _additional)
    {
        // A roll equal to the previous pattern is bumped to the next index, wrapping 3 to 0. The
        // pattern after the previous one is therefore chosen two times in three.
        int tempIntTwo = Random.Range(0, 3);
        if (tempIntTwo == tempInt)
        {
            tempIntTwo++;
            if (tempIntTwo >= 3)
                tempIntTwo = 0;
        }
        // Pattern n enables and sets up the two lasers other than index n. With the additional
        // flag, it also enables only ball spawner n + 1.
        switch (tempIntTwo)
        {
            case 0:
                if (_additional)
                {
                    ballSpawner1.SetActive(true);
                    ballSpawner2.SetActive(false);
                    ballSpawner3.SetActive(false);
                }

                lasers[1].gameObject.SetActive(true);
                lasers[1].SetMeUp(2f, 4f);
                lasers[2].gameObject.SetActive(true);
                lasers[2].SetMeUp(2f, 4f);
                break;
            case 1:
                if (_additional)
                {
                    ballSpawner1.SetActive(false);
                    ballSpawner2.SetActive(true);
                    ballSpawner3.SetActive(false);
                }

                lasers[0].gameObject.SetActive(true);
                lasers[0].SetMeUp(2f, 4f);
                lasers[2].gameObject.SetActive(true);
                lasers[2].SetMeUp(2f, 4f);
                break;
            case 2:
                if (_additional)
                {
                    ballSpawner1.SetActive(false);
                    ballSpawner2.SetActive(false);
                    ballSpawner3.SetActive(true);
                }

                lasers[0].gameObject.SetActive(true);
                lasers[0].SetMeUp(2f, 4f);
                lasers[1].gameObject.SetActive(true);
                lasers[1].SetMeUp(2f, 4f);
                break;
        }
        tempInt = tempIntTwo;
    }

    /// <summary>
    /// Fires a volley of six bullets, one from each bulletStart toward the matching bulletMiddle,
    /// so both arrays need at least six entries. The second SetMeUp argument rises 2.0, 2.1 up to
    /// 2.5 across the volley. Parenting the bullets lets a stage change destroy them.
    /// </summary>
    private void SpawnBulletsPhase1()
    {
        float tempTime = 0;
        for (int i = 0; i < 6; i++)
        {
            GameObject bullet = Instantiate(bulletPrefab, bulletStart[i].position, Quaternion.identity);
            bullet.GetComponent<ShaftMiniBossBullet>().SetMeUp(bulletMiddle[i].position, 2f + tempTime);
            tempTime += 0.1f;
            bullet.transform.parent = parentOfDestroyable.transform;
        }
    }

    private void Phase1Subphase2()
    {
        if (!subPhase2IsActive)
        {
            subPhase2IsActive = true;
            SpawnBulletsPhase1();
        }
        currentTime2 += Time.deltaTime;
        if (currentTime2 >= phase1Sub2Delay)
        {
            currentTime2 = 0f;
            subPhase2IsActive = false;
        }
    }

    /// <summary>
    /// Crossing the threshold advances currentPhase by one and clears spriteChanged, so the coming
    /// break shows the new stage's sprite.
    /// </summary>
    private bool CheckHealth(int _health)
    {
        if (health.health <= _health)
        {
            spriteChanged = false;
            ChangeStageTo(currentPhase + 1);
            return true;
        }
        return false;
    }

    private void PlayDead()
    {
        // Requires at least three moving platforms and two platform animators.
        Manager.AddPoints(10000);
        Camera.main.GetComponent<ChasePlayerCamera>().ChangeYFreeze(false);
        movingPlatform[0].SetActive(true);
        movingPlatform[1].SetActive(true);
        movingPlatform[2].SetActive(true);
        platformAnim[0].SetTrigger("Move");
        platformAnim[1].SetTrigger("Move");
        Instantiate(corpses, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    /// <summary>
    /// Every object under parentOfDestroyable that has ShaftMinibossDestroyByCommand is told to
    /// destroy itself when the stage changes.
    /// </summary>
    private void ChangeStageTo(int _phase)
    {
        currentPhase = _phase;
        foreach (var destroyableObject in parentOfDestroyable.GetComponentsInChildren<ShaftMinibossDestroyByCommand>())
            destroyableObject.DestroyMe();
    }

    private void Update()
    {
        if (pauseBetweenPhases)
        {
            // The health child's multiplier stays at 0 for the whole break and returns to 1 when
            // the break ends.
            healthChild.SetMultiplier(0);
            phaseDelayCurrent += Time.deltaTime;
            if (!spriteChanged && phaseDelayCurrent >= phaseDelay / 2f)
            {
                spriteChanged = true;
                // Halfway through the break the sprite becomes spritesStages[currentPhase - 1];
                // after leaving phase 1, currentPhase is 2, so spritesStages[1] is shown.
                spRenderer.sprite = spritesStages[currentPhase - 1];
            }
            if (phaseDelayCurrent >= phaseDelay)
            {
                healthChild.SetMultiplier(1);
                phaseDelayCurrent = 0f;
                pauseBetweenPhases = false;
            }
        }
        else
        {
            // Phase 0 has no health check and ends without a break. Phase 5 runs in the first
            // frame after the last break.
            switch (currentPhase)
            {
                case 0:
                    Phase0();
                    break;
                case 1:
                    Phase1();
                    break;
                case 2:
                    Phase2();
                    break;
                case 3:
                    Phase3();
                    break;
                case 4:
                    Phase4();
                    break;
                case 5:
                    PlayDead();
                    break;
            }
        }
    }
}
