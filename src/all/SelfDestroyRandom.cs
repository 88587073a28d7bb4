/*
 * Destroys its object after a random lifetime between lifeTimeMin and lifeTimeMax. Before that it
 * stops childGO's particle system and detaches childGO, so the child is not destroyed with this
 * object.
 */
using UnityEngine;

public class SelfDestroyRandom : MonoBehaviour
{
    public float lifeTimeMin;
    public float lifeTimeMax;
    float currentLifeTime;
    float lifeTime;
    public GameObject childGO;
   
    void Start()
    {
        lifeTime = Random.Range(lifeTimeMin, lifeTimeMax);
    }

    

    void Update()
    {
        currentLifeTime += Time.deltaTime;
        if (currentLifeTime > lifeTime)
        {
            childGO.GetComponent<ParticleSystem>().Stop();
            childGO.transform.parent = null;
            Destroy(gameObject);
        }
    }
}
