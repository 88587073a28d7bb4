/*
 * Moves its object back and forth along x between minXpos and maxXpos at speed per second,
 * starting leftward.
 */
using UnityEngine;

public class Spine : MonoBehaviour
{
    public float minXpos;
    public float maxXpos;
    public float speed;
    private bool movingRight;

    void Update()
    {
        Vector3 pos = transform.position;
        if (movingRight)
        {
            pos.x += speed * Time.deltaTime;
            // Clamps to the bound before turning: x 4.9 with a step of 0.3 and maxXpos 5 becomes
            // 5, then the object moves left.
            if (pos.x >= maxXpos)
            {
                pos.x = maxXpos;
                movingRight = false;
            }
        }
        else
        {
            pos.x -= speed * Time.deltaTime;
            if (pos.x <= minXpos)
            {
                pos.x = minXpos;
                movingRight = true;
            }
        }
        transform.position = pos;
    }
}
