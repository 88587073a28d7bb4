/*
 * Slides the boss sideways to the dock x while autoDocking is set. On request it spawns two
 * vertical columns of smoke objects, one under the light fire point and one under the dark one.
 */
using UnityEngine;

public class ShaftBossAutodocker : MonoBehaviour
{
    public Transform dockPosRight;
    public Transform firePosLight;
    public Transform firePosDark;
    public Transform floorLight;
    public Transform floorDark;
    public bool autoDocking;
    public float speed;
    public float minXDelta;
    public GameObject smoke;
    public int numberOfSmokes;

    void Update()
    {
        if (autoDocking)
        {
            // Only x moves and y is kept; the flag clears once within minXDelta, which ends the
            // move.
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(dockPosRight.position.x, transform.position.y), speed * Time.deltaTime);
            if (Mathf.Abs(dockPosRight.position.x - transform.position.x) <= minXDelta)
            {
                autoDocking = false;
            }
        }
    }

    public void SpawnSmoke()
    {
        Vector2 pos = firePosLight.position;
        // The spacing splits the fire-to-floor height evenly: fire y 5, floor y 1 and 4 smokes
        // give steps of 1, with smokes at y 4, 3, 2 and 1.
        float deltaPos = Mathf.Abs(firePosLight.position.y - floorLight.position.y)/numberOfSmokes;

        for (int i = 0; i < numberOfSmokes; i++)
        {
            pos.y -= deltaPos;
            GameObject go = Instantiate(smoke, pos, transform.rotation);
            // Smokes are parented to the boss so they follow it.
            go.transform.parent = transform;
        }

        pos = firePosDark.position;
        deltaPos = Mathf.Abs(firePosDark.position.y - floorDark.position.y) / numberOfSmokes;

        for (int i = 0; i < numberOfSmokes; i++)
        {
            pos.y -= deltaPos;
            GameObject go = Instantiate(smoke, pos, transform.rotation);
            go.transform.parent = transform;
        }

    }
}
