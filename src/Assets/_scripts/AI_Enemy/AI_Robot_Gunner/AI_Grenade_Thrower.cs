/*
 * Enemy that wakes when it becomes visible and, every attackDelayMax seconds, turns to face the
 * player and sets the animator's Shooting flag. Shoot throws a grenade on a fixed diagonal toward
 * the player's side, and EndShoot clears the flag. The difficulty setting picks both the interval
 * and a starting fraction of it. Throw is a separate static helper that applies a distance-scaled
 * impulse toward a point.
 */
using UnityEngine;

public class AI_Grenade_Thrower : MonoBehaviour
{
    [Header("Stats")]
    public float shootingDelayMaxHard;
    public float shootingDelayMaxNormal;
    public float shootingDelayEasy;
    public float startShootingDelayEasy;
    public float startShootingDelayNormal;
    public float startShootingDelayHard;
    float attackDelayCurrent;
    float attackDelayMax;
    Animator anim;
    [Header("Stuff")]
    public Transform throwPoint;
    public GameObject grenade;
    public float throwPower;
    public float gravityScale;
    public float gravity;
    public float SOME;
    public float rotMin;
    public float rotMax;
    public float startShootingDelay;

    void Start()
    {
        SetDifficulty();
        this.enabled = false;
        anim = GetComponent<Animator>();
        // SetDifficulty must run first so both values are set. Example: a max of 3 and a start
        // fraction of 0.5 give a first throw after 1.5 seconds, and a fraction of 1 throws almost
        // at once.
        attackDelayCurrent = attackDelayMax * (startShootingDelay);
    }

    void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                startShootingDelay = startShootingDelayEasy;
                attackDelayMax = shootingDelayEasy;
                break;

            case Difficult.normal:
                startShootingDelay = startShootingDelayNormal;
                attackDelayMax = shootingDelayMaxNormal;
                break;

            case Difficult.Hard:
                startShootingDelay = startShootingDelayHard;
                attackDelayMax = shootingDelayMaxHard;
                break;
        }
    }

    private void OnBecameVisible()
    {
        this.enabled = true;
    }

    private void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }

    void StartShoot()
    {
        anim.SetBool("Shooting", true);
    }

    void Shoot()
    {
        GameObject temp = Instantiate(grenade, throwPoint.transform.position, Quaternion.identity);
        temp.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
        // Mathf.Sign returns 1 for 0, so a player at the same x gets a throw to the right.
        float dir = Mathf.Sign(Manager.player.transform.position.x - transform.position.x);
        // Equal x and y speeds launch the grenade at 45 degrees. Its range then depends on
        // throwPower and gravityScale.
        temp.GetComponent<Rigidbody2D>().velocity = new Vector2(throwPower * dir, throwPower);
    }

    void RotateToTarget()
    {
        float dir = Mathf.Sign(Manager.player.transform.position.x - transform.position.x);
        transform.localScale = new Vector3(dir, 1, 1);
    }

    public static void Throw(GameObject obj, Vector3 end)
    {
        Rigidbody2D rigidbody = obj.GetComponent<Rigidbody2D>();
        Vector3 start = obj.transform.position;
        float distance = Vector3.Distance(start, end);
        Vector3 direction = (end - start).normalized;
        // Overwriting y after normalizing makes the direction non-unit, always with an upward
        // component of 0.5.
        direction.y = 0.5f;
        // Example: at distance 10 the scale is sqrt(98.1), about 9.90, so a target level to the
        // right gets an impulse of (9.90, 4.95) times mass. Multiplying by mass makes the speed
        // change independent of mass.
        Vector3 force = Mathf.Sqrt(distance * 9.81f) * direction * rigidbody.mass;
        rigidbody.AddForce(force, ForceMode2D.Impulse);
    }

    public void EndShoot()
    {
        anim.SetBool("Shooting", false);
    }

    void Update()
    {
        if (Manager.GetPauseState()) return;

        attackDelayCurrent += Time.deltaTime;

        if (attackDelayCurrent > attackDelayMax)
        {
            RotateToTarget();
            StartShoot();
            // The timer restarts only after the turn and the animation start, so the interval
            // counts from this frame.
            attackDelayCurrent = 0;
        }
    }
}
