/*
 * Aims the player's weapon from keyboard directions. Each unpaused frame it picks a Degrees value
 * for the armed-body animator, copies a preset transform onto the pointer, and shows or hides the
 * armed body through its sprite alpha. Crouching has its own early branch. Otherwise the checks
 * run in sequence, so a later match overrides an earlier one, and the airborne jump pose is
 * applied last. Recoil, sized by SetRecoilTimes and started by SetRecoilOn, sets the animator's
 * Recoil bool for a timed span.
 */
using UnityEngine;

public class LookAtArrows : MonoBehaviour
{
    public GroundDetector groundDetectorScript;
    public Animator animArmedBody;
    public SpriteRenderer spRenderer;

    //Positions
    public Transform pointer;
    public Transform pointer0;

    //Right Side Targeting
    public Transform pointer45;
    public Transform pointer90;

    //Left Side Targeting
    public Transform pointerMinus45;
    public Transform pointerMinus90;

    //Sitting Position
    public Transform pointerSit;

    //Jumping Position
    public Transform pointerJump;

    /// <summary>
    /// True while the armed body is hidden at zero alpha; it lets the show and hide helpers write
    /// color only when the state changes.
    /// </summary>
    bool isInvisible;

    //Recoil
    private bool isRecoilActive;
    private float recoilMax;
    private float recoilCurrent;

    public PlayerController playerController;

    // Use this for initialization
    private void Start()
    {
    }

    /// <summary>
    /// Sets the recoil length in seconds and restarts the timer; this does not start recoil by
    /// itself.
    /// </summary>
    public void SetRecoilTimes(float _max)
    {
        recoilCurrent = 0;
        recoilMax = _max;
    }

    public void SetRecoilOn()
    {
        isRecoilActive = true;
        animArmedBody.SetBool("Recoil", true);
        recoilCurrent = 0;
    }

    /// <summary>
    /// Clears recoil after recoilMax seconds; for example, 0.2 s at 60 fps is about 12 frames, and
    /// an unset recoilMax of 0 ends recoil at the next check.
    /// </summary>
    private void CheckRecoil()
    {
        if (isRecoilActive)
        {
            recoilCurrent += Time.deltaTime;
            if (recoilCurrent >= recoilMax)
            {
                isRecoilActive = false;
                recoilCurrent = 0;
                animArmedBody.SetBool("Recoil", false);
            }
        }
    }

    private void CheckVisibility()
    {
        if (isInvisible)
        {
            isInvisible = false;
            Color opacity = spRenderer.color;
            opacity.a = 1f;
            spRenderer.color = opacity;
        }
    }

    private void CheckInvisibility()
    {
        if (!isInvisible)
        {
            isInvisible = true;
            Color opacity = spRenderer.color;
            opacity.a = 0f;
            spRenderer.color = opacity;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // While paused nothing here runs, including the recoil timer.
        if (Manager.GetPauseState())
        {
            return;
        }

        playerController.CheckUnarmedBody();

        // Crouching returns early, so none of the directional or jump rules below apply; the body
        // shows only while fire is held, and the sit pose is used either way.
        if (playerController.isSit == true)
        {
            if (ControlManager.controlManager.GetKeyFire())
            {
                CheckVisibility();
                animArmedBody.SetInteger("Degrees", 100);
            }
            else
            {
                CheckInvisibility();
            }
            pointer.position = pointerSit.position;
            pointer.rotation = pointerSit.rotation;
            CheckRecoil();
            return;
        }

        // On standing frames recoil ticks before the aim checks.
        CheckRecoil();

        // With no direction held, fire or stop aims straight ahead at 0 degrees; otherwise the
        // armed body hides.
        if (!ControlManager.controlManager.GetKeyUp() 
            && !ControlManager.controlManager.GetKeyDown() 
            && !ControlManager.controlManager.GetKeyLeft() &&
            !ControlManager.controlManager.GetKeyRight())
        {
            if (ControlManager.controlManager.GetKeyFire() 
                || ControlManager.controlManager.GetKeyStop())
            {
                CheckVisibility();
                animArmedBody.SetInteger("Degrees", 0);
                pointer.position = pointer0.position;
                pointer.rotation = pointer0.rotation;
            }
            else
            {
                CheckInvisibility();
            }
        }

        // A horizontal key without up or down aims at 0 while fire or stop is held; the inline
        // hide does the same thing as CheckInvisibility.
        if (ControlManager.controlManager.GetKeyRight() || ControlManager.controlManager.GetKeyLeft())
        {
            if (!ControlManager.controlManager.GetKeyUp() && !ControlManager.controlManager.GetKeyDown())
            {
                if (ControlManager.controlManager.GetKeyFire() 
                    || ControlManager.controlManager.GetKeyStop())
                {
                    CheckVisibility();
                    animArmedBody.SetInteger("Degrees", 0);
                    pointer.position = pointer0.position;
                    pointer.rotation = pointer0.rotation;
                }
                else if(!isInvisible)
                {
                    isInvisible = true;
                    Color opacity = spRenderer.color;
                    opacity.a = 0f;
                    spRenderer.color = opacity;
                }
            }
        }

        // Down alone in the air aims straight down at -90, even without fire held.
        if (!playerController.IsGrounded() && ControlManager.controlManager.GetKeyDown() 
            && !ControlManager.controlManager.GetKeyUp() 
            && !ControlManager.controlManager.GetKeyLeft() 
            && !ControlManager.controlManager.GetKeyRight())
        {
            CheckVisibility();
            animArmedBody.SetInteger("Degrees", -90);
            pointer.position = pointerMinus90.position;
            pointer.rotation = pointerMinus90.rotation;
        }

        //Pointing while shooting in the air
        if (!ControlManager.controlManager.GetKeyRight() 
            && !ControlManager.controlManager.GetKeyLeft() 
            && !ControlManager.controlManager.GetKeyUp() 
            && ControlManager.controlManager.GetKeyStop() 
            && ControlManager.controlManager.GetKeyDown())
        {
            CheckVisibility();
            animArmedBody.SetInteger("Degrees", -90);
            pointer.position = pointerMinus90.position;
            pointer.rotation = pointerMinus90.rotation;
        }

        // A horizontal key with down gives -45 and with up gives 45; if up and down are both held,
        // the 45 branch runs later and wins.
        if (ControlManager.controlManager.GetKeyRight() || ControlManager.controlManager.GetKeyLeft())
        {
            if (ControlManager.controlManager.GetKeyDown())
            {
                CheckVisibility();
                animArmedBody.SetInteger("Degrees", -45);
                pointer.position = pointerMinus45.position;
                pointer.rotation = pointerMinus45.rotation;
            }
        }
        if (ControlManager.controlManager.GetKeyRight() || ControlManager.controlManager.GetKeyLeft())
        {
            if (ControlManager.controlManager.GetKeyUp())
            {
                CheckVisibility();
                animArmedBody.SetInteger("Degrees", 45);
                pointer.position = pointer45.position;
                pointer.rotation = pointer45.rotation;
            }
        }
        // Up without a horizontal key aims straight up at 90, including when down is also held.
        if (ControlManager.controlManager.GetKeyUp() 
            && !ControlManager.controlManager.GetKeyLeft() 
            && !ControlManager.controlManager.GetKeyRight())
        {
            CheckVisibility();
            animArmedBody.SetInteger("Degrees", 90);
            pointer.position = pointer90.position;
            pointer.rotation = pointer90.rotation;
        }
        // In the air, unless jumpOffAnimation is set, the pointer moves to the jump position with
        // its rotation left as set above, and the body is hidden, overriding any earlier show.
        if (!playerController.IsGrounded() && !playerController.jumpOffAnimation)
        {
            pointer.position = pointerJump.position;
            CheckInvisibility();
        }
    }
}
