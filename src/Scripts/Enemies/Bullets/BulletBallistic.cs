/*
 * A physics-driven projectile. Each frame, a zero-distance circle cast with the collider's radius
 * checks for overlap. On a hit it damages a Player-tagged target, snaps to the hit point, spawns
 * an optional impact and destroys itself. It is also destroyed once no camera renders it.
 */
using UnityEngine;

public class BulletBallistic : MonoBehaviour
{

    CircleCollider2D coll;

    public LayerMask layerMask;

    public int damage;

    public GameObject impactDefault;

    Rigidbody2D rgidbody;

    // Use this for initialization
    void Start()
    {
        coll = GetComponent<CircleCollider2D>();
        rgidbody = GetComponent<Rigidbody2D>();
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Predicts the velocity one fixed step after the force is applied. If that x exceeds ±maxXSpd,
    /// force.x is replaced by the force that lands exactly on the limit. Example: mass 1,
    /// fixedDeltaTime 0.02, velocity.x 4, maxXSpd 5 and force.x 100 predict 6, so force.x becomes
    /// (5-4)*1/0.02 = 50.
    /// </summary>
    public void AddLimitedForce(Vector2 force, float maxXSpd)
    {
        Vector2 newVelocity = rgidbody.velocity + force * Time.fixedDeltaTime / rgidbody.mass;

        if (newVelocity.x > maxXSpd)
        {
            force.x = (maxXSpd - rgidbody.velocity.x) * rgidbody.mass / Time.fixedDeltaTime;
        }
        else if (newVelocity.x < -maxXSpd)
        {
            force.x = (-maxXSpd - rgidbody.velocity.x) * rgidbody.mass / Time.fixedDeltaTime;
        }


        rgidbody.AddForce(force);

    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit2D hit = Physics2D.CircleCast(transform.position, coll.radius, transform.right, 0, layerMask);

        if (hit.collider != null)
        {
            if (hit.collider.CompareTag("Player"))
            {
                hit.transform.GetComponent<HealthChild>().Damage(damage, hit.point);
            }

            transform.position = hit.point;

            if (impactDefault != null)
            {
                Instantiate(impactDefault, transform.position, transform.rotation);
            }

            Destroy(gameObject);
        }
    }
}
