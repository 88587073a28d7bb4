/*
 * Moves a bullet along its right axis. Each frame it raycasts exactly the distance it is about to
 * travel, so it cannot skip through thin colliders. On a hit it damages Enemy- or Player-tagged
 * targets and stops at the hit point. Otherwise it expires once maxLifeTime has passed. Either way
 * it spawns impactDefault and is destroyed. A LineRenderer draws a streak from the previous
 * position to the current one.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    public GameObject impactDefault;

    public float speed, firstFrameSpeed;
    float currentLifeTime, maxLifeTime, currentSpeed;
    public int damage;

    public LayerMask layerMask;

    bool needToDestroy;

    LineRenderer lineRenderer;

    Vector3 lastPos;

    // Use this for initialization
    void Start ()
    {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.sortingOrder = 7;
        currentSpeed = firstFrameSpeed;
        currentLifeTime = 0;
        maxLifeTime = 100f / 60f; // 100 frames at 60 fps
        damage = 10;
        currentSpeed = speed;
    }

    void Move()
    {
        lastPos = transform.position;

        RaycastHit2D hit = 
            Physics2D.Raycast(transform.position, transform.right, currentSpeed * Time.deltaTime, layerMask);

        if (hit.collider != null)
        {
            if (hit.collider.CompareTag("Enemy") || hit.collider.CompareTag("Player"))
            {
                hit.transform.GetComponent<HealthChild>().Damage(10, hit.point);
            }


            transform.position = hit.point;
            // Destruction waits until the next Update, so the line renderer still shows the final
            // segment up to the hit point for one frame.
            needToDestroy = true;
        }
        else
        {
            transform.position += transform.right * currentSpeed * Time.deltaTime;
        }

        lineRenderer.SetPosition(0, lastPos);
        lineRenderer.SetPosition(1, transform.position);

    }

    void Update ()
    {
        if (!needToDestroy)
        {
            if (currentLifeTime < maxLifeTime)
            {
                currentLifeTime += Time.deltaTime;
                Move();
            }
            else
            {
                Instantiate(impactDefault, transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }
        else
        {
            Instantiate(impactDefault, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
