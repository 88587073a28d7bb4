/*
 * Spawns the explosion prefab unrotated at this object's position, then destroys this object.
 */
using UnityEngine;

public class ShaftMinibossDestroyByCommand : MonoBehaviour
{
    public GameObject explosion;
    public void DestroyMe()
    {
        Instantiate(explosion, transform.position, Quaternion.Euler(0, 0, 0));
        Destroy(gameObject);
    }
}
