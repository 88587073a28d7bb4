/*
 * A piece of a plasma ball. Once started, it slides vertically from its spawn height out to an
 * offset extent and then holds, tracking its parent's x. When told to finish, it slides back to
 * the spawn height at four times the outward speed and stops for good. The parent sets isStarted
 * and finishing, and fullStop ends all updates.
 */
using UnityEngine;

public class ShaftMinibossPlasmaBallChild : MonoBehaviour
{
    private float startYPos;
    private Vector2 pos;
    private bool pause;

    private Transform parentTrans;

    public bool isStarted;
    public bool up;
    public bool outside;
    public bool finishing;
    public bool fullStop;
    public float yPos;
    public float time;
    public float backSpeed;
    private float speed;

    // Start is called before the first frame update
    void Start()
    {
        startYPos = transform.position.y;
        // yPos arrives as an offset and is turned into an absolute world target here: above the
        // start if up, otherwise below.
        if (up)
            yPos = transform.position.y + yPos;
        else
            yPos = transform.position.y - yPos;
        outside = true;

        // speed makes the outward trip last time seconds: an offset of 2 and time 0.5 give speed 4
        // and backSpeed 16.
        speed = Mathf.Abs((transform.position.y - yPos) / time);
        parentTrans = transform.parent;
        backSpeed = speed * 4;
    }

    // Update is called once per frame
    void Update()
    {
        if (fullStop)
            return;
        if (finishing)
        {
            // Retraction starts from the y last written into pos, and finishing is checked before
            // pause, so a paused child still retracts.
            pos.x = parentTrans.position.x;
            
            if (up)
            {
                pos.y -= backSpeed * Time.deltaTime;
                if(pos.y <= startYPos)
                {
                    pos.y = startYPos;
                    fullStop = true;
                }
            }
            else
            {
                pos.y += backSpeed * Time.deltaTime;
                if (pos.y >= startYPos)
                {
                    pos.y = startYPos;
                    fullStop = true;
                }
            }
            transform.position = pos;
            return;
        }
        if(pause)
        {
            return;
        }
        if (isStarted)
        {
            pos.x = parentTrans.position.x;
            pos.y = transform.position.y;

            if (up)
            {
                if (outside)
                {
                    pos.y += speed * Time.deltaTime;
                    if (pos.y >= yPos)
                    {
                        pos.y = yPos;
                        outside = false;
                        // Nothing in this class clears pause, so after this the child holds at
                        // yPos until finishing is set.
                        pause = true;
                    }
                }
                else
                {
                    pos.y -= speed * Time.deltaTime;
                    if (pos.y <= startYPos)
                    {
                        pos.y = startYPos;
                        outside = true;
                    }
                }
            }
            else
            {
                if (outside)
                {
                    pos.y -= speed * Time.deltaTime;
                    if (pos.y <= yPos)
                    {
                        pos.y = yPos;
                        outside = false;
                        pause = true;
                    }
                }
                else
                {
                    pos.y += speed * Time.deltaTime;
                    if (pos.y >= startYPos)
                    {
                        pos.y = startYPos;
                        outside = true;
                    }

                }
            }
            transform.position = pos;
        }
    }
}
