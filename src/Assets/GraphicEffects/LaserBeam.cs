/*
 * Trigger hazard that deals 10000 damage through HealthChild to colliders tagged Enemy or Player,
 * and spawns the optional impact prefab on every contact.
 */
using UnityEngine;

public class LaserBeam : MonoBehaviour
{
    public GameObject goExplosion;

    public GameObject impactDefault;

    // Use this for initialization
    private void Start()
    {
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
            other.gameObject.GetComponent<HealthChild>().Damage(10000, Vector3.zero);
        }
        if (other.gameObject.CompareTag("Player"))
        {
            // Player hits pass the player's own position to Damage; enemy hits pass zero.
            other.gameObject.GetComponent<HealthChild>().Damage(10000, other.transform.position);
        }
        if (impactDefault != null)
        {
            Instantiate(impactDefault, transform.position, transform.rotation);
        }
    }
}
