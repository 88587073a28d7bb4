/*
 * As a death explosion, destroys the object it is given and spawns its own corpse prefab at this
 * position.
 */
using UnityEngine;

public class ExplosionInstantDestroy : MonoBehaviour, IDeathExplosion
{
    public GameObject corpses;

    public void SetUpExplosion(GameObject _go)
    {
        Destroy(_go);
        Instantiate(corpses, transform.position, transform.rotation);
    }
}
