/*
 * Destroys the target object when this renderer goes out of view, but only after it has been
 * visible once.
 */
using UnityEngine;

public class InvisGrenadeThrowerDestroyer : MonoBehaviour
{
    public GameObject go;
    bool canBeDestroyed;

    private void OnBecameInvisible()
    {
        if (canBeDestroyed) 
        {
            Destroy(go);
        }
        
    }

    private void OnBecameVisible()
    {
        canBeDestroyed = true;
    }
}
