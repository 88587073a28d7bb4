/*
 * Moves an enemy sideways each physics step until it reaches a stop x-coordinate, then swaps it
 * for a new enemy instance at the same spot. A caller first sets the direction and stop point
 * through SetMeUp. One overload also passes a spawner, which is then given the replacement as its
 * spawnedChild. The runner's current health is copied onto the replacement before the runner
 * destroys itself.
 */
using UnityEngine;

public class AI_RunnerToSniper : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    public int damage;
    public AI_basic aiBasic;
    public Vector2 velocity;
    public Rigidbody2D rigidBody2D;
    public float dirX, speed;
    public float localScaleModX;
    public float xPosToStop;
    public Animator anim;
    public GameObject newEnemy;
    SpawnerShaft spawner;
    // Start is called before the first frame update
    void Start()
    {
        rigidBody2D = GetComponent<Rigidbody2D>();
        anim = transform.GetComponent<Animator>();
    }

    public void SetMeUp(float _dirX, float _xPosToStop, SpawnerShaft _spawnerShaft)
    {

        dirX = _dirX;
        xPosToStop = _xPosToStop;
        spawner = _spawnerShaft;
    }
    
    public void SetMeUp(float _dirX, float _xPosToStop)
    {

        dirX = _dirX;
        xPosToStop = _xPosToStop;    
    }

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
    void Move()
    {
        // The sign of dirX mirrors the sprite, and localScaleModX sets the size of the x scale.
        transform.localScale = new Vector3(dirX * localScaleModX, 1, 1);
        rigidBody2D.AddForce(new Vector2(dirX * speed, 0));
    }
    // Update is called once per frame
    private void Update()
    {
        // A positive dirX means moving right, so the swap happens once x reaches or passes
        // xPosToStop. Any other dirX, including zero, uses the leftward test. For example, dirX =
        // -1 with xPosToStop = 3 swaps at x = 2.9.
        if (dirX > 0)
        {
            if (transform.position.x >= xPosToStop)
            {
                GameObject newSniper = Instantiate(newEnemy, transform.position, Quaternion.identity);
                if(spawner != null)
                {
                    spawner.spawnedChild = newSniper;
                }
                // Damage taken during the run carries over, because the new enemy starts with the
                // runner's remaining health rather than its prefab value.
                newSniper.GetComponent<Health>().health = GetComponent<Health>().health;
                Destroy(gameObject);
            }

        }
        else
        {
            if (transform.position.x <= xPosToStop)
            {
                GameObject newSniper = Instantiate(newEnemy, transform.position, Quaternion.identity);
                if (spawner != null)
                {
                    spawner.spawnedChild = newSniper;
                }
                newSniper.GetComponent<Health>().health = GetComponent<Health>().health;
                Destroy(gameObject);
            }

        }
    }
    void FixedUpdate()
    {
        Move();
        // Zeroing x velocity after AddForce keeps horizontal speed from building up across steps,
        // since each step starts from rest on x. Vertical velocity, including gravity, is left
        // untouched.
        rigidBody2D.velocity = new Vector2(0, rigidBody2D.velocity.y);
    }
}
