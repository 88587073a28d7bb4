/*
 * When the first collider enters this trigger, it starts all the start-effect particles and
 * destroys itself.
 */
using UnityEngine;

public class ShaftBossFireTrigger : MonoBehaviour
{
    public BossShaftStartEffect particles;

    public void OnTriggerEnter2D(Collider2D collision)
    {
        particles.StartAll();
        Destroy(gameObject);
    }
}
