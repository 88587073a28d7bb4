/*
 * Runs one timed laser pattern of a boss, then hands over to phase3. StartPhase arms a warm-up of
 * phaseStartWaitngMax seconds, after which Update calls Phase every delayMax seconds. Each call
 * spawns goLaser at a subset of the ten points pos0 to pos9. Phase steps counterCurrent through
 * the patterns and counts a cycle each time it wraps. After iterationsMax plus one cycles it
 * starts phase3 and sets stopped, which idles this Update until StartPhase runs again.
 */
using UnityEngine;

public class BaseMidBossPhase2 : MonoBehaviour
{

    public BaseMidBossPhase3 phase3;
    public BaseMidBossPhase4 phase4;

    public Transform pos0;
    public Transform pos1;
    public Transform pos2;
    public Transform pos3;
    public Transform pos4;
    public Transform pos5;
    public Transform pos6;
    public Transform pos7;
    public Transform pos8;
    public Transform pos9;
    public GameObject goLaser;

    public float delayMax;
    public float phaseStartWaitngMax;
    float delayCurrent;
    float phaseStartWaitngCurrent;
    /// <summary>
    /// Public, so its Inspector value decides whether Update fires patterns from scene start,
    /// before any StartPhase call.
    /// </summary>
    public bool stopped;

    int counterMax;
    int counterCurrent;

    int iterationsCurrent;
    public int iterationsMax;

    bool phaseStartWaitng;

    public float delayMaxNormal;
    public float delayMaxEasy;

    // Use this for initialization
    void Start ()
    {
        SetDifficulty ();
        // With counterMax 5, counterCurrent cycles through 0 to 4 in Phase.
        counterMax = 5;
    }

    void SetDifficulty ()
    {
        // Any difficulty other than Easy and normal keeps the delayMax set in the Inspector.
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                delayMax = delayMaxEasy;
                break;
            case Difficult.normal:
                delayMax = delayMaxNormal;
                break;
        }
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

    /// <summary>
    /// Each argument equal to 1 spawns one goLaser at the matching pos transform, using its
    /// rotation; any other value leaves that point empty.
    /// </summary>
    void LaserFloor (int _pos0, int _pos1, int _pos2, int _pos3, int _pos4, int _pos5, int _pos6, int _pos7, int _pos8, int _pos9)
    {
        if (_pos0 == 1)
        {
            Instantiate (goLaser, pos0.position, pos0.rotation);
        }
        if (_pos1 == 1)
        {
            Instantiate (goLaser, pos1.position, pos1.rotation);
        }
        if (_pos2 == 1)
        {
            Instantiate (goLaser, pos2.position, pos2.rotation);
        }
        if (_pos3 == 1)
        {
            Instantiate (goLaser, pos3.position, pos3.rotation);
        }
        if (_pos4 == 1)
        {
            Instantiate (goLaser, pos4.position, pos4.rotation);
        }
        if (_pos5 == 1)
        {
            Instantiate (goLaser, pos5.position, pos5.rotation);
        }
        if (_pos6 == 1)
        {
            Instantiate (goLaser, pos6.position, pos6.rotation);
        }
        if (_pos7 == 1)
        {
            Instantiate (goLaser, pos7.position, pos7.rotation);
        }
        if (_pos8 == 1)
        {
            Instantiate (goLaser, pos8.position, pos8.rotation);
        }
        if (_pos9 == 1)
        {
            Instantiate (goLaser, pos9.position, pos9.rotation);
        }
    }

    void Phase ()
    {
        if (counterCurrent == 0)
        {
            // Patterns 0 and 2 leave pos1 and pos8 free, patterns 1 and 3 leave pos4 free, and
            // pattern 4 leaves only pos8 free.
            LaserFloor (1, 0, 1, 1, 1, 1, 1, 1, 0, 1);
        }
        if (counterCurrent == 1)
        {
            LaserFloor (1, 1, 1, 1, 0, 1, 1, 1, 1, 1);
        }
        if (counterCurrent == 2)
        {
            LaserFloor (1, 0, 1, 1, 1, 1, 1, 1, 0, 1);
        }
        if (counterCurrent == 3)
        {
            LaserFloor (1, 1, 1, 1, 0, 1, 1, 1, 1, 1);
        }
        if (counterCurrent == 4)
        {
            LaserFloor (1, 1, 1, 1, 1, 1, 1, 1, 0, 1);
        }
        if (counterCurrent == 5)
        {
            LaserFloor (1, 1, 1, 1, 0, 1, 1, 1, 1, 1);
        }

        counterCurrent++;
        // Example with iterationsMax 2: the third wrap raises iterationsCurrent to 3, which
        // exceeds 2, so phase3 starts after 15 Phase calls.
        if (counterCurrent >= counterMax)
        {
            counterCurrent = 0;
            iterationsCurrent++;
            if (iterationsCurrent > iterationsMax)
            {
                iterationsCurrent = 0;
                phase3.StartPhase ();
                stopped = true;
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
            // Nothing spawns during the warm-up; on the frame it ends, control falls through and
            // the delay timer starts counting in that same frame.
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
