/*
 * Drives a boss that, while alive and aggroed, fires volleys of four detonating bullets from
 * pointer on a timer and pauses between rounds. Update first skips everything while the game is
 * paused. At zero health it stops attacking and, once only, unfreezes the camera's X axis, freezes
 * its Y axis and disables the colliders under parentTransform. Otherwise it alternates between
 * counting down the pause and running Phase3. Phase3 fires three volleys shootingDelayPhase3
 * apart, then sets pause, so the next round waits delayAfterPhase3 plus another shooting delay.
 */
using UnityEngine;

public class AI_Cornet : MonoBehaviour
{
    public Transform parentTransform;
    AI_basic ai_basic;
    public Health health;
    public GameObject detonatingBulletPrefab;

    public float delayMax;
    public float delayPhasesMax;
    public float speedOfShrapnel;
    public float shootingDelayPhase3;
    public float delayAfterPhase3;
    /// <summary>
    /// delayCurrent is the time since the last volley, and delayPhasesCurrent is the time spent in
    /// the current pause.
    /// </summary>
    float delayCurrent;
    float delayPhasesCurrent;

    public Transform pointer;

    /// <summary>
    /// phaseCount3 counts the volleys fired in the current round, from 0 to 2. It goes back to 0
    /// when the round ends.
    /// </summary>
    public int phaseCount3;
    /// <summary>
    /// While pause is true, Update counts down instead of firing. Phase3 sets it after the third
    /// volley and Update clears it.
    /// </summary>
    bool pause;
    bool cameraSetFree;

    private void Start()
    {
        ai_basic = GetComponent<AI_basic>();
    }

    /// <summary>
    /// GetComponentsInChildren includes parentTransform's own object but, by default, only active
    /// children, so colliders on inactive children stay enabled.
    /// </summary>
    public void DisableColliders()
    {
        Collider2D[] arrayOfColliders = parentTransform.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D col in arrayOfColliders)
        {
            col.enabled = false;
        }
    }

    void SetNewRules()
    {
        Camera.main.GetComponent<ChasePlayerCamera>().ChangeXFreeze(false);
        Camera.main.GetComponent<ChasePlayerCamera>().ChangeYFreeze(true);
    }

    /// <summary>
    /// Example: with shootingDelayPhase3 = 2, volleys go out about 2, 4 and 6 seconds after firing
    /// starts, and then the pause begins.
    /// </summary>
    void Phase3()
    {
        delayCurrent += Time.deltaTime;

        if (delayCurrent > shootingDelayPhase3)
        {
            switch (phaseCount3)
            {
                case 0:
                    // Each volley sends four bullets in the same up-left direction with powers 6,
                    // 11, 16 and 21, so they leave at increasing speeds. Mass, gravity scale and
                    // detonation time are all 1.
                    ShootDetonator(6, 6f, Vector2.up + Vector2.left, 1, 1, 1);
                    ShootDetonator(7, 11f, Vector2.up + Vector2.left, 1, 1, 1);
                    ShootDetonator(8, 16f, Vector2.up + Vector2.left, 1, 1, 1);
                    ShootDetonator(9, 21f, Vector2.up + Vector2.left, 1, 1, 1);

                    delayCurrent = 0f;
                    phaseCount3++;

                    break;

                case 1:
                    ShootDetonator(6, 6f, Vector2.up + Vector2.left, 1, 1, 1);
                    ShootDetonator(7, 11f, Vector2.up + Vector2.left, 1, 1, 1);
                    ShootDetonator(8, 16f, Vector2.up + Vector2.left, 1, 1, 1);
                    ShootDetonator(9, 21f, Vector2.up + Vector2.left, 1, 1, 1);

                    delayCurrent = 0f;
                    phaseCount3++;

                    break;

                case 2:
                    ShootDetonator(6, 6f, Vector2.up + Vector2.left, 1, 1, 1);
                    ShootDetonator(7, 11f, Vector2.up + Vector2.left, 1, 1, 1);
                    ShootDetonator(8, 16f, Vector2.up + Vector2.left, 1, 1, 1);
                    ShootDetonator(9, 21f, Vector2.up + Vector2.left, 1, 1, 1);

                    delayCurrent = 0f;
                    phaseCount3 = 0;
                    pause = true;
                    // From here on the pause length comes from delayAfterPhase3, because this
                    // overwrites delayPhasesMax.
                    delayPhasesMax = delayAfterPhase3;

                    break;
            }
        }
    }

    /// <summary>
    /// Vector2.up + Vector2.left is not normalized and has length about 1.41, so a power of 6 gives
    /// an impulse of about 8.49. The bullet spawns at pointer with pointer's rotation and gets the
    /// boss's shrapnel speed.
    /// </summary>
    void ShootDetonator(int _number, float _power, Vector2 _angle, float _mass, float _gravityScale, float _detonationTime)
    {
        GameObject tempBullet = Instantiate(detonatingBulletPrefab, pointer.position, pointer.rotation);
        tempBullet.GetComponent<Rigidbody2D>().mass = _mass;
        tempBullet.GetComponent<Rigidbody2D>().gravityScale = _gravityScale;
        tempBullet.GetComponent<Rigidbody2D>().AddForce(_angle * _power, ForceMode2D.Impulse);
        tempBullet.GetComponent<DetonatinBullet>().detonatingTimeMax = _detonationTime;
        tempBullet.GetComponent<DetonatinBullet>().speedOfShrapnel = speedOfShrapnel;
        // Five angles, evenly spaced 22.5 apart from 225 to 315.
        tempBullet.GetComponent<DetonatinBullet>().angles = new float[] { 225, 247.5f, 270, 292.5f, 315 };
    }

    private void Update()
    {
        // Returning before anything else keeps the pause and volley timers from advancing while
        // the game is paused.
        if (Manager.GetPauseState()) return;

        if (health.health <= 0)
        {
            // cameraSetFree makes the camera change and the collider disabling happen only on the
            // first dead frame.
            if (!cameraSetFree)
            {
                SetNewRules();
                cameraSetFree = true;
                DisableColliders();
            }

            // This return stops a dead boss from counting down or firing.
            return;
        }

        if (ai_basic.aggred)
        {
            if (pause)
            {
                // Once the pause ends, Phase3 still waits a full shootingDelayPhase3, because
                // delayCurrent was reset when the round ended.
                delayPhasesCurrent += Time.deltaTime;

                if (delayPhasesCurrent > delayPhasesMax)
                {
                    delayPhasesCurrent = 0f;
                    pause = false;
                }
            }
            else Phase3();
        }
    }
}
