/*
 * When FindAllEnemiesOnScreen is called, destroys every object tagged Enemy or EnemyProjectile
 * whose collider on the chosen layers overlaps a 32 by 24 world-unit box centred on this object.
 */
using UnityEngine;

public class FindAllVisibleEnemies : MonoBehaviour
{
    // Start is called before the first frame update
    public LayerMask layerMask;

    void Start()
    {
        
    }


    public void FindAllEnemiesOnScreen()
    {
        RaycastHit2D[] hit;
        Vector2 size = new Vector2(32, 24);
        // A zero-distance box cast works as an overlap test at the current position.
        hit = Physics2D.BoxCastAll(transform.position,size, 0, Vector2.zero, 0f, layerMask);
        if (hit.Length != 0)
        {
            foreach(RaycastHit2D target in hit)
            {
                if(target.transform.CompareTag("EnemyProjectile") || target.transform.CompareTag("Enemy"))
                {
                    Destroy(target.transform.gameObject);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
