/*
 * Makes a hideout sniper alternate between active and passive periods while ai_basic is aggro and
 * the game is not paused. Start pushes the difficulty-based delay, the starting timer and the
 * nest's sorting order into the sniper, then either hides it or lets it shoot. Update counts the
 * active time and then calls SetInvisible, then counts the passive time and then calls SetVisible.
 * Shooting resumes only once the sniper's RollOut runs.
 */
using UnityEngine;

public class AI_Sniper_Nest : MonoBehaviour
{
    public float shootingDelayMaxHard, shootingDelayMaxNormal, shootingDelayEasy;
    public float startShootingDelayEasy, startShootingDelayNormal, startShootingDelayHard;
    public float activeTimeMax, passiveTimeMax;
    float activeTimeCurrent, passiveTimeCurrent;

    float shootingDelayMax;
    float startShootingDelay;
    public bool active;

    public AI_Sniper_In_Hideout sniper;
    public AI_basic ai_basic;

    void Start()
    {
        SetDifficulty();
        sniper.nestOrderInLayer = GetComponent<SpriteRenderer>().sortingOrder;
        sniper.shootingDelayMax = shootingDelayMax;
        sniper.shootingDelayCurrent = shootingDelayMax * startShootingDelay;
        if (!active)
        {
            sniper.SetInvisible();
            // The passive timer is pre-filled by the same fraction, so the first reveal comes
            // sooner. With passiveTimeMax = 4 and a fraction of 0.25, the timer starts at 1 and
            // the reveal comes after 3 seconds.
            passiveTimeCurrent = passiveTimeMax * startShootingDelay;
        }
        else
        {
            sniper.SetCanShoot(true);
        }
    }
    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                startShootingDelay = startShootingDelayEasy;
                shootingDelayMax = shootingDelayEasy;
                // Each of the three difficulties adds one second to the Inspector value. Start
                // calls this once, so the active period becomes activeTimeMax + 1.
                activeTimeMax += 1;
                break;
            case Difficult.normal:
                startShootingDelay = startShootingDelayNormal;
                shootingDelayMax = shootingDelayMaxNormal;
                activeTimeMax += 1;
                break;
            case Difficult.Hard:
                startShootingDelay = startShootingDelayHard;
                shootingDelayMax = shootingDelayMaxHard;
                activeTimeMax += 1;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Manager.GetPauseState())
        {
            return;
        }
        if (!ai_basic.aggred)
        {
            return;
        }
        if (active)
        {
            activeTimeCurrent += Time.deltaTime;
            // On timeout the counter resets to zero, so the next active period starts fresh with
            // no carried overshoot.
            if(activeTimeCurrent > activeTimeMax)
            {
                activeTimeCurrent = 0;
                active = false;
                sniper.SetInvisible();
            }
        }
        else
        {
            passiveTimeCurrent += Time.deltaTime;
            if(passiveTimeCurrent > passiveTimeMax)
            {
                passiveTimeCurrent = 0;
                active = true;
                sniper.SetVisible();
            }
        }
        
    }
}
