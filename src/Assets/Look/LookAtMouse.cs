/*
 * Each unpaused frame, turns the object toward the mouse cursor in 45-degree steps, using the
 * camera to turn the cursor into a world point. ProperScale mirrors the object when the given
 * angle is 90 degrees or more either way, and sets the body animator's Backward flag from xSpeed
 * and the body's facing.
 */
using UnityEngine;

public class LookAtMouse : MonoBehaviour
{
    public Camera cam;
    public PlayerController body;
    public float AngleDeg;
    private float AngleRad;
    private float camDis;
    private Vector3 mousePos;
    public Animator bodyAnimator;
    public LayerMask layerMaskSpace;
    public float xSpeed;

    //Trick formoveting in fuggered space
    private Ray ray;
    private RaycastHit hit;
    private int castInt;

    // Use this for initialization
    private void Start()
    {
    }

    private void ProperScale(float _AngelDeg)
    {
        if (Mathf.Abs(_AngelDeg) >= 90)
        {
            transform.localScale = new Vector3(-1f * body.transform.localScale.x, 1, 1);
            transform.rotation = Quaternion.Euler(0f, 0f, AngleDeg + 180);

            // When pointing behind, Backward is set when moving right, or when standing still with
            // the body facing right; the other branch mirrors this.
            if (xSpeed > 0)
            {
                bodyAnimator.SetBool("Backward", true);
            }
            else if (xSpeed == 0)
            {
                if (body.transform.localScale.x > 0)
                {
                    bodyAnimator.SetBool("Backward", true);
                }
                else
                {
                    bodyAnimator.SetBool("Backward", false);
                }
            }
            else
            {
                bodyAnimator.SetBool("Backward", false);
            }
        }
        else
        {
            transform.localScale = new Vector3(1f * body.transform.localScale.x, 1, 1);

            if (xSpeed < 0)
            {
                bodyAnimator.SetBool("Backward", true);
            }
            else if (xSpeed == 0)
            {
                if (body.transform.localScale.x < 0)
                {
                    bodyAnimator.SetBool("Backward", true);
                }
                else
                {
                    bodyAnimator.SetBool("Backward", false);
                }
            }
            else
            {
                bodyAnimator.SetBool("Backward", false);
            }
        }
    }

    private void Update()
    {
        if (Manager.GetPauseState())
        {
            return;
        }

        // The vertical distance from camera to object is used as the depth for ScreenToWorldPoint.
        camDis = cam.transform.position.y - transform.position.y;
        mousePos = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, camDis));
        AngleRad = Mathf.Atan2(mousePos.y - transform.position.y, mousePos.x - transform.position.x);
        AngleDeg = (180 / Mathf.PI) * AngleRad;

        // Beyond 157.5 degrees either way the angle snaps to 180. Otherwise integer division
        // truncates toward zero in 45-degree steps: 100 gives 90, -100 gives -90, and 89 gives 45.
        if (Mathf.Abs(AngleDeg) > 157.5)
        {
            AngleDeg = 180;
        }
        else
        {
            castInt = (int)AngleDeg / 45;
            AngleDeg = castInt * 45;
        }

        transform.rotation = Quaternion.Euler(0f, 0f, AngleDeg);
    }
}
