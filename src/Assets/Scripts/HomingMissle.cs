/*
 * Steers a physics missile in two stages: first toward the player's x at height maxHeight, then
 * straight at the player once within 1 unit horizontally of that point. Touching the Player deals
 * 1000 damage and destroys the missile, whose OnDestroy stops the particle system and removes it
 * later.
 */
using UnityEngine;

public class HomingMissle : MonoBehaviour
{
    public float speed = 5f;
    public float rotateSpeed = 200f;
    public GameObject bullet;
    private Transform target;
    public Transform partSystem;
    public float maxHeight;
    private bool firstStage;

    private Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Break();
        Debug.Log("НАДО ЗАМЕНИТЬ ONDESTROY() НА ЧТО ТО ХОРОШЕЕ");
        firstStage = true;
        target = Manager.player.transform;
        rb = GetComponent<Rigidbody2D>();
    }

    private void OnDestroy()
    {
        partSystem.GetComponent<ParticleSystem>().Stop();
        // The 5 second delay lets particles already emitted finish before the object is removed.
        Destroy(partSystem.gameObject, 5f);
    }

    private void FixedUpdate()
    {
        if(firstStage)
        {
            Vector2 firstStageTarget = target.position;
            firstStageTarget.y = maxHeight;
            Vector2 dorection = firstStageTarget - rb.position;
            dorection.Normalize();
            // The z of the cross product is the sine of the angle between heading and target with
            // its turn sign, e.g. a target 90 degrees to the left turns at the full rotateSpeed.
            float rotateAmount = Vector3.Cross(dorection, transform.up).z;
            rb.angularVelocity = -rotateAmount * rotateSpeed;
            rb.velocity = transform.up * speed;

            // The switch is one-way; no code sets firstStage back to true.
            if(Mathf.Abs(firstStageTarget.x - rb.position.x) <= 1)
            {
                firstStage = false;
            }
        }
        else
        {
            Vector2 direction = (Vector2)target.position - rb.position;
            direction.Normalize();
            float rotateAmount = Vector3.Cross(direction, transform.up).z;
            rb.angularVelocity = -rotateAmount * rotateSpeed;

            rb.velocity = transform.up * speed;
        }
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player")) 
        {
            other.GetComponent<HealthChild>().Damage(1000, transform.position);

            Destroy(gameObject, 0.01f);
        }
        
    }


}
