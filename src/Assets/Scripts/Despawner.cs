/*
 * Destroys any object tagged "Enemy" that enters this object's 2D trigger collider.
 */
using UnityEngine;

public class Despawner : MonoBehaviour
{
    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            Destroy(collision.gameObject);
        }
    }
}
