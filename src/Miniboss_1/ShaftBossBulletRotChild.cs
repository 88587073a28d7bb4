/*
 * One bullet of the rotating cluster. After Starting, it flies out from the parent along its right
 * or up axis until it is lenght away, then orbits the parent at speed degrees per second.
 */
using UnityEngine;

public class ShaftBossBulletRotChild : MonoBehaviour
{

    public GameObject parentGO;
    public float speed;
    public float lenght;
    public float startTime;
    Vector3 rot;
    public bool horizontal;

    bool starting;
    float startSpeed;
    public EnemyHealth enemyHealth;
    public int layerAfterStart;
    SpriteRenderer spRenderer;

    void Start()
    {
        spRenderer = GetComponentInChildren<SpriteRenderer>();
        rot = new Vector3(0, 0, 1);
        // The outward speed covers lenght in startTime: lenght 2 and startTime 0.5 give 4 units
        // per second.
        startSpeed = lenght / startTime;
        // isDead stays set until Starting is called.
        enemyHealth.isDead = true;
    }

    public void Starting()
    {
        starting = true;
        enemyHealth.isDead = false;
    }

    void Update()
    {
        
        if (starting)
        {
            // lenght times its own sign is its absolute value, so a negative lenght still works as
            // a distance while the flight goes the opposite way.
            if (Mathf.Abs(Vector2.Distance(transform.position, parentGO.transform.position)) >= lenght* Mathf.Sign(lenght))
            {
                // The sorting order changes once the bullet reaches its orbit.
                spRenderer.sortingOrder = layerAfterStart;
                starting = false;
            }
            else
            {
                Vector2 pos = transform.position;
                if (horizontal)
                {
                    pos += (Vector2)transform.right * Time.deltaTime * startSpeed;
                }
                else
                {
                    pos += (Vector2)transform.up * Time.deltaTime * startSpeed;
                }
                transform.position = pos;
            }
        }
        else
        {
            transform.RotateAround(parentGO.transform.position, rot, speed * Time.deltaTime);
        }
    }
}
