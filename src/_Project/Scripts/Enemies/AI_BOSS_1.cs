/*
 * Drives a boss's face display from its Health value. Each frame, Update compares the current
 * health with the last value it saw, and any change starts a timed damage animation: a pain face,
 * red glass and red text. When that animation ends, one of five smile objects is chosen by health
 * band. LooseAnyComponent starts a separate timed animation that Update checks first, so it takes
 * priority over the damage animation. Both animations share animationTimeCurrent and
 * animationTimeMax. Start hides every display object, so nothing shows until the first health
 * change or the first call to LooseAnyComponent.
 */
using UnityEngine;

public class AI_BOSS_1 : MonoBehaviour
{
    public Health health;

    public GameObject redText;
    public GameObject greenText;
    public GameObject normalText;

    public GameObject smile100_80;
    public GameObject smile80_60;
    public GameObject smile60_40;
    public GameObject smile40_20;
    public GameObject smile20_0;
    public GameObject looseComponent;

    public GameObject happy;
    public GameObject greenGlass;
    public GameObject redGlass;
    public GameObject pain;

    /// <summary>
    /// Health seen on the previous idle frame; the idle branch of Update compares against it to
    /// detect damage.
    /// </summary>
    private float lastHealth;
    private float animationTimeCurrent;
    public float animationTimeMax;
    private bool damageAnim;
    private bool looseAnim;



    public bool activated;

    // Start is called before the first frame update
    void Start()
    {
        health = GetComponent<Health>();
        lastHealth = health.health;
        redText.SetActive(false);
        greenText.SetActive(false);
        normalText.SetActive(false);
        smile100_80.SetActive(false);
        smile80_60.SetActive(false);
        smile60_40.SetActive(false);
        smile40_20.SetActive(false);
        smile20_0.SetActive(false);
        looseComponent.SetActive(false);
        happy.SetActive(false);
        greenGlass.SetActive(false);
        redGlass.SetActive(false);
        pain.SetActive(false);

    }

    /// <summary>
    /// Resets the shared timer. If a damage animation was running, its flag stays set, so once this
    /// animation ends the timer is already past animationTimeMax and the damage branch finishes on
    /// the next frame.
    /// </summary>
    public void LooseAnyComponent()
    {
        SetNormSmilesOff();
        looseAnim = true;
        animationTimeCurrent = 0f;

        RedGlassOn();
        looseComponent.SetActive(true);


    }

    /// <summary>
    /// Converts a percentage into absolute health: with healthMax 200, HealthInPercent(40) gives
    /// 200 * 40 / 100 = 80.
    /// </summary>
    float HealthInPercent(float _amount)
    {
        return health.healthMax * _amount / 100f;
    }

    void GreenGlassOn()
    {
        greenGlass.SetActive(true);
        redGlass.SetActive(false);
    }
    void RedGlassOn()
    {
        greenGlass.SetActive(false);
        redGlass.SetActive(true);
        redText.SetActive(true);
        normalText.SetActive(false);
    }
    /// <summary>
    /// Hides the red glass only above 40% health, so it stays lit in the two lowest bands. Green
    /// glass is not switched on here.
    /// </summary>
    void RedGlassOff()
    {
        if (health.health > HealthInPercent(40f))
            redGlass.SetActive(false);
    }
    void Damage()
    {
        SetNormSmilesOff();

        animationTimeCurrent = 0f;
        damageAnim = true;

        RedGlassOn();

        pain.SetActive(true);

        normalText.SetActive(false);


    }

    void SetNormSmilesOff()
    {
        smile100_80.SetActive(false);
        smile80_60.SetActive(false);
        smile60_40.SetActive(false);
        smile40_20.SetActive(false);
        smile20_0.SetActive(false);
    }
    /// <summary>
    /// The checks are not chained with else, so every band that matches overwrites the one before
    /// and the lowest matching band wins. With healthMax 100 and health 35, the 80, 60 and 40
    /// checks all pass, so the result is smile40_20 with red text; the 20 check fails.
    /// </summary>
    void SelectNormalSmile()
    {


        if (health.health > HealthInPercent(80f))
        {
            SetNormSmilesOff();
            smile100_80.SetActive(true);
            redText.SetActive(false);
            normalText.SetActive(true);
        }
        if (health.health <= HealthInPercent(80f))
        {
            SetNormSmilesOff();
            smile80_60.SetActive(true);
            redText.SetActive(false);
            normalText.SetActive(true);
        }
        if (health.health <= HealthInPercent(60f))
        {
            SetNormSmilesOff();
            smile60_40.SetActive(true);
            redText.SetActive(false);
            normalText.SetActive(true);
        }

        if (health.health <= HealthInPercent(40f))
        {
            SetNormSmilesOff();
            smile40_20.SetActive(true);
            redText.SetActive(true);
            normalText.SetActive(false);
        }
        if (health.health <= HealthInPercent(20f))
        {
            SetNormSmilesOff();
            smile20_0.SetActive(true);
            redText.SetActive(true);
            normalText.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (looseAnim)
        {
            animationTimeCurrent += Time.deltaTime;
            if (animationTimeCurrent > animationTimeMax)
            {
                looseComponent.SetActive(false);
                // lastHealth is not refreshed on this path, so any health change during the loose
                // animation starts Damage on the next idle frame.
                looseAnim = false;
                RedGlassOff();
                SelectNormalSmile();

            }
        }
        else if (damageAnim)
        {
            animationTimeCurrent += Time.deltaTime;
            if (animationTimeCurrent > animationTimeMax)
            {
                SelectNormalSmile();
                // Refreshing lastHealth here keeps damage taken during the animation from starting
                // a second animation straight away.
                lastHealth = health.health;
                pain.SetActive(false);
                damageAnim = false;
                animationTimeCurrent = 0f;
                RedGlassOff();
            }
        }
        else
        {
            // Exact float comparison: any change, including healing, counts as damage.
            if (lastHealth != health.health)
            {

                Damage();
            }
            lastHealth = health.health;
        }



    }
}
