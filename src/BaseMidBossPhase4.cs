/*
 * Runs the attack pattern that phase3 hands over to. After a phaseStartWaitngMax warm-up, Update
 * calls Phase1 every phaseDelayMax seconds, and each call fires two or three simpleLaser copies at
 * once. Phase1 cycles counterCurrent through the volleys. After iterationsMax plus one cycles it
 * sets stopped and calls StartPhase on phase1.
 */
using UnityEngine;

public class BaseMidBossPhase4 : MonoBehaviour
{
    public BaseMidBoss phase1;

    public float phaseDelayMax;
    public float phaseStartWaitngMax;
    float phaseDelayCurrent;
    float phaseStartWaitngCurrent;

    public GameObject simpleLaser;

    public Transform midPos;
    public Transform lowPos;
    public Transform midPosBack;
    public Transform lowPosBack;

    public Transform topPos;
    public Transform endTopPos;
    public Transform topPosBack;
    public Transform endTopPosBack;

    int counterMax;
    int counterCurrent;

    int iterationsCurrent;
    public int iterationsMax;

    public bool stopped;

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
        phaseDelayCurrent = 0;

        counterCurrent = 0;
        iterationsCurrent = 0;
    }


    /// <summary>
    /// Volleys alternate between midPos with lowPos, and midPos with topPos and endTopPos. Every
    /// laser takes midPos's rotation, so only its start point differs.
    /// </summary>
    void Phase1 ()
    {
        // With counterMax 5 the order is low, top, low, low, top, then it repeats.
        if (counterCurrent == 0)
        {
            Instantiate (simpleLaser, midPos.position, midPos.rotation);
            Instantiate (simpleLaser, lowPos.position, midPos.rotation);
        }
        if (counterCurrent == 1)
        {
            Instantiate (simpleLaser, midPos.position, midPos.rotation);
            Instantiate (simpleLaser, topPos.position, midPos.rotation);
            Instantiate (simpleLaser, endTopPos.position, midPos.rotation);
        }
        if (counterCurrent == 2)
        {
            Instantiate (simpleLaser, midPos.position, midPos.rotation);
            Instantiate (simpleLaser, lowPos.position, midPos.rotation);
        }
        if (counterCurrent == 3)
        {
            Instantiate (simpleLaser, midPos.position, midPos.rotation);
            Instantiate (simpleLaser, lowPos.position, midPos.rotation);
        }
        if (counterCurrent == 4)
        {
            Instantiate (simpleLaser, midPos.position, midPos.rotation);
            Instantiate (simpleLaser, topPos.position, midPos.rotation);
            Instantiate (simpleLaser, endTopPos.position, midPos.rotation);
        }
        if (counterCurrent == 5)
        {
            Instantiate (simpleLaser, midPos.position, midPos.rotation);
            Instantiate (simpleLaser, lowPos.position, midPos.rotation);
        }


        counterCurrent++;
        if (counterCurrent >= counterMax)
        {
            counterCurrent = 0;
            iterationsCurrent++;
            // The test is strictly greater, so iterationsMax 0 still plays one full cycle of five
            // volleys before handing over.
            if (iterationsCurrent > iterationsMax)
            {
                iterationsCurrent = 0;
                stopped = true;
                phase1.StartPhase ();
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

        // The warm-up check comes after the stopped check, so a stopped phase never advances its
        // warm-up timer.
        if (phaseStartWaitng)
        {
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

        phaseDelayCurrent += Time.deltaTime;
        if (phaseDelayCurrent >= phaseDelayMax)
        {
            // Resetting to zero drops any frame overshoot past phaseDelayMax.
            phaseDelayCurrent = 0;
            Phase1 ();
        }
    }
}
