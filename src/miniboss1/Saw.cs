/*
 * A saw that first moves to startPos, then falls straight down at the same speed. It damages the
 * player on contact and destroys itself once it is yDistanceToDestroy below the main camera.
 */
using UnityEngine;

public class Saw : MonoBehaviour
{
    public Vector3 startPos;
    public float speed;
    public float yDistanceToDestroy;
    public int damage;
    bool started;
    Vector2 pos;

    void CheckVisibility()
    {
        if (Camera.main.transform.position.y - transform.position.y >= yDistanceToDestroy)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Damage is dealt once per contact that begins, not while the saw stays touching.
            other.GetComponent<HealthChild>().Damage(damage, transform.position);
        }
    }

    void Update()
    {
        if (!started)
        {
            transform.position = Vector2.MoveTowards(transform.position, startPos, speed * Time.deltaTime);
            // An exact zero works because MoveTowards lands exactly on the target once it is
            // within one step.
            if (Vector2.Distance(transform.position, startPos) <= 0f)
                started = true;
            return;
        }
        pos = transform.position;
        pos.y -= speed * Time.deltaTime;
        transform.position = pos;
        CheckVisibility();
    }
}
