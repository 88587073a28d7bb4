/*
 * On each unpaused frame, sets isGrounded if the box collider's area overlaps any layer in
 * groundLayerAll. CheckJumpableAreaBelow runs the same box test against jumpableLayer on demand.
 * lastGroundState is not written here.
 */
using UnityEngine;

public class GroundDetector : MonoBehaviour
{
    public bool isGrounded;
    public bool lastGroundState;
    public LayerMask groundLayerAll;
    public LayerMask nonJumpableLayer;
    public LayerMask jumpableLayer;
    private BoxCollider2D boxCollider2D;
    private void Start()
    {
        boxCollider2D = GetComponent<BoxCollider2D>();
    }

    public bool CheckJumpableAreaBelow()
    {
        // The box uses the collider's offset and size unscaled, at angle 0. Start must have cached
        // boxCollider2D before this is called.
        if (Physics2D.OverlapBox((Vector2)transform.position + boxCollider2D.offset, boxCollider2D.size,
           0f, jumpableLayer))
        {

            return true;
        }

        return false;
    }
    
    private void Update()
    {
        if (Manager.GetPauseState()) { return; }

        isGrounded = Physics2D.OverlapBox((Vector2)transform.position + boxCollider2D.offset, boxCollider2D.size,
          0f, groundLayerAll);
    }

}
