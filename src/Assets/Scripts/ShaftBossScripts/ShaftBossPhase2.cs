/*
 * Spawns two kinds of enemies on independent timers while the phase is active. Balls appear at
 * spawnPose2 on an interval that alternates between shorter and longer. Spiders appear at
 * spawnPose3 after a delay with a random extra part. After phaseActiveTimeMax seconds, bossShaft
 * is told to move to phase 2 and this object deactivates itself.
 */
using UnityEngine;

public class ShaftBossPhase2 : MonoBehaviour
{
    public BossShaft bossShaft;
    public GameObject ballGO, spiderGO;
    public Transform spawnPose1, spawnPose2, spawnPose3;
    public float ballDelayMax;
    public float spiderDelayMax;
    public float additionalTime;
    public float randomAdditionalSpiderTime;
    public float phaseActiveTimeMax;
    public float spiderDelayMaxControl;
    private float ballDelayCurrent;
    private float spiderDelayCurrent;
    private float phaseActiveTimeCurrent;
    private bool halfed;
    private bool bossIsDead;

    // Difficulty
    public float ballDelayMaxNormal;
    public float ballDelayMaxEasy;

    private void Start()
    {
        SetDifficulty();
    }

    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                ballDelayMax = ballDelayMaxEasy;
                break;
            case Difficult.normal:
                ballDelayMax = ballDelayMaxNormal;
                break;
        }
    }

    public void ResetPhase()
    {
        spiderDelayMax = spiderDelayMaxControl;
        // Starting the ball timer at its maximum spawns a ball on the first active frame.
        ballDelayCurrent = ballDelayMax;
        spiderDelayCurrent = 0f;
        phaseActiveTimeCurrent = 0f;
    }

    public void DestroyBoss()
    {
        bossIsDead = true;
    }

    private void Update()
    {
        if (bossIsDead)
            return;

        ballDelayCurrent += Time.deltaTime;
        if (ballDelayCurrent >= ballDelayMax)
        {
            ballDelayCurrent = 0f;
            GameObject ballBoss = Instantiate(ballGO, spawnPose2.position, spawnPose2.rotation);
            // halfed flips on each ball. With ballDelayMax 3 and additionalTime 1, the first ball
            // cuts the delay to 2. The next ball is set up with CustomSetup1 and restores 3, so
            // the intervals alternate between 2 and 3.
            if (halfed)
            {
                ballBoss.GetComponent<BossShaftJumpingBullet>().CustomSetup1();
                ballDelayMax += additionalTime;
            }
            else
            {
                ballDelayMax -= additionalTime;
            }
            halfed = !halfed;
        }


        spiderDelayCurrent += Time.deltaTime;
        if (spiderDelayCurrent >= spiderDelayMax)
        {
            spiderDelayCurrent = 0f;
            GameObject spider = Instantiate(spiderGO, spawnPose3.position, spawnPose3.rotation);
            // Spiders are started moving toward negative x.
            spider.GetComponent<AI_Humster>().dirX = -1;
            // Each next spider delay is drawn from spiderDelayMaxControl up to
            // spiderDelayMaxControl + randomAdditionalSpiderTime.
            spiderDelayMax = spiderDelayMaxControl + Random.Range(0f, randomAdditionalSpiderTime);
        }

        phaseActiveTimeCurrent += Time.deltaTime;
        if (phaseActiveTimeCurrent >= phaseActiveTimeMax)
        {
            // The hand-off mirrors the other phases: set bossShaft's next phase, ask for a pause,
            // and disable this phase before deactivating.
            bossShaft.currentPhase = 2;
            bossShaft.pauseBetweenPhases = true;
            bossShaft.phaseEnabled = false;
            ResetPhase();
            gameObject.SetActive(false);
        }
    }
}
