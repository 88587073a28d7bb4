/*
 * A falling bomb that drifts left at speedX and drops with a downward speed that keeps growing.
 * Once below heightOfDetonation, it fires a non-guided bullet at each listed angle with speed 9
 * and releases its particles. Touching the Player deals 1000 damage, and it is destroyed when it
 * leaves the camera view.
 */
using UnityEngine;

public class DetonatingBulletTank : MonoBehaviour
{
    public Transform particlesGO;
    public float speedX;
    public float speedY;
    public float heightOfDetonation;
    public GameObject bulletPrefab;
    public float[] angles;
    private Vector2 pos;

    void Start()
    {

    }

    void Detonate()
    {
        for (int i = 0; i < angles.Length; i++)
        {
            Shoot(angles[i]);
        }
        particlesGO.transform.parent = null;
        particlesGO.GetComponent<ParticleSystem>().Stop();
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            coll.transform.GetComponent<HealthChild>().Damage(1000, coll.transform.position);
        }
    }

    void Shoot(float _angle)
    {
        Quaternion bulletRotation = transform.rotation;
        bulletRotation = Quaternion.Euler(0, 0, _angle);
        GameObject bullet = Instantiate(bulletPrefab, transform.position, bulletRotation);
        // These are set right after Instantiate, before the new bullet's Start runs, so aiming is
        // skipped and SetSpeed prevents the difficulty speed from overriding 9.
        bullet.GetComponent<EnemyBulletSelfAngled>().selfGuidedAtSpawn = false;
        bullet.GetComponent<EnemyBulletSelfAngled>().SetSpeed(9f);
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void Update()
    {
        pos = transform.position;
        pos.x -= Time.deltaTime * speedX;
        pos.y -= Time.deltaTime * speedY;
        // speedY compounds by its own value each second, so the fall accelerates roughly
        // exponentially; e.g. speedY 2 with a 0.1 s frame becomes 2.2.
        speedY += speedY * Time.deltaTime;
        transform.position = pos;
        if (pos.y < heightOfDetonation)
        {
            Detonate();
        }
    }
}
