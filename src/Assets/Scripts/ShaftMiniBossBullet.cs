/*
 * A boss projectile in three phases. After SetMeUp it flies toward a given middle point and parks
 * there, then waits out an attack delay, then turns toward the player and flies straight until it
 * hits something, ages out or leaves the screen. Start arms the waiting phase, and Update drives
 * every phase from the starting and waiting flags. Move does the collision-checked stepping that
 * both flight phases use.
 */
using UnityEngine;

public class ShaftMiniBossBullet : MonoBehaviour
{
    public float startSpeed;
    public float speed;
    public float maxLifeTime;
    public float stopDistance;
    private float currentLifeTime;
    public int damage;
    public LayerMask layerMask;
    public GameObject impactDefault;

    private float attackDelayMax;
    private float attackDelayCurrent;

    private Vector3 middlePos;

    private bool starting;
    private bool waiting;

    public float speedNormal;
    public float speedEasy;
    // Start is called before the first frame update
    void Start()
    {
        SetDifficulty();
        waiting = true;
    }

    /// <summary>
    /// Only Easy and normal replace speed; any other difficulty keeps the speed set on the
    /// component.
    /// </summary>
    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                speed = speedEasy;
                break;
            case Difficult.normal:
                speed = speedNormal;
                break;
        }
    }

    public void SetMeUp(Vector3 _middlePos, float _attackDelay)
    {
        middlePos = _middlePos;
        LookAtTarget(middlePos);
        attackDelayMax = _attackDelay;
        starting = true;
    }

    private void Move()
    {
        RaycastHit2D hit;
        // Casts exactly this frame's travel distance ahead along transform.right, so a hit
        // anywhere on the step is found before the bullet moves past it.
        hit = Physics2D.Raycast(transform.position, transform.right, speed * Time.deltaTime, layerMask);
        if(hit.collider != null)
        {
            if (hit.collider.CompareTag("Player"))
            {
                hit.transform.GetComponent<HealthChild>().Damage(damage, hit.point);
            }
            // Snaps to the contact point so the impact effect appears on the surface that was hit.
            transform.position = hit.point;
            if(impactDefault != null)
            {
                Instantiate(impactDefault, transform.position, transform.rotation);
            }
            Destroy(gameObject);
        }
        else
        {
            transform.position += transform.right * speed * Time.deltaTime;
        }
    }

    private void LookAtTarget(Vector3 _target)
    {
        Vector3 dif = _target - transform.position;
        dif.Normalize();

        // Rotates so transform.right faces the target; for a target straight above, dif is (0,1)
        // and Atan2 gives 90 degrees.
        float rotZ = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, rotZ);
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    private void CheckPos()
    {
        if (Mathf.Abs(Vector2.Distance(transform.position, middlePos)) <= stopDistance)
        {
            transform.position = middlePos;
            starting = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (starting)
        {
            Move();
            CheckPos();
        }

        if (waiting)
        {
            attackDelayCurrent += Time.deltaTime;
            if(attackDelayCurrent >= attackDelayMax)
            {
                waiting = false;
                starting = false;
                LookAtTarget(Manager.player.transform.position);
            }
        }
        else
        {
            currentLifeTime += Time.deltaTime;
            if (currentLifeTime > maxLifeTime)
            {
                Destroy(gameObject);
            }
            Move();
        }
    }
}
