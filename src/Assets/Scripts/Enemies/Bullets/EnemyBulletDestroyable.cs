/*
 * A straight-flying enemy bullet that can aim at the player once on Start. Each frame it raycasts
 * ahead exactly as far as it will move. On a hit, it damages a Player, snaps to the hit point,
 * spawns the impact effect and is destroyed; otherwise it advances. It is also destroyed after
 * maxLifeTime or when it leaves the camera view.
 */
using UnityEngine;

public class EnemyBulletDestroyable : MonoBehaviour
{
    public float speed;
    public float maxLifeTime;
    private float currentLifeTime;
    public int damage;
    public LayerMask layerMask;
    public bool selfGuidedAtSpawn;
    public GameObject impactDefault;

    void Start()
    {
        if (selfGuidedAtSpawn)
        {
            LookAtPlayer();
        }
    }
    void Move()
    {
        // Casting the frame's full travel distance catches thin colliders that a fast bullet would
        // otherwise skip between frames.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right, speed * Time.deltaTime, layerMask);
        if (hit.collider != null)
        {
            if (hit.collider.CompareTag("Player"))
            {
                hit.transform.GetComponent<HealthChild>().Damage(damage, hit.point);
            }
            // Snapping to the hit point places the impact effect on the collider surface, not past
            // it.
            transform.position = hit.point;
            if (impactDefault != null)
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

    void LookAtPlayer()
    {
        Vector3 difference = Manager.player.transform.position - transform.position;
        difference.Normalize();

        // Atan2 gives the angle from +x toward the player; e.g. a player straight above yields
        // 90°, so transform.right points at them.
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, rotationZ);
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }


    void Update()
    {
        currentLifeTime += Time.deltaTime;
        if (currentLifeTime > maxLifeTime)
        {
            Destroy(gameObject);
        }
        // Destroy is deferred to the end of the frame, so Move still runs once on the frame the
        // lifetime expires.
        Move();
    }
}
