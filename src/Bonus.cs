/*
 * A Bonus object that sits on a child of its parent. Each frame it either rests on a floor found
 * by a downward raycast or falls under gravity, moving the parent. After warningTimeMax seconds it
 * blinks its own sprite and the sprite of the parent's first child between transparent and opaque.
 * The parent is destroyed 10 seconds after Start.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{
    public int bonusNumber;

    public float gravity;
    public float startYVelocity;
    public float floorDetectionHeight;

    public float spriteBlinkSpeed;
    public float warningTimeMax;

    float currentVelocityY;

    float yPos;
    float warningTimeCurrent;

    public LayerMask layerFloor;
    public bool alreadyEaten;

    bool colorUp;

    Color colorOfSprite;
    SpriteRenderer spRenderer;
    SpriteRenderer spRendererLetter;
    void Start ()
    {
        colorOfSprite = new Color (1, 1, 1, 1);
        currentVelocityY = startYVelocity;

        spRenderer = this.transform.GetChild (0).GetComponent<SpriteRenderer> ();
        spRendererLetter = this.transform.parent.GetChild (0).GetComponent<SpriteRenderer> ();

        Destroy (transform.parent.gameObject, 10);
    }

    bool DetectFloor ()
    {
        // The ray starts at the parent and is floorDetectionHeight long. A hit snaps the parent to
        // exactly that height above the hit point and zeroes the fall speed.
        RaycastHit2D rc = Physics2D.Raycast (transform.parent.position, new Vector2 (0, -1), floorDetectionHeight, layerFloor);

        if (rc.collider != null)
        {
            currentVelocityY = 0;
            transform.parent.position = new Vector2 (transform.position.x, rc.point.y + floorDetectionHeight);
            return true;
        }

        return false;
    }

    void Move ()
    {
        currentVelocityY -= gravity * Time.deltaTime;
        // The velocity is added without Time.deltaTime, so it acts as units per frame, while
        // gravity builds it per second.
        yPos = transform.position.y + currentVelocityY;
        transform.parent.position = new Vector2 (transform.position.x, yPos);
    }

    void Update ()
    {
        if (!DetectFloor ())
        {
            Move ();
        }

        warningTimeCurrent += Time.deltaTime;
        if (warningTimeCurrent >= warningTimeMax)
        {
            // Alpha starts at 1 with colorUp false, so blinking begins by fading out; a
            // spriteBlinkSpeed of 4 gives a quarter second each way.
            if (colorUp)
            {
                colorOfSprite.a += spriteBlinkSpeed * Time.deltaTime;
                if (colorOfSprite.a >= 1)
                {
                    colorUp = false;
                    colorOfSprite.a = 1;
                }
                spRenderer.color = colorOfSprite;
                spRendererLetter.color = colorOfSprite;
            }
            else
            {
                colorOfSprite.a -= spriteBlinkSpeed * Time.deltaTime;
                if (colorOfSprite.a <= 0)
                {
                    colorUp = true;
                    colorOfSprite.a = 0;
                }
                spRenderer.color = colorOfSprite;
                spRendererLetter.color = colorOfSprite;
            }
        }
    }
}
