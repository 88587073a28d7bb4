/*
 * A grenade that explodes on first contact. A trigger touch with an object tagged Player deals
 * 1000 damage through HealthChild, while a solid collision explodes without dealing damage. Both
 * paths spawn the explosion and a sound object, then destroy the grenade. A grenade that never
 * explodes disappears after lifeTime seconds.
 */
using UnityEngine;

public class GrenadeContact : MonoBehaviour
{
    public GameObject explosion;
    public GameObject soundObj;
    public AudioClip sound;
    public float lifeTime;
    void Start()
    {
        Destroy(gameObject, lifeTime);
    }



    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            coll.transform.GetComponent<HealthChild>().Damage(1000, coll.transform.position);
            Instantiate(explosion, transform.position, Quaternion.identity);
            // soundObj must carry a SelfDestroySound component, which receives the clip.
            Instantiate(soundObj, transform.position, Quaternion.identity).GetComponent<SelfDestroySound>().SetUpSound(sound);
            Destroy(gameObject);
        }
    }
    private void OnCollisionEnter2D()
    {
       Instantiate(explosion, transform.position, Quaternion.identity);
       Instantiate(soundObj, transform.position, Quaternion.identity).GetComponent<SelfDestroySound>().SetUpSound(sound);
       Destroy(gameObject);  
    }

}
