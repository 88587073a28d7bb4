/*
 * An enemy bullet whose speed comes from the current difficulty unless a spawner sets it first
 * with SetSpeed. It can aim at the player on Start. It raycasts its per-frame travel, damages a
 * Player it hits, and spawns an impact effect. It dies through DestroyMe, which can release its
 * particle trail, on a hit, after maxLifeTime or when it leaves the camera view.
 */
using UnityEngine;

public class EnemyBulletSelfAngled : MonoBehaviour
{
    public float speed;
    public float easySpeed;
    public float normalSpeed;
    public float hardSpeed;
    public float maxLifeTime;
    private float currentLifeTime;
    public int damage;
    public LayerMask layerMask;
    public bool selfGuidedAtSpawn;
    public bool setParticlesFree;
    public GameObject impactDefault;
    public GameObject particles;
    private bool speedSetManually;

    void Start()
    {
        SetDifficulty();
        if (selfGuidedAtSpawn)
        {
            LookAtPlayer();
        }
    }

    /// <summary>
    /// The flag matters only if this is called before Start, for example right after Instantiate,
    /// because SetDifficulty then keeps this speed; later calls simply overwrite speed.
    /// </summary>
    public void SetSpeed(float _speed)
    {
        speedSetManually = true;
        speed = _speed;
    }


    /// <summary>
    /// If the difficulty matches none of the three values, speed keeps its inspector value.
    /// </summary>
    private void SetDifficulty()
    {
        if (speedSetManually)
        {
            return;
        }
        if (Manager.difficulty == Difficult.Hard)
        {
            speed = hardSpeed;
        }
        if (Manager.difficulty == Difficult.normal)
        {
            speed = normalSpeed;
        }
        if (Manager.difficulty == Difficult.Easy)
        {
            speed = easySpeed;
        }        
    }

    void DestroyMe()
    {
        if (setParticlesFree)
        {
            // Unparenting before stopping lets emitted particles fade out instead of vanishing
            // with the bullet.
            particles.transform.parent = null;
            particles.GetComponent<ParticleSystem>().Stop();
        }
        Destroy(gameObject);
    }

    void Move()
    {
        // The ray length equals this frame's movement, so hits are found before the bullet can
        // pass through a collider.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right, speed * Time.deltaTime, layerMask);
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
            DestroyMe();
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

        // Atan2 gives the angle toward the player in degrees; e.g. a player directly left yields
        // 180°, turning transform.right toward them.
        float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, rotationZ);
    }

    void OnBecameInvisible()
    {
        DestroyMe();
    }
        
    void Update()
    {
        currentLifeTime += Time.deltaTime;
        if (currentLifeTime > maxLifeTime)
        {
            DestroyMe();
        }
        // Destroy takes effect at the end of the frame, so Move still runs on the frame the
        // lifetime expires.
        Move();
    }
}
