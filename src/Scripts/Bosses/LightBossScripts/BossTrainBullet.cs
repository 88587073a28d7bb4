/*
 * Does not move itself. Each frame it linecasts from last frame's position to the current one, so
 * a hit is caught even when the bullet jumped past a collider between frames. On a hit it deals
 * 100 damage to a Player-tagged target, snaps to the hit point, spawns the impact and optional
 * sound, and destroys itself.
 */
using UnityEngine;

public class BossTrainBullet : MonoBehaviour {

    public GameObject impactDefault, explosionSound;

    public LayerMask layerMask;

    Vector2 lastPos;

	// Use this for initialization
	void Start () {
        lastPos = transform.position;
	}

    void Move()
    {
        RaycastHit2D hit = Physics2D.Linecast(lastPos, transform.position, layerMask);

        if (hit.collider != null)
        {
            if (hit.collider.CompareTag("Player"))
            {
                hit.transform.GetComponent<HealthChild>().Damage(100, hit.point);
            }

            transform.position = hit.point;
            Instantiate(impactDefault, transform.position, Quaternion.Euler(0, 0, 0));
            if (explosionSound != null)
            {
                Instantiate(explosionSound, transform.position, Quaternion.Euler(0, 0, 0));
            }
            Destroy(gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
        Move();
        lastPos = transform.position;
    }
}
