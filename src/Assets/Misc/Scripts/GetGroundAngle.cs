/*
 * While grounded and unpaused, casts two rays 1 unit downward from the right and left edges of the
 * box collider's centre. isOnSlope becomes true when either hit's normal is not straight up. A
 * side keeps its previous flag when its ray hits nothing, and no flag changes while airborne.
 */
using UnityEngine;

public class GetGroundAngle : MonoBehaviour
{
    public GroundDetector groundDetector;
    public BoxCollider2D boxCollider;
    public LayerMask layerMask;
    Vector2 whatIsFlat = new Vector2(0f, 1f);
    public bool isOnSlope = false;
    bool isOnSlopeLeft;
    bool isOnSlopeRight;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Manager.GetPauseState()) { return; }

        if (groundDetector.isGrounded)
        {
            // The start point is position plus collider offset, with size taken unscaled. Shifting
            // it right by half the width and then left by the full width reaches both edges. For
            // example, centre x 3 and width 1 give rays at x 3.5 and then 2.5.
            Vector2 detector = (Vector2)transform.position + boxCollider.offset;
            detector.x += boxCollider.size.x / 2f;
            RaycastHit2D hit = Physics2D.Raycast(detector, Vector2.down, 1f, layerMask);
            

            if (hit.collider != null)
            {
                // Unity's Vector2 inequality allows only a tiny tolerance, so even a slightly
                // tilted normal counts as a slope.
                if (hit.normal != whatIsFlat)
                {
                    isOnSlopeRight = true;
                }
                else
                {
                    isOnSlopeRight = false;
                }
            }

            detector.x -= boxCollider.size.x;
           
            hit = Physics2D.Raycast(detector, Vector2.down, 1f, layerMask);
            if (hit.collider != null)
            {
                if (hit.normal != whatIsFlat)
                {
                    isOnSlopeLeft = true;
                }
                else
                {
                    isOnSlopeLeft = false;
                }
            }

            if(isOnSlopeRight || isOnSlopeLeft)
            {
                isOnSlope = true;
            }
            else
            {
                isOnSlope = false;
            }

           
        }
    }
}
