/*
 * A timed bomb bullet that destroys itself after 5 s regardless. When detonatingTimeMax runs out
 * first, it fires one bullet prefab per listed angle, each with random spread, and releases its
 * particle trail. Touching the Player deals 1000 damage.
 */
using UnityEngine;

public class DetonatinBullet : MonoBehaviour
{
    public Transform particlesGO;
    public float detonatingTimeMax;
    public float speedOfShrapnel;
    private float detonatingTimeCurrent;
    public GameObject bulletPrefab;
    public float[] angles;
    public float randomAdditionalAngle;

    void Start()
    {
        Destroy(gameObject, 5);
    }

    void Detonate()
    {
        for (int i = 0; i < angles.Length; i++)
        {
            Shoot(angles[i]);
        }
        // Detaching and stopping the particles lets the trail fade out instead of vanishing with
        // the bullet; it is cleaned up 2 s later.
        particlesGO.transform.parent = null;
        particlesGO.GetComponent<ParticleSystem>().Stop();
        Destroy(particlesGO.gameObject, 2f);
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
        // The angle is absolute in world space, not relative to this bullet; e.g. angle 90 with
        // randomAdditionalAngle 10 gives 80 to 100 degrees.
        bulletRotation = Quaternion.Euler(0, 0, _angle + Random.Range(-randomAdditionalAngle,randomAdditionalAngle));
        Instantiate(bulletPrefab, transform.position, bulletRotation);
    }

    void Update()
    {
        detonatingTimeCurrent += Time.deltaTime;
        if (detonatingTimeCurrent > detonatingTimeMax)
        {
            Detonate();
        }
    }
}
