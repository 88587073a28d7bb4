/*
 * A rocket that stays idle until Shoot is called. It then flies along its own right direction,
 * damages and explodes on the first Player it touches, and removes itself once off screen.
 */
using UnityEngine;

public class RSZO_rocket : MonoBehaviour
{
    public float speed;
    public int damage;
    public GameObject explosion;

    /// <summary>
    /// Until this is set, player contact and leaving the view are ignored and the rocket does not
    /// move.
    /// </summary>
    public bool flying;

    public void Shoot()
    {
        flying = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (flying && other.CompareTag("Player"))
        {
            other.GetComponent<HealthChild>().Damage(damage, transform.position);
            Instantiate(explosion, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

    void OnBecameInvisible()
    {
        if (flying)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (flying)
        {
            // transform.right follows the rotation, so the rocket flies along whatever heading it
            // was given.
            transform.position += transform.right * speed * Time.deltaTime;
        }
    }
}
