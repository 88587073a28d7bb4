/*
 * Stationary gunner that, while alive and aggroed, plays a turning animation whenever the player
 * crosses to its other side. It fires a bullet at the player every shootingDelayMax seconds. The
 * turn completes in EndRotateTowardsPlayer, which flips localScale toward the player. rotating
 * blocks new turns until then.
 */
using UnityEngine;

public class AI_RobotGunner : MonoBehaviour
{
    public EnemyHealth enemyHealth;
    public GameObject goBullet;

    AI_basic ai_basic;
    Animator animator;
    bool rotating;
    float lastRotation;
    float shootingDelayCurrent;
    public float shootingDelayMax;

    public Transform shootingPos;

    private void Start()
    {
        ai_basic = GetComponent<AI_basic>();
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Returns -1 when the player is to the left and 1 otherwise, including when both have the same
    /// x.
    /// </summary>
    float GetRotationToPlayer()
    {
        if (transform.position.x - Manager.player.transform.position.x > 0)
        {
            return -1;
        }
        else return 1;
    }

    void RotateTowardsPlayer()
    {
        animator.SetBool("Turning", true);
        rotating = true;

    }

    public void EndRotateTowardsPlayer()
    {
        animator.SetBool("Turning", false);
        rotating = false;
        transform.localScale = new Vector3(GetRotationToPlayer(), 1, 1);
    }

    void Shoot()
    {
        // The aim is measured from shootingPos, so bullets head straight at the player from the
        // muzzle.
        Vector3 direction = Manager.player.transform.position - shootingPos.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        Instantiate(goBullet, shootingPos.position, Quaternion.AngleAxis(angle, Vector3.forward));
    }

    void Update()
    {
        if (enemyHealth.isDead) return;
        if (!ai_basic.aggred) return;

        // lastRotation starts at 0, so the first aggroed frame always starts a turn.
        if (!rotating && lastRotation != GetRotationToPlayer())
        {
            RotateTowardsPlayer();
        }

        lastRotation = GetRotationToPlayer();

        shootingDelayCurrent += Time.deltaTime;

        if(shootingDelayCurrent > shootingDelayMax)
        {
            Shoot();
            shootingDelayCurrent = 0;
        }
    }
}
