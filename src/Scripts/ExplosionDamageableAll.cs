/*
 * On its first frame, deals 500 damage to the HealthChild of each collider on the chosen layers
 * within radius; the zero-length cast works as an overlap test.
 */
using UnityEngine;

public class ExplosionDamageableAll : MonoBehaviour
{
    // Start is called before the first frame update
    
    public LayerMask layerMask;
    public float radius;
    RaycastHit2D[] hit;

    private void Start()
    {
        hit = Physics2D.CircleCastAll(transform.position, radius, Vector2.zero, 0f, layerMask);
        foreach (RaycastHit2D target in hit)
        {
            target.collider.gameObject.GetComponent<HealthChild>().Damage(500);
        }
    }
}
