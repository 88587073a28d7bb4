/*
 * Lets an explosion be made harmless by disabling its circle collider.
 */
using UnityEngine;

public class ExplosionDamageable : MonoBehaviour
{

    public CircleCollider2D circleCollider;

    public void Harmless()
    {
        circleCollider.enabled = false;
    }
}
