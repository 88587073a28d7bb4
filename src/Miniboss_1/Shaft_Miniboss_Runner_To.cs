/*
 * Runs an enemy sideways in direction dirX until it crosses xPosToStop. It then swaps itself for
 * the newEnemy prefab at the same place and passes on its health and parent. SetMeUp gives the
 * direction and stop point, and the three-argument form also stores the new enemy in a
 * SpawnerShaft's spawnedChild. The runner is destroyed if it leaves view.
 */
using UnityEngine;

public class Shaft_Miniboss_Runner_To : MonoBehaviour
{
    SpriteRenderer spriteRenderer;
    public int damage;
    public AI_basic aiBasic;
    public Vector2 velocity;
    public Rigidbody2D rigidBody2D;
    public float dirX;
    public float speed;
    public float localScaleModX;
    public float xPosToStop;
    public Animator anim;
    public GameObject newEnemy;
    SpawnerShaft spawner;
    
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
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
    void Move()
    {
        // Scale x flips the sprite to face dirX.
        transform.localScale = new Vector3(dirX * localScaleModX, 1, 1);
        rigidBody2D.AddForce(new Vector2(dirX * speed, 0));
    }

    void Update()
    {
        // A positive dirX stops on reaching xPosToStop from the left; a zero or negative dirX
        // stops on reaching it from the right.
        if (dirX > 0)
        {
            if (transform.position.x >= xPosToStop)
            {
                GameObject go = Instantiate(newEnemy, transform.position, Quaternion.identity);
                // With the two-argument SetMeUp, spawner stays null and nothing is reported.
                if(spawner != null)
                {
                    spawner.spawnedChild = go;
                }
                go.GetComponent<Health>().health = GetComponent<Health>().health;
                go.transform.parent = transform.parent;
                Destroy(gameObject);
            }
        }
        else
        {
            if (transform.position.x <= xPosToStop)
            {
                GameObject go = Instantiate(newEnemy, transform.position, Quaternion.identity);
                if (spawner != null)
                {
                    spawner.spawnedChild = go;
                }
                go.GetComponent<Health>().health = GetComponent<Health>().health;
                go.transform.parent = transform.parent;
                Destroy(gameObject);
            }
        }
    }
    private void FixedUpdate()
    {
        Move();
        // The x velocity is cleared every physics step, so the sideways speed comes from one
        // step's force and does not build up.
        rigidBody2D.velocity = new Vector2(0, rigidBody2D.velocity.y);
    }
}
