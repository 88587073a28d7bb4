/*
 * Moves its object straight down at speed units per second. When it reaches detonatingPointY it
 * spawns the explosion there and destroys its parent, which takes this rocket with it.
 */
using UnityEngine;

public class RSZO_Rocket_Single : MonoBehaviour
{
    public float speed;
    public float detonatingPointY;
    public GameObject explosion;

    void Update()
    {
        transform.position -= Vector3.up * speed * Time.deltaTime;
        if (transform.position.y <= detonatingPointY)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(transform.parent.gameObject);
        }
    }
}
