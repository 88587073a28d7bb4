/*
 * A rolling hazard pushed horizontally in xDir each physics step, and destroyed once it passes
 * xPosDestroy in that direction or leaves the screen. SetUpFlyer supplies both values, and a
 * Health at zero or below freezes it in place.
 */
using UnityEngine;

public class ShaftMinibossBall : MonoBehaviour
{
    private Health health;
    private Rigidbody2D rgBody2D;

    public Vector2 velocity;
    public int damage;
    public int xDir;
    public float speed;
    private float xPosDestroy;

    // Start is called before the first frame update
    void Start()
    {
        health = GetComponent<Health>();
        rgBody2D = GetComponent<Rigidbody2D>();
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    public void SetUpFlyer(int _xDir, float _xPosDestroy)
    {
        xDir = _xDir;
        xPosDestroy = _xPosDestroy;
    }
    private void FixedUpdate()
    {
        if(health.health <= 0)
        {
            rgBody2D.velocity = Vector2.zero;
            return;
        }
        rgBody2D.AddForce(new Vector2(xDir * speed, 0), ForceMode2D.Force);
        // The velocity read back is zeroed on both axes and written again, so speed carried over
        // from earlier steps is discarded each FixedUpdate.
        velocity = rgBody2D.velocity;
        velocity.x = 0;
        velocity.y = 0;
        rgBody2D.velocity = velocity;
        if(xDir > 0)
        {
            if (transform.position.x >= xPosDestroy)
                Destroy(gameObject);
        }
        else
        {
            if (transform.position.x <= xPosDestroy)
                Destroy(gameObject);
        }
    }
}
