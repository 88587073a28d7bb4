/*
 * An arcing enemy bullet. It moves along its facing at a constant speed while a separate vertical
 * speed is pulled down by a gravity that itself keeps growing. After each move, it linecasts back
 * to the previous position to find anything it passed through. A Player hit deals 1000 damage, and
 * the bullet also dies after lifeTime seconds.
 */
using UnityEngine;

public class EnemyBulletOrbital : MonoBehaviour
{
    public bool setParticlesFree;
    public LayerMask layerMask;
    public float speed;
    public float maxLifeTime;
    public float ySpeed;
    public float gravity;
    public float lifeTime;
    private Vector3 pos;
    private Vector3 lastPos;
    public GameObject impactDefault;
    public GameObject particles;

    private float currentLifeTime;

    void Start()
    {
        // Position is integrated in pos and written back each frame, so the trajectory continues
        // from this starting point.
        pos = transform.position;
    }

    void DestroyMe()
    {
        if (setParticlesFree)
        {
            // Unparenting before stopping lets already emitted particles finish instead of being
            // destroyed with the bullet.
            particles.transform.parent = null;
            particles.GetComponent<ParticleSystem>().Stop();
        }
        Destroy(gameObject);
    }

    void Move()
    {
        lastPos = transform.position;
        pos += transform.right * speed * Time.deltaTime;
        ySpeed -= gravity * Time.deltaTime;
        pos.y += ySpeed * Time.deltaTime;
        transform.position = pos;
        // Gravity compounds each frame, so the arc steepens over time; e.g. gravity 10 with a 0.02
        // s frame becomes 10.2.
        gravity += gravity * Time.deltaTime;
        // Casting from the new position back to the old covers the whole segment travelled this
        // frame.
        RaycastHit2D hit = Physics2D.Linecast(transform.position, lastPos, layerMask);
        if (hit.collider != null)
        {
            if (hit.collider.CompareTag("Player"))
            {
                hit.transform.GetComponent<HealthChild>().Damage(1000, hit.point);
            }
            transform.position = hit.point;
            if (impactDefault != null)
            {
                Instantiate(impactDefault, transform.position, transform.rotation);
            }
            DestroyMe();
        }
    }

    void Update()
    {
        Move();
        currentLifeTime += Time.deltaTime;
        if (currentLifeTime >= lifeTime)
        {
            DestroyMe();
        }     
    }
}
