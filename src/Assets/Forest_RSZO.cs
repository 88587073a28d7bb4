/*
 * Runs a boss launcher as a set of boolean flags that Update advances with timers, after an
 * initial wait. Its public methods only spawn objects or set flags, and they are called from
 * outside this script. ShowBackground spawns four rockets. FireAll launches them one at a time,
 * and after the fourth, two timers run together: one triggers the "Close" animation and the other
 * spawns the hunt attack. StartReloading starts a wait that ends with the "GoToFire" trigger. When
 * health reaches zero, a one-time shutdown kills the sniper, removes rockets that are not flying,
 * freezes the animator, changes the camera freezes and disables the colliders.
 */
using UnityEngine;

public class Forest_RSZO : MonoBehaviour
{
    public AudioSource source;
    [SerializeField]
    public Health health;
    private GameObject rocketDL;
    private GameObject rocketUL;
    private GameObject rocketDR;
    private GameObject rocketUR;
    public Transform downLeft;
    public Transform upLeft;
    public Transform downRight;
    public Transform upRight;
    public Transform backFirePos;
    public Animator anim;
    public GameObject background;
    public GameObject rocket;
    public GameObject backFire;
    public GameObject huntForPlayer;

    public GameObject sniper;

    public float delayBetweenShootMax;
    public float delayAfterShootingMax;
    public float delayAfterShootingToAttackMax;
    public float waitingInReloadMax;
    public float startDelayMax;


    private bool firingRockets;
    private bool delayAfterShooting;
    private bool attackAfterShooting;
    private bool reloading;
    bool cameraSetFree;
    bool startDelay;

    private float delayBetweenShootCurrent;
    private float delayAfterShootingCurrent;
    private float delayAfterShootingToAttackCurrent;
    private float waitingInReloadCurrent;
    float startDelayCurrent;

    private int rocketCountrer;
    // Start is called before the first frame update
    void Start()
    {
        // Damage on Health only subtracts while immortal is false, so this makes the boss
        // damageable from the start.
        health.immortal = false;
        startDelay = true;
    }
    public void ShowBackground()
    {
       rocketDL = Instantiate(rocket, downLeft.position, downLeft.rotation);
        rocketDR = Instantiate(rocket, downRight.position, downRight.rotation);
        rocketUR = Instantiate(rocket, upRight.position, upRight.rotation); 
        rocketUL = Instantiate(rocket, upLeft.position, upLeft.rotation);
        // Only the upper-left rocket gets sorting order 22; the other three keep the prefab's
        // order.
        rocketUL.GetComponent<SpriteRenderer>().sortingOrder = 22;
        background.SetActive(true);
    }

    public void FireAll()
    {
        firingRockets = true;
    }

    /// <summary>
    /// Maps 0 to 3 onto UL, UR, DL and DR, which is the order the counter in Update launches them.
    /// Any other value launches nothing but still spawns the back-fire effect. The rocket fields
    /// are set only by ShowBackground, so it must have run before firing starts.
    /// </summary>
    private void Fire(int _number)
    {
        switch (_number)
        {
            case 0:
                rocketUL.GetComponent<RSZO_rocket>().Shoot();
                break;
            case 1:
                rocketUR.GetComponent<RSZO_rocket>().Shoot();
                break;
            case 2:
                rocketDL.GetComponent<RSZO_rocket>().Shoot();
                break;
            case 3:
                rocketDR.GetComponent<RSZO_rocket>().Shoot();
                break;
            default:
               
                break;
        }
        Instantiate(backFire, backFirePos.position, backFirePos.rotation);
    }

    public void HideBackground()
    {
        background.SetActive(false);
    }

    public void StartReloading()
    {
        reloading = true;
    }

    public void HuntForPlayer()
    {
        var spawnedHuntForPlayer = Instantiate(huntForPlayer, transform.position, transform.rotation);
        // The spawned attack receives this boss's Health through bossHealth.
        spawnedHuntForPlayer.GetComponent<RSZO_attack>().bossHealth = health;
    }
    void SetNewRules()
    {
        Camera.main.GetComponent<ChasePlayerCamera>().ChangeXFreeze(false);
        Camera.main.GetComponent<ChasePlayerCamera>().ChangeYFreeze(true);
    }

    public void DisableColliders()
    {
        // Searches from the parent down, so colliders on this object and on every other child of
        // the parent are all disabled.
        Collider2D[] allBodyParts = transform.parent.GetComponentsInChildren<Collider2D>();

        foreach (Collider2D c in allBodyParts)
        {
            c.enabled = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // cameraSetFree makes this block run once, while health stays at or below zero. Rockets
        // already flying are not destroyed.
        if(health.health <= 0)
        {
            if (!cameraSetFree)
            {
                if(sniper != null)
                {
                    sniper.GetComponent<Health>().health = 0;
                }
                if (rocketDL != null && !rocketDL.GetComponent<RSZO_rocket>().flying)
                {
                    Destroy(rocketDL);
                }
                if (rocketDR != null && !rocketDR.GetComponent<RSZO_rocket>().flying)
                {
                    Destroy(rocketDR);
                }
                if (rocketUL != null && !rocketUL.GetComponent<RSZO_rocket>().flying)
                {
                    Destroy(rocketUL);
                }
                if (rocketUR != null && !rocketUR.GetComponent<RSZO_rocket>().flying)
                {
                    Destroy(rocketUR);
                }
                // An animator speed of 0 freezes it in its current pose.
                anim.speed = 0;
                SetNewRules();
                cameraSetFree = true;
                DisableColliders();
            }
        }
        else
        {
            // No timer below advances until startDelayMax seconds have passed. Flags set earlier
            // by FireAll or StartReloading keep waiting until then.
            if (startDelay)
            {
                startDelayCurrent += Time.deltaTime;
                if(startDelayCurrent >= startDelayMax)
                {
                    startDelay = false;
                }
            }
            else
            {
                if (firingRockets)
                {
                    delayBetweenShootCurrent += Time.deltaTime;
                    if (delayBetweenShootCurrent >= delayBetweenShootMax)
                    {
                        // Stop followed by Play restarts the clip from the beginning for each
                        // rocket.
                        source.Stop();
                        source.Play();
                        delayBetweenShootCurrent = 0f;
                        Fire(rocketCountrer);
                        rocketCountrer++;
                        // With delayBetweenShootMax 0.5, the four rockets launch about 0.5, 1.0,
                        // 1.5 and 2.0 s after FireAll. The counter then wraps to 0, and both
                        // follow-up timers start on the same frame.
                        if (rocketCountrer >= 4)
                        {
                            rocketCountrer = 0;
                            firingRockets = false;
                            delayAfterShooting = true;
                            attackAfterShooting = true;
                        }
                    }
                }
                // This timer runs independently of delayAfterShooting, so whichever maximum is
                // smaller finishes first.
                if (attackAfterShooting)
                {
                    delayAfterShootingToAttackCurrent += Time.deltaTime;
                    if (delayAfterShootingToAttackCurrent >= delayAfterShootingToAttackMax)
                    {
                        HuntForPlayer();
                        delayAfterShootingToAttackCurrent = 0f;
                        attackAfterShooting = false;
                    }
                }

                if (delayAfterShooting)
                {
                    delayAfterShootingCurrent += Time.deltaTime;
                    if (delayAfterShootingCurrent >= delayAfterShootingMax)
                    {
                        delayAfterShootingCurrent = 0f;
                        delayAfterShooting = false;
                        anim.SetTrigger("Close");
                    }
                }
                // The reload timer is reset, so the next StartReloading waits the full
                // waitingInReloadMax again.
                if (reloading)
                {
                    waitingInReloadCurrent += Time.deltaTime;
                    if (waitingInReloadCurrent >= waitingInReloadMax)
                    {
                        anim.SetTrigger("GoToFire");
                        waitingInReloadCurrent = 0f;
                        reloading = false;
                    }
                }
            }
       
        }
    }
}
