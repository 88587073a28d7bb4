/*
 * Moves a group of bullets: it first rises startY units to exitPos at startSpeed. It then tells
 * each ShaftBossBulletRotChild below it to start and falls at ySpeed. At yDestroyPos or zero
 * health, it spawns go at every descendant and at itself, then destroys itself.
 */
using UnityEngine;

public class BossShaftBulletRotRoof : MonoBehaviour
{
    public Health health;
    public float ySpeed;
    public float minDeltaToStart;
    public float yDestroyPos;
    public float startSpeed;
    public float startY;
    Vector2 pos;
    public GameObject go;

    public bool starting;
    public Vector2 exitPos;

    void Start()
    {
        exitPos = new Vector2(transform.position.x, transform.position.y + startY);
    }

    public void DestroyAll()
    {
        // GetComponentsInChildren includes this object's own Transform, so it is skipped here and
        // given its own spawn after.
        foreach (Transform child in GetComponentsInChildren<Transform>())
        {
            if (child != transform)
                Instantiate(go, child.position, Quaternion.identity);
        }
        // Destroy takes effect at the end of the frame, so transform.position is still readable
        // for the spawn below.
        Destroy(gameObject);
        Instantiate(go, transform.position, Quaternion.identity);
    }

    public void StartAll()
    {
        foreach (ShaftBossBulletRotChild child in GetComponentsInChildren<ShaftBossBulletRotChild>())
        {
            child.Starting();
        }
    }

    void MoveToStartingPos()
    {
        transform.position = Vector2.MoveTowards(transform.position, exitPos, startSpeed * Time.deltaTime);
        // The tolerance avoids needing exact arrival; clearing starting makes this hand-off to the
        // children happen once.
        if (Mathf.Abs(Vector2.Distance(transform.position, exitPos)) < minDeltaToStart)
        {
            starting = false;
            StartAll();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (health.health <= 0)
        {
            DestroyAll();
            return;
        }

        if (starting)
        {
            MoveToStartingPos();
            return;
        }

        if (transform.position.y <= yDestroyPos)
        {
            DestroyAll();
        }

        pos = transform.position;
        pos.y -= ySpeed * Time.deltaTime;
        transform.position = pos;
    }
}
