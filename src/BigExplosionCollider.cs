/*
 * Lets other code end the explosion's hits by disabling its box collider.
 */
using UnityEngine;

public class BigExplosionCollider : MonoBehaviour
{
    public BoxCollider2D coll;

    public void NoMoreDamage()
    {
        coll.enabled = false;
    }
}
