/*
 * While the Player is inside this trigger, both guns shoot with min/max force; leaving restores
 * each gun's defaults saved at its Start.
 */
using UnityEngine;

public class BOSS_1_Gun_pointer : MonoBehaviour
{
    public float min;
    public float max;
    public Boss_1_gun_1 gun1;
    public Boss_1_gun_1 gun2;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            gun1.minBulletForce = min;
            gun2.minBulletForce = min;
            gun1.maxBulletForce = max;
            gun2.maxBulletForce = max;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            gun1.RestoreDefaultBulletForce();
            gun2.RestoreDefaultBulletForce();
        }
    }
}
