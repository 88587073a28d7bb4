/*
 * Flying enemy that pushes itself toward the player on every physics step, with its speed capped
 * per axis, and fires a bullet aimed at the player every shootingDelayMax seconds. Start jitters
 * speed and velocityMax once, and the facing and the animator's Mid flag follow whichever velocity
 * axis is larger.
 */
using UnityEngine;

public class AI_FlyingBot : MonoBehaviour
{
    Rigidbody2D rgBody2D;
    public Vector2 velocity;

    public float velocityMax;
    public float speed;
 
    public float speedRandomizer;
    public float velocityMaxRandomizer;
    public float shootingDelayMax;

    Animator animator;

    float shootingDelayCurrent;
    public GameObject goBullet;

    public Transform shootingPos;

    void Start()
    {
        // Example: with speed 5 and speedRandomizer 1, each bot gets a speed between 4 and 6.
        speed += Random.Range(-speedRandomizer, speedRandomizer);
        velocityMax += Random.Range(-velocityMaxRandomizer, velocityMaxRandomizer);

        rgBody2D = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    Vector2 DirectionToTarget(Vector2 _target)
    {
        Vector2 direction = _target - (Vector2)transform.position;
        direction.Normalize();

        return direction;
    }

    void Shoot()
    {
        // The aim is taken from the bot's own position, not from shootingPos. The bullet is
        // rotated about Z so that its local right axis points along that line.
        Vector3 direction = Manager.player.transform.position - this.transform.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        Instantiate(goBullet, shootingPos.position, Quaternion.AngleAxis(angle, Vector3.forward));
    }

    void Update()
    {
        shootingDelayCurrent += Time.deltaTime;

        if (shootingDelayCurrent > shootingDelayMax)
        {
            shootingDelayCurrent = 0;

            Shoot();
        }
    }

    void FixedUpdate()
    {
        rgBody2D.AddForce(DirectionToTarget(Manager.player.transform.position) * speed, ForceMode2D.Force);

        velocity = rgBody2D.velocity;

        // Each axis is clamped on its own, so diagonal speed can reach about 1.41 times
        // velocityMax.
        velocity.x = Mathf.Clamp(velocity.x, -velocityMax, velocityMax);
        velocity.y = Mathf.Clamp(velocity.y, -velocityMax, velocityMax);


        // When horizontal speed is larger, the sprite is flipped by the sign of x. Otherwise Mid
        // is set and the last flip is kept.
        if (Mathf.Abs(velocity.x) > Mathf.Abs(velocity.y))
        {
            animator.SetBool("Mid", false);

            if (velocity.x < 0)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }

            else
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
        }

        else animator.SetBool("Mid", true);

        rgBody2D.velocity = velocity;
    }
}
