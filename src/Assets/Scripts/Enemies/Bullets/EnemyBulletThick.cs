/*
 * A wide enemy bullet that detects hits with a box cast of sizeOfRaycastingShape instead of a thin
 * ray. It takes its speed from the current difficulty and can aim at the player on Start. It is
 * destroyed on a hit, after maxLifeTime, after 5 seconds or when it leaves the camera view,
 * whichever comes first.
 */
using UnityEngine;

public class EnemyBulletThick : MonoBehaviour
{
    public float easySpeed;
    public float normalSpeed;
    public float HardSpeed;
    public float maxLifeTime;
    /// <summary>
    /// Private and set only by SetDifficulty, so an unmatched difficulty leaves it 0 and the bullet
    /// stays still until a timed destroy.
    /// </summary>
    private float speed;
    private float currentLifeTime;
    public int damage;
    public LayerMask layerMask;
    public bool selfGuidedAtSpawn;
    public GameObject impactDefault;
    public Vector2 sizeOfRaycastingShape;
    public Transform posOfRaycastingShape;

    void Start()
    {
        if (selfGuidedAtSpawn)
        {
            LookAtPlayer();
        }
        SetDifficulty();
        // This caps the bullet's life at 5 seconds even if maxLifeTime is set higher.
        Destroy(gameObject, 5);
    }

    private void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                speed = easySpeed;   break;

            case Difficult.normal:
                speed = normalSpeed; break;

            case Difficult.Hard:
                speed = HardSpeed;   break;

            default: break;
        }                
    }

    void Move()
    {
        Vector2 pos;
        // An assigned child transform lets the box start offset from the bullet's pivot; otherwise
        // the box starts at the bullet itself.
        if (posOfRaycastingShape != null)
        {
            pos = posOfRaycastingShape.position;
        }
        else
        {
            pos = transform.position;
        }
        // An angle of 0 keeps the box aligned with world axes even when the bullet is rotated; its
        // cast length is this frame's travel distance.
        RaycastHit2D hit = Physics2D.BoxCast(pos, sizeOfRaycastingShape, 0, transform.right, speed * Time.deltaTime, layerMask);        
        if (hit.collider != null)
        {
            if (hit.collider.CompareTag("Player"))
            {
                hit.transform.GetComponent<HealthChild>().Damage(damage, hit.point);
            }
            // The bullet moves to the contact point so the impact effect appears on the surface
            // that was hit.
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
        Move();
    }
}
