/*
 * Makes a projectile burst when it touches a collider tagged Player or falls to
 * heightOfDetonating. It spawns one bulletPrefab at angle 0, detaches and stops its particle
 * system, and destroys itself.
 */
using UnityEngine;

public class CollisionDetonatingBullet : MonoBehaviour
{

    public ParticleSystem particles;
    public GameObject bulletPrefab;
    public float speedOfShrapnel;
    public float heightOfDetonating;

    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            Detonate();
        }
    }

    private void Detonate()
    {
        Shoot(0f, false);
        // Unparenting first keeps the particle system from being destroyed with the bullet, so
        // particles already emitted can finish.
        particles.gameObject.transform.parent = null;
        particles.Stop();
        Destroy(gameObject);


    }

    private void Shoot(float _angle, bool rotate)
    {
        GameObject laserGO;
        Quaternion _rot = transform.rotation;
        // The rotation is rebuilt from _angle alone, so the bullet's own rotation has no effect on
        // the shrapnel.
        _rot = Quaternion.Euler(0f ,0f, _angle);

    
        laserGO = Instantiate(bulletPrefab, transform.position, _rot);
        if (rotate)
        {
            laserGO.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
    }



    void Update()
    {
        // The position is clamped to the detonation height so the spawned bullet appears exactly
        // at that height, even if the fall overshot it in one frame.
        if (transform.position.y <= heightOfDetonating)
        {
            Vector2 _pos = transform.position;
            _pos.y = heightOfDetonating;
            transform.position = _pos;
            Detonate();
        }
      
    }
}
