/*
 * Runs a boss's health-driven controller. Each frame, CheckHealth compares the shared Health value
 * against three thresholds. Crossing a threshold reveals that threshold's object and swaps the
 * damage sprite. currentPhase picks which of phase1–phase4 gets activated and reset.
 * pauseBetweenPhases holds off that switching for phaseDelay seconds. Once health reaches zero,
 * PlayDead tears down the phases and nearby enemies once, then a timer shows the end label and
 * saves stats.
 */
using UnityEngine;

public class BossShaft : MonoBehaviour
{
    public GameObject hitBox;
    public GameObject destroyedHitBox;
    public GameObject mysteryShadow;
    public GameObject explosion;
    public SpriteRenderer damageRenderer;
    public Sprite damage1;
    public Sprite damage2;
    public Sprite damage3;

    public LayerMask layerMask;

    public Health health;
    public ShaftBossPhase1 phase1;
    public ShaftBossPhase2 phase2;
    public ShaftBossPhase3 phase3;
    public ShaftBossPhase4 phase4;

    public int currentPhase;
    public bool pauseBetweenPhases;
    public bool phaseEnabled;
    public float phaseDelay;
    private float phaseDelayCurrent;

    /// <summary>
    /// Each threshold is compared with &lt;=, so listing them in descending order makes the sprite
    /// advance damage1, damage2, damage3 as health falls.
    /// </summary>
    public float phrase1HP;
    public float phrase2HP;
    public float phrase3HP;

    /// <summary>
    /// Counts seconds since PlayDead ran; it is compared with startEndLabelMax for the label and
    /// with startScreenTimeMax for saving stats.
    /// </summary>
    private float startScreenTimeCurrent;
    public float startScreenTimeMax;
    public float startEndLabelMax;
    private bool isDead;
    /// <summary>
    /// KillAllEnemiesOnScreen clears this, so PlayDead's body runs once even though Update keeps
    /// calling it every frame while isDead holds.
    /// </summary>
    bool canPlayDead;

    /// <summary>
    /// Latches, so each threshold's object and sprite are applied only once.
    /// </summary>
    bool phrase1;
    bool phrase2;
    bool phrase3;

    public GameObject phrase1GO;
    public GameObject phrase2GO;
    public GameObject phrase3GO;

    public GameObject levelEndLabel;
    private bool startEndScreen;
    private bool isEndLabelSpanwed;

    public MusicController music;

    // Start is called before the first frame update
    void Start()
    {
        canPlayDead = true;
        phaseEnabled = false;
    }

    void Phase0()
    {
        // Update calls this every frame while currentPhase is 0, so the guard makes ResetPhase run
        // only while phaseEnabled is false.
        if (!phaseEnabled)
        {
            phaseEnabled = true;
            phase1.gameObject.SetActive(true);
            phase1.ResetPhase();
        }
    }

    void Phase1()
    {
        if (!phaseEnabled)
        {
            phaseEnabled = true;
            phase2.gameObject.SetActive(true);
            phase2.ResetPhase();
        }
    }

    void Phase2()
    {
        if (!phaseEnabled)
        {
            phaseEnabled = true;
            phase3.gameObject.SetActive(true);
            phase3.ResetPhase();
        }
    }

    void Phase3()
    {
        if (!phaseEnabled)
        {
            phaseEnabled = true;
            phase4.gameObject.SetActive(true);
            phase4.ResetPhase();
        }
    }

    /// <summary>
    /// If one hit crosses several thresholds in the same frame, every crossed object activates and
    /// the last assignment decides the sprite. Example: phrase1HP 300, phrase2HP 200, health
    /// 350→150 activates phrase1GO and phrase2GO and leaves damage2.
    /// </summary>
    void CheckHealth()
    {
        if (!phrase1)
        {
            if (health.health <= phrase1HP)
            {
                phrase1 = true;
                phrase1GO.SetActive(true);
                damageRenderer.sprite = damage1;
            }
        }
        if (!phrase2)
        {
            if (health.health <= phrase2HP)
            {
                phrase2 = true;
                phrase2GO.SetActive(true);
                damageRenderer.sprite = damage2;
            }
        }
        if (!phrase3)
        {
            if (health.health <= phrase3HP)
            {
                phrase3 = true;
                phrase3GO.SetActive(true);
                damageRenderer.sprite = damage3;
            }
        }
        // Only sets the flag; Update acts on it at the start of the next frame.
        if (health.health <= 0)
        {
            isDead = true;
        }
    }

    public void KillAllEnemiesOnScreen()
    {
        canPlayDead = false;
        RaycastHit2D[] hit;
        // The box is 32 by 24 world units around the boss. With zero direction and zero distance,
        // the cast just reports colliders overlapping it on layerMask.
        Vector2 v = new Vector2(32f, 24f);
        hit = Physics2D.BoxCastAll(transform.position, v, 0, Vector2.zero, 0, layerMask);
        if (hit.Length > 0)
        {
            for (int i = 0; i < hit.Length; i++)
            {
                if (hit[i].transform.CompareTag("DamageToPlayer") || hit[i].transform.CompareTag("Enemy"))
                {
                    // A tagged object with a Health component gets its health set to zero; one
                    // without it is deactivated instead.
                    if (hit[i].transform.GetComponent<Health>() != null)
                    {
                        hit[i].transform.GetComponent<Health>().health = 0;
                    }
                    else
                    {
                        hit[i].transform.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    private void PlayDead()
    {
        if (canPlayDead)
        {
            phase1.DestroyBoss();
            phase2.DestroyBoss();
            phase3.DestroyBoss();
            phase4.DestroyBoss();
            KillAllEnemiesOnScreen();
            damageRenderer.gameObject.SetActive(false);
            hitBox.SetActive(false);
            destroyedHitBox.SetActive(true);
            mysteryShadow.SetActive(false);
            explosion.SetActive(true);
            // Starts the end-screen timer in Update; music fades through RollOff.
            startEndScreen = true;
            music.RollOff();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // This sits before the isDead check because that path returns early, and the end-screen
        // timer must keep running after death.
        if (startEndScreen)
        {
            startScreenTimeCurrent += Time.deltaTime;
            if (!isEndLabelSpanwed && startScreenTimeCurrent >= startEndLabelMax)
            {
                isEndLabelSpanwed = true;
                levelEndLabel.SetActive(true);
                
            }

            // Once the time is reached, SavePlayerStats("Start") is called on this frame and on
            // every later frame.
            if (startScreenTimeCurrent >= startScreenTimeMax)
            {
                Statisctic.SavePlayerStats("Start");
            }
        }

        if (isDead)
        {
            PlayDead();
            return;
        }

        CheckHealth();
        // While paused, phase switching is skipped, but CheckHealth above still runs.
        if (pauseBetweenPhases)
        {
            phaseDelayCurrent += Time.deltaTime;
            if (phaseDelayCurrent >= phaseDelay)
            {
                phaseDelayCurrent = 0;
                pauseBetweenPhases = false;
            }
        }
        else
        {
            // Values outside 0–3 fall to default and activate no phase.
            switch (currentPhase)
            {
                default:
                    {

                        break;
                    }
                case 0:
                    {
                        Phase0();
                        break;
                    }
                case 1:
                    {
                        Phase1();
                        break;
                    }
                case 2:
                    {
                        Phase2();
                        break;
                    }
                case 3:
                    {
                        Phase3();
                        break;
                    }
            }
        }       
    }
}
