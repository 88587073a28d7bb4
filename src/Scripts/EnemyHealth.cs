/*
 * Watches a Health component each frame and runs the enemy's death the first time its value drops
 * to zero or below. The death detaches objects that must outlive the enemy, spawns a corpse prefab
 * and hands it the dying object, and retags the listed transforms. It then destroys the Health's
 * object unless saveGameObject is set. The isDead flag latches, so the death sequence runs only
 * once.
 */
using System.Collections.Generic;
using UnityEngine;


public class EnemyHealth : MonoBehaviour
{
    public GameObject corpses;
    public GameObject[] notDestroyingObject;
    public Health health;
    public Transform corpsesPos;
    [HideInInspector]public bool isDead;
    public bool saveGameObject;
    public List<Transform> listOfTagsToChangeAfterDeath;
    public string newTagName;
    // Start is called before the first frame update

    void Start()
    {
        // Falls back to a Health on this same object when none was assigned; the health.health
        // reads in Update need one to be found.
        if(health == null)
        {
            health = transform.GetComponent<Health>();
        }
    }

    void ChangeTag()
    {
        foreach(Transform pos in listOfTagsToChangeAfterDeath)
        {
            pos.gameObject.tag = newTagName;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(isDead)
        {
            return;
        }

        //update so that the enemy dies when it's out of health
        if(health.health <= 0)
        {
            // Unparenting these before the Destroy below keeps them in the scene as free objects
            // instead of being destroyed with the enemy.
            foreach (GameObject go in notDestroyingObject)
            {
                if(go != null)
                {
                    go.transform.parent = null;//we remove the gun of the enemy
                }
            }

            if (corpses != null)
            {
                //deal with corpses instances
                if (corpsesPos != null)
                {
                    GameObject goDying = Instantiate(corpses, corpsesPos.position, transform.rotation);//we spawn corpses
                    IDeathExplosion cc = goDying.GetComponent<IDeathExplosion>();
                    // The corpse scale is the enemy scale times the marker scale on each axis,
                    // e.g. enemy (-1, 1, 1) and marker (2, 2, 1) give (-2, 2, 1), so a flipped
                    // enemy yields a flipped corpse.
                    goDying.transform.localScale = new Vector3(transform.localScale.x * corpsesPos.localScale.x, transform.localScale.y * corpsesPos.localScale.y, transform.localScale.z * corpsesPos.localScale.z);
                    if (cc != null)
                    {
                        cc.SetUpExplosion(gameObject);
                    }
                    // The prefab is what gets checked for SpecialDeath, but the spawned copy is
                    // the one initialized; the copy carries the same components.
                    if(corpses.GetComponent<SpecialDeath>() != null)
                    {
                        goDying.GetComponent<SpecialDeath>().Initialize(gameObject);
                    }
                }
                else
                {
                    GameObject goDying = Instantiate(corpses, transform.position, transform.rotation);
                    goDying.transform.localScale = transform.localScale;
                    IDeathExplosion cc = goDying.GetComponent<IDeathExplosion>();
                    if (cc != null)
                    {
                        cc.SetUpExplosion(gameObject);
                    }
                    if (corpses.GetComponent<SpecialDeath>() != null)
                    {
                        goDying.GetComponent<SpecialDeath>().Initialize(gameObject);
                    }
                }
            }
            // Set before the Destroy so later frames return at the top, even when saveGameObject
            // keeps the object alive.
            isDead = true;
            ChangeTag();
            if (!saveGameObject)
            {
                Destroy(health.gameObject);
            }
            
        }
    }
}
