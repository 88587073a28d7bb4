/*
 * Steers a physics missile first toward firstPos, set by SetMeUp, then toward the player once
 * within 0.1 units horizontally of it. Touching the Player deals 1000 damage and destroys it, as
 * does leaving every camera's view.
 */
using UnityEngine;

public class HomingMissleSimple : MonoBehaviour
{
    public float speed = 5f;
    public float rotateSpeed = 200f;
    
    private Transform target;
    public Vector2 firstPos;
    private bool firstStage;

    private Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        firstStage = true;
        target = Manager.player.transform;
        rb = GetComponent<Rigidbody2D>();
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    public void SetMeUp(Vector2 _firstPos, int _scale)
    {
        firstPos = _firstPos;
        if(_scale == -1)
        {
            // At 90 degrees transform.up points along negative x, so a scale of -1 launches
            // leftward; 270 degrees launches rightward.
            transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0f, 0f, 270f);
        }
        
    }

    private void FixedUpdate()
    {
        if (firstStage)
        {
            Vector2 direction = firstPos - rb.position;
            direction.Normalize();
            // The cross product's z sets turn direction and rate: full rotateSpeed at 90 degrees
            // off target, none when aimed straight at it.
            float rotateAmount = Vector3.Cross(direction, transform.up).z;
            rb.angularVelocity = -rotateAmount * rotateSpeed;
            rb.velocity = transform.up * speed;

            if (Mathf.Abs(firstPos.x - rb.position.x) <= 0.1)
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
