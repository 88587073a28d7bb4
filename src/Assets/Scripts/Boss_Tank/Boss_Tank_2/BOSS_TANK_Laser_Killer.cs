/*
 * Deals 10000 damage to Enemy- or Player-tagged objects entering the trigger, through their
 * HealthChild.
 */
using UnityEngine;

public class BOSS_TANK_Laser_Killer : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Enemy") || other.gameObject.CompareTag("Player"))
        {
            other.gameObject.GetComponent<HealthChild>().Damage(10000, Vector3.zero);
        }
    }
}
