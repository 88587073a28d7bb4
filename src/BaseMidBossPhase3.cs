/*
 * Runs the next attack pattern after BaseMidBossPhase2 hands over through StartPhase. After a
 * phaseStartWaitngMax warm-up, Update calls Phase every delayMax seconds, and each call spawns one
 * goLow or goUp at one of four points. After iterationsMax plus one full cycles it starts phase4,
 * logs the switch and sets stopped so this Update idles.
 */
using UnityEngine;

public class BaseMidBossPhase3 : MonoBehaviour
{
    public BaseMidBossPhase4 phase4;

    public Transform midPos;
    public Transform topPos;
    public Transform endTopPos;
    public Transform lowPos;

    public GameObject goLow;
    public GameObject goUp;

    /// <summary>
    /// There is no difficulty switch here, so delayMax is always the Inspector value.
    /// </summary>
    public float delayMax;
    public float phaseStartWaitngMax;
    float delayCurrent;
    float phaseStartWaitngCurrent;
    public bool stopped;

    int counterMax;
    int counterCurrent;

    int iterationsCurrent;
    public int iterationsMax;

    bool phaseStartWaitng;

    // Use this for initialization
    void Start ()
    {
        counterMax = 5;
    }

    public void StartPhase ()
    {
        phaseStartWaitngCurrent = 0;
        phaseStartWaitng = true;

        stopped = false;
        delayCurrent = 0;

        counterCurrent = 0;
        iterationsCurrent = 0;
    }


    void Phase ()
    {
        // Because counterMax is 5, the sequence is low at lowPos, up at midPos, low at topPos, up
        // at endTopPos, low at topPos, then it repeats.
        if (counterCurrent == 0)
        {
            Instantiate (goLow, lowPos.position, lowPos.rotation);
        }
        if (counterCurrent == 1)
        {
            Instantiate (goUp, midPos.position, midPos.rotation);
        }
        if (counterCurrent == 2)
        {
            Instantiate (goLow, topPos.position, topPos.rotation);
        }
        if (counterCurrent == 3)
        {
            Instantiate (goUp, endTopPos.position, endTopPos.rotation);
        }
        if (counterCurrent == 4)
        {
            Instantiate (goLow, topPos.position, topPos.rotation);
        }
        if (counterCurrent == 5)
        {
            Instantiate (goUp, midPos.position, midPos.rotation);
        }

        counterCurrent++;
        if (counterCurrent >= counterMax)
        {
            counterCurrent = 0;
            iterationsCurrent++;
            if (iterationsCurrent > iterationsMax)
            {
                iterationsCurrent = 0;
                phase4.StartPhase ();
                // Update reads this on the next frame, so this component stops spawning from then
                // on.
                stopped = true;
                Debug.Log ("Start phase 4");
            }
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (stopped)
        {
            return;
        }

        if (phaseStartWaitng)
        {
            // Spawning waits until phaseStartWaitngCurrent reaches phaseStartWaitngMax.
            phaseStartWaitngCurrent += Time.deltaTime;
            if (phaseStartWaitngCurrent >= phaseStartWaitngMax)
            {
                phaseStartWaitng = false;
                phaseStartWaitngCurrent = 0;
            }
            else
            {
                return;
            }
        }

        delayCurrent += Time.deltaTime;
        if (delayCurrent >= delayMax)
        {
            delayCurrent = 0;
            Phase ();
        }
    }
}
