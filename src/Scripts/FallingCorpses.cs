using UnityEngine;

public class FallingCorpses : MonoBehaviour
{
    bool moving;
    Vector2 pos;
    Vector2 desiredPos;
    public float height;
    public float fallingSpeed;
    // Start is called before the first frame update
    void Start()
    {
        // The object starts height units above where it was placed and falls back onto that spot.
        moving = true;
        desiredPos = transform.position;
        pos = transform.position;
        pos.y += height;
        transform.position = pos;
    }

    // Update is called once per frame
    void Update()
    {
        if (moving)
        {
            pos.y -= fallingSpeed * Time.deltaTime;
            // Snapping exactly onto desiredPos keeps a large frame step from leaving it below its
            // resting point.
            if (pos.y < desiredPos.y)//bottom reached
            {
                moving = false;
                transform.position = desiredPos;
                return;
            }
            transform.position = pos;
        }
    }
}
