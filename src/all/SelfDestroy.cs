/*
 * Destroys its object once it has lived longer than lifeTime seconds. When destroyByCommand is
 * set, it is destroyed only when ActivateSelfDestroy is called.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
    public float lifeTime;
    float currentLifeTime;
    public bool destroyByCommand;
    void Start()
    {
        
    }

    public void ActivateSelfDestroy()
    {
        Destroy(gameObject);
    }

    void Update()
    {
        if (!destroyByCommand)
        {
            currentLifeTime += Time.deltaTime;
            if (currentLifeTime > lifeTime)
            {
                Destroy(gameObject);
            }
        }
    }
}
