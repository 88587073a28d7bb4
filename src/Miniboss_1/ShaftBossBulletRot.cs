/*
 * Moves a rotating cluster of bullets. It first glides to exitPos, then tells every
 * ShaftBossBulletRotChild under it to start. After that it falls at ySpeed while drifting toward
 * the player's x. When its Health drops to 0 or it reaches yDestroyPos, it spawns the go prefab at
 * every transform in its hierarchy.
 */
using UnityEngine;

public class ShaftBossBulletRot : MonoBehaviour
{
    public float ySpeed;
    public float xSpeed;
    public float minXDelta;
    public float yDestroyPos;
    public float startSpeed;
    Vector2 pos;
    public Health health;
    public GameObject go;
    public bool starting;
    public Transform exitPos;

    public void DestroyAll()
    {
        // GetComponentsInChildren includes this object's own transform, so one go also appears at
        // the centre.
        foreach (Transform child in GetComponentsInChildren<Transform>())
        {
            Instantiate(go, child.position, Quaternion.identity);
        }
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
        transform.position = Vector2.MoveTowards(transform.position, exitPos.position, startSpeed * Time.deltaTime);
        if (Mathf.Abs(Vector2.Distance(transform.position,exitPos.position)) < minXDelta)
        {
            starting = false;
            StartAll();
        }
    }

    void Update()
    {
        if (starting)
        {
            MoveToStartingPos();
        }
        else
        {
            if (health.health <= 0)
            {
                DestroyAll();
                Destroy(gameObject);
            }
            if (transform.position.y <= yDestroyPos)
            {
                DestroyAll();
                // Zeroing health lets the health check on a later frame destroy the object.
                health.health = 0;
            }
            pos = transform.position;
            pos.y -= ySpeed * Time.deltaTime;
            // Within minXDelta of the player's x there is no sideways step; otherwise it moves
            // xSpeed per second toward the player's side.
            if (Mathf.Abs(Manager.player.transform.position.x - transform.position.x) <= minXDelta)
            {

            }
            else
            {
                pos.x += xSpeed * Mathf.Sign(Manager.player.transform.position.x - transform.position.x) * Time.deltaTime;
            }
            transform.position = pos;
        }    
    }

}
