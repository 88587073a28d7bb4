/*
 * Runs a tank boss as a state machine stepped from Update. While startAnimation is set, only the
 * entry drive runs: it waits startAnimDelayMax seconds, then moves from coverPositionX to
 * firePositionX. After that, phaseCountAll selects the phases in a loop: 0 shoots, 1 backs up to
 * coverMidPos and advances to fireMidPos, 11 fires the laser, 2 returns to the fire position, 3
 * lobs exploding shells, 4 advances to maxPosX and 5 backs up before phase 0 starts again. A phase
 * that sets pause makes Update wait delayPhasesMax seconds before the next phase runs. Every
 * movement edits the shared pos field and writes it to the transform, and SetTracksSpeed keeps the
 * track animators, track audio and smoke matched to the motion. When health reaches zero, the tank
 * zeroes the health of tagged objects around the camera, stops its effects and starts the level
 * end, once.
 */
using UnityEngine;

public class AI_BOSS_TANK : MonoBehaviour
{
    public Rain rain;
    public float speedForward;
    public float speedBackward;

    public float firePositionX;
    public float coverPositionX;

    public float fireMidPos;
    public float coverMidPos;

    public float maxPosX;


    public float startAnimDelayMax;

    public Health health;

    public bool pause;

    public bool startAnimation;
    public bool startDelay;
    /// <summary>
    /// Splits Phase1 into two legs: false while backing up to coverMidPos, true while advancing to
    /// fireMidPos.
    /// </summary>
    private bool phase1ReachedMidCover;
    private bool dead;

    /// <summary>
    /// Pause timer shared by all phases; delayPhasesMax is set by whichever phase finished last.
    /// </summary>
    private float delayPhasesCurrent;
    private float delayPhasesMax;
    private float startAnimDelayCurrent;
    private float phase0ShootDelayCurrent;
    private float phase11TimeCurrent;
    private float phase3ShootDelayCurrent;

    public float delayAfterPhase0;
    public float delayAfterPhase11;
    public float delayAfterPhase2;
    public float delayAfterPhase3;
    public float delayAfterPhase4;

    private int phase0NumberOfShotsCurrent;
    private int phase2NumberOfShotsCurrent;
    private int phase3NumberOfShotsCurrent;

    private int phase4SubPhase;
    private int phase4numberOfActivePointers;


    public Animator animLeftTrack;
    public Animator animRightTrack;
    public Animator gun;

    /// <summary>
    /// Position buffer shared by all movement code; only x is changed, and the whole vector is
    /// written back to the transform each frame.
    /// </summary>
    Vector3 pos;

    public float phase0ShootDelayMax;
    public float speedOfShrapnel;
    public float phase3ShootDelayMax;

    public int phaseCountAll;
    public int phase0NumberOfShotsMax;
    /// <summary>
    /// Both are ints but are compared against seconds accumulated as floats.
    /// </summary>
    public int phase11TimeMax;
    public int phase11StartLaserTime;
    public int phase3NumberOfShotsMax;
    public int phase4NumberOfLasers;

    public GameObject phase0Bullet0;
    public GameObject phase0Bullet1;

    public GameObject phase3BulletPrefab;
    public GameObject phase2Missle;
    public GameObject collisionDetonatingBulletPrefab;
    public GameObject laser;
    public GameObject laserSmall;
    public GameObject human;

    public Transform pointerGun;
    public Transform pointerCore;
    public Transform pointerShrapnel0;
    public Transform pointerShrapnel1;
    public Transform pointerShrapnel2;
    public Transform pointerShrapnel3;

    public BOSS_TANK_smoke smokeParticles;

    public AudioSource audioTrucks;
    public AudioSource audioGun;

    public AudioClip soundBlaster;

    public MusicController musicController;

    public FindAllVisibleEnemies findAllVisibleEnemies;

    public GameObject bossDefeatTrigger;

    public ParticleSystem laserParticleSystem;
    public ParticleSystem startLaserParticleSystem;

    /// <summary>
    /// Easy and Normal copy these into the live delays; on Hard the inspector values of
    /// phase0ShootDelayMax and phase3ShootDelayMax stay as they are.
    /// </summary>
    public float phase0ShootDelayMaxNormal;
    public float phase0ShootDelayMaxEasy;
    public float phase3ShootDelayMaxNormal;
    public float phase3ShootDelayMaxEasy;
    // Start is called before the first frame update
    void Start()
    {
        SetDifficulty();
        SetTracksSpeed(-10f);
        pos = transform.position;
        pos.x = coverPositionX;
        transform.position = pos;
        // Unity calls Start only once, so the position reset and this self-deactivation do not run
        // again when the boss is activated later.
        gameObject.SetActive(false);//activate ai_boss by the trigger
    }
    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                {
                    phase0ShootDelayMax = phase0ShootDelayMaxEasy;

                    phase3ShootDelayMax = phase3ShootDelayMaxEasy;

                }
                break;
            case Difficult.normal:
                {

                    phase0ShootDelayMax = phase0ShootDelayMaxNormal;

                    phase3ShootDelayMax = phase3ShootDelayMaxNormal;
                }
                break;
            case Difficult.Hard:
                {




                }
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// The sign of _speed drives the track animation: -10 is used while x decreases, +10 while it
    /// increases. Zero mutes the track audio and lowers the smoke; any other value sets full volume
    /// and high smoke.
    /// </summary>
    void SetTracksSpeed(float _speed)
    {
        animLeftTrack.SetFloat("Speed", _speed);
        animRightTrack.SetFloat("Speed", _speed);

        if (_speed != 0)
        {
            audioTrucks.volume = 1f;
            smokeParticles.SetSmokeHight();
        }
        else
        {
            audioTrucks.volume = 0f;
            smokeParticles.SetSmokeLow();
        }
    }

    void StartAnimation()
    {
        // Called every frame, so the tracks animate and smoke even during the start delay.
        SetTracksSpeed(-10f);

        if (startDelay)
        {
            startAnimDelayCurrent += Time.deltaTime;
            if (startAnimDelayCurrent > startAnimDelayMax)
            {
                startDelay = false;
            }
        }
        else
        {
            pos.x -= (Time.deltaTime * speedForward)
            ;
            // On arrival the tank is clamped to firePositionX and stopped. Each later frame sets
            // the tracks back to -10 and then to 0 again, so the net state stays stopped.
            if (pos.x <= firePositionX)
            {
                pos.x = firePositionX;
                SetTracksSpeed(0f);
                human.SetActive(true);
            }

            transform.position = pos;
        }



    }


    void EndLevel()
    {
        SetNewCameraRules();
        musicController.RollOff();
        findAllVisibleEnemies.FindAllEnemiesOnScreen();
        bossDefeatTrigger.SetActive(true);
    }
    void SetNewCameraRules()
    {
        Camera.main.GetComponent<ChasePlayerCamera>().ChangeXFreeze(false);
        Camera.main.GetComponent<ChasePlayerCamera>().ChangeYFreeze(true);
    }
    /// <summary>
    /// Alternates two shots by count: even counts spawn phase0Bullet0 with its prefab transform and
    /// play the gun Fire trigger, and odd counts spawn phase0Bullet1 at the core with the gun's
    /// rotation. With phase0NumberOfShotsMax 4, shots 0 and 2 are bullet0, shots 1 and 3 are
    /// bullet1, and then phase 1 begins after a pause.
    /// </summary>
    void Phase0()
    {
        phase0ShootDelayCurrent += Time.deltaTime;
        if (phase0ShootDelayCurrent >= phase0ShootDelayMax)
        {
            if (phase0NumberOfShotsCurrent % 2 == 0)
            {
                Instantiate(phase0Bullet0);
                gun.SetTrigger("Fire");
            }
            else
            {
                Instantiate(phase0Bullet1, pointerCore.position, pointerGun.rotation);
            }
            audioGun.clip = soundBlaster;
            audioGun.Play();
            phase0ShootDelayCurrent = 0f;
            phase0NumberOfShotsCurrent++;
            if (phase0NumberOfShotsCurrent >= phase0NumberOfShotsMax)
            {
                startLaserParticleSystem.Play();
                phase0ShootDelayCurrent = 0f;
                phase0NumberOfShotsCurrent = 0;
                phaseCountAll = 1;
                delayPhasesMax = delayAfterPhase0;
                pause = true;
                // Reloads pos from the transform so Phase1 starts from the tank's real position.
                pos = transform.position;
            }
        }
    }

    /// <summary>
    /// Backs up with x increasing until it reaches coverMidPos, then advances until it reaches
    /// fireMidPos. There it shows the small laser and hands over to phase 11 with no pause.
    /// </summary>
    void Phase1()
    {
        if (phase1ReachedMidCover)
        {
            pos.x -= (Time.deltaTime * speedForward);
            if (pos.x <= fireMidPos)
            {
                laserSmall.SetActive(true);
                phase1ReachedMidCover = false;
                SetTracksSpeed(0f);
                pos.x = fireMidPos;
                phaseCountAll = 11;
            }
            transform.position = pos;
        }
        else
        {
            SetTracksSpeed(10f);
            pos.x += (Time.deltaTime * speedBackward);
            if (pos.x >= coverMidPos)
            {
                phase1ReachedMidCover = true;
                SetTracksSpeed(-10f);
                pos.x = coverMidPos;
            }
            transform.position = pos;
        }

    }


    /// <summary>
    /// The full laser, its particles and the small-laser swap are applied every frame once
    /// phase11StartLaserTime has passed. At phase11TimeMax the laser is switched off and the tank
    /// pauses for delayAfterPhase11.
    /// </summary>
    void Phase11()
    {
        phase11TimeCurrent += Time.deltaTime;
        if (phase11TimeCurrent > phase11StartLaserTime)
        {
            startLaserParticleSystem.Stop();
            laserParticleSystem.Play();
            laser.SetActive(true);
            laserSmall.SetActive(false);
        }
        if (phase11TimeCurrent > phase11TimeMax)
        {
            laserParticleSystem.Stop();
            laser.SetActive(false);
            phase11TimeCurrent = 0f;
            phaseCountAll = 2;
            pause = true;
            delayPhasesMax = delayAfterPhase11;
        }

    }
    /// <summary>
    /// Spawns phase3BulletPrefab and moves it to shrapnel pointer 0 to 3; any other index falls
    /// back to pointer 0. It then sets the Rigidbody2D mass and gravity and applies _angle * _power
    /// as an impulse. Phase3 passes Vector2.up + Vector2.left, which is (-1, 1) and not normalized,
    /// so a power of 10 gives an impulse of (-10, 10), about 14.1 in magnitude.
    /// </summary>
    void ShootDetonator
                (
                    float _power,
                    Vector2 _angle,
                    float _mass,
                    float _gravityScale,
                    float _detonationTime,
                    int _pointer
                )
    {
        GameObject tempObject = Instantiate(phase3BulletPrefab, pointerShrapnel0.position, pointerShrapnel0.rotation);
        switch (_pointer)
        {
            case (0):
                tempObject.transform.position = pointerShrapnel0.position;
                break;
            case (1):
                tempObject.transform.position = pointerShrapnel1.position;
                break;
            case (2):
                tempObject.transform.position = pointerShrapnel2.position;
                break;
            case (3):
                tempObject.transform.position = pointerShrapnel3.position;
                break;
            default:
                tempObject.transform.position = pointerShrapnel0.position;
                break;
        }
        tempObject.GetComponent<Rigidbody2D>().mass = _mass;
        tempObject.GetComponent<Rigidbody2D>().gravityScale = _gravityScale;
        tempObject.GetComponent<Rigidbody2D>().AddForce(_angle * _power, ForceMode2D.Impulse);
        tempObject.GetComponent<DetonatinBullet>().detonatingTimeMax = _detonationTime;
        tempObject.GetComponent<DetonatinBullet>().speedOfShrapnel = speedOfShrapnel;

        // Five angles from 225 to 315 degrees in steps of 22.5: 225, 247.5, 270, 292.5 and 315.
        tempObject.GetComponent<DetonatinBullet>().angles = new float[] { 225, 225 + 22.5f, 225 + 45, 225 + 45 + 22.5f, 225 + 22.5f + 45 + 22.5f };

    }
    /// <summary>
    /// Drives with x decreasing back to firePositionX and moves straight to phase 3 with no pause.
    /// </summary>
    void Phase2()
    {


        SetTracksSpeed(-10f);
        pos.x -= (Time.deltaTime * speedForward);
        if (pos.x <= firePositionX)
        {
            SetTracksSpeed(0f);
            pos.x = firePositionX;
            phaseCountAll = 3;
            // Priming the timer to its maximum makes Phase3 fire its first volley on its first
            // frame.
            phase3ShootDelayCurrent = phase3ShootDelayMax;

        }
        transform.position = pos;

    }
    /// <summary>
    /// Each volley fires four shells from the four pointers, with powers 10, 13, 16 and 19, so they
    /// land at different distances. Volleys are counted, not shells: with phase3NumberOfShotsMax 3,
    /// three volleys fire and then the tank pauses for delayAfterPhase3 before phase 4.
    /// </summary>
    void Phase3()
    {
        phase3ShootDelayCurrent += Time.deltaTime;
        if (phase3ShootDelayCurrent >= phase3ShootDelayMax)
        {
            ShootDetonator(10f, Vector2.up + Vector2.left, 1f, 1f, 1f, 0);
            ShootDetonator(13f, Vector2.up + Vector2.left, 1f, 1f, 1f, 1);
            ShootDetonator(16f, Vector2.up + Vector2.left, 1f, 1f, 1f, 2);
            ShootDetonator(19f, Vector2.up + Vector2.left, 1f, 1f, 1f, 3);
            phase3ShootDelayCurrent = 0f;
            phase3NumberOfShotsCurrent++;
        }
        if (phase3NumberOfShotsCurrent >= phase3NumberOfShotsMax)
        {
            delayPhasesMax = delayAfterPhase3;
            pause = true;
            phase3NumberOfShotsCurrent = 0;
            phaseCountAll = 4;

        }

    }
    /// <summary>
    /// Drives with x decreasing until it reaches maxPosX, clamps there, then pauses for
    /// delayAfterPhase4 before phase 5.
    /// </summary>
    void Phase4()
    {
        SetTracksSpeed(-10f);
        pos.x -= (Time.deltaTime * speedForward);
        if (pos.x <= maxPosX)
        {
            SetTracksSpeed(0f);
            delayPhasesMax = delayAfterPhase4;
            pause = true;
            pos.x = maxPosX;
            phaseCountAll = 5;
        }
        transform.position = pos;

    }
    /// <summary>
    /// Backs up with x increasing to firePositionX and restarts phase 0 with no pause.
    /// </summary>
    void Phase5()
    {
        SetTracksSpeed(10f);
        pos.x += (Time.deltaTime * speedBackward);
        if (pos.x >= firePositionX)
        {
            pos.x = firePositionX;
            SetTracksSpeed(0f);
            phaseCountAll = 0;
        }

        transform.position = pos;
    }
    public void KillAllEnemiesOnScreen()
    {
        //checking if there are any objects around the camera:

        RaycastHit2D[] tempHit;
        Vector2 tempSize = new Vector2(50, 50);
        // A 50 by 50 box centred on the camera, cast with zero distance, so it only returns
        // colliders that already overlap the box on layerMask.
        tempHit = Physics2D.BoxCastAll(Camera.main.transform.position, tempSize, 0.0f, Vector2.zero, 0.0f, layerMask);

        if (tempHit.Length != 0)
        {
            foreach (RaycastHit2D item in tempHit)
            {
                if (item.transform.CompareTag("DamageToPlayer") || item.transform.CompareTag("Enemy") || item.transform.CompareTag("EnemyProjectile"))
                {
                    // Only objects with a Health component are affected; the code here only sets
                    // their health to zero, and other tagged hits are left untouched.
                    if (item.transform.GetComponent<Health>() != null)
                    {
                        item.transform.GetComponent<Health>().health = 0;
                    }
                }
            }
        }
    }






    public LayerMask layerMask;

    void Update()
    {
        // While the game is paused, nothing advances: no timers, movement or death check.
        if (Manager.GetPauseState())
        {
            return;
        }

        if (startAnimation)
        {
            StartAnimation();
        }
        else
        {
            // Health is checked only after startAnimation is cleared, so damage taken during the
            // entry drive is acted on only once that flag is false.
            if (health.health <= 0)
            {
                // The dead flag makes this block run only once, although health stays at or below
                // zero on every later frame.
                if (!dead)
                {
                    rain.gameObject.SetActive(false);
                    KillAllEnemiesOnScreen();
                    SetTracksSpeed(0f);
                    EndLevel();
                    smokeParticles
                    .StopAll();
                    laserParticleSystem.Stop();
                    startLaserParticleSystem.Stop();
                    laser.SetActive(false);
                    laserSmall.SetActive(false);
                    dead = true;
                }

            }
            else
            {
                // While paused, the phase switch is skipped. When the timer passes delayPhasesMax
                // it resets to zero, and the phase already stored in phaseCountAll runs on the
                // next frame.
                if (pause)
                {
                    delayPhasesCurrent += Time.deltaTime;
                    if (delayPhasesCurrent > delayPhasesMax)
                    {
                        delayPhasesCurrent = 0f;
                        pause = false;
                    }
                }
                else
                {
                    switch (phaseCountAll)
                    {

                        case 0:
                            {
                                //phase with bullets
                                Phase0();
                            }
                            break;
                        case 1:
                            {
                                //passing to laser position
                                Phase1();
                            }
                            break;
                        case 11:
                            {
                                //laser
                                Phase11();
                            }
                            break;
                        case 2:
                            {
                                //passing to fire position
                                Phase2();
                            }
                            break;
                        case 3:
                            {
                                //phase with exploding bullets
                                Phase3();
                            }
                            break;
                        case 4:
                            {
                                //passing to max position

                                Phase4();

                            }
                            break;
                        case 5:
                            {
                                //passing back to fire position

                                Phase5();


                            }
                            break;

                        // An unknown phaseCountAll value does nothing, so the tank idles.
                        default:
                            {

                            }
                            break;
                    }
                }




            }
        }


    }

}
