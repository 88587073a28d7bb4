/*
 * Slides its object along x toward the player at speed units per second. It destroys the object
 * once the boss's health reaches zero or attackTimeMax seconds pass.
 */
using UnityEngine;

public class RSZO_attack : MonoBehaviour
{
    public Health bossHealth;
    public float speed;
    public float attackTimeMax;

    private float attackTimeCurrent;

    void Update()
    {
        attackTimeCurrent += Time.deltaTime;
        if (bossHealth.health <= 0 || attackTimeCurrent >= attackTimeMax)
        {
            Destroy(gameObject);
            return;
        }

        Vector3 pos = transform.position;
        // MoveTowards never overshoots: a target 0.3 away with a step of 0.5 lands exactly on the
        // player's x.
        pos.x = Mathf.MoveTowards(pos.x, Manager.player.transform.position.x, speed * Time.deltaTime);
        transform.position = pos;
    }
}
