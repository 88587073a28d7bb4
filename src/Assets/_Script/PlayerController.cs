/*
 * Runs the player's 2D movement, sitting, jumping and dropping through jumpable ground, and keeps
 * colliders, sprite visibility and animator parameters in step with that state. Update handles
 * pause, jump input and the drop-through timer. FixedUpdate handles sitting, horizontal force,
 * collider swaps and animation, and clears horizontal velocity at its end. Both read input from
 * ControlManager.controlManager and publish the current target through Manager.player, which
 * points at sitPositionAsTarget while sitting. Grounded means the GroundDetector reports grounded
 * and vertical velocity is exactly zero. Ground collision is switched by moving groundCollider's
 * object between layers 13 and 10.
 */
using UnityEngine;
using UnityEngine.Tilemaps;


public class PlayerController : MonoBehaviour
{
    //Basic
    public GameObject standCollider;
    public GameObject sitCollider;
    public GameObject jumpCollider;
    public GameObject sitPositionAsTarget;
    public Vector2 velocity;
    public Rigidbody2D rigidBody2D;
    public float jumpPower;
    /// <summary>
    /// Seconds that groundCollider stays on layer 13 after a drop-through before Update puts it
    /// back on layer 10.
    /// </summary>
    public float delayAfterJumpOffMax;
    public bool isIgnoringJumpCollision;
    public bool isIgnoringJumpCollisionLast;
    public bool delayAfterJumpOff;
    /// <summary>
    /// dirX holds the last facing, -1 or 1, set in FixedUpdate; delayAfterJumpOffCurrent
    /// accumulates toward delayAfterJumpOffMax.
    /// </summary>
    float dirX, delayAfterJumpOffCurrent;
    public SpriteRenderer legsSpriteRenderer;
    public SpriteRenderer bodyUntargetedSpriteRenderer;
    public float maxSpeed;
    public bool isSit;
    public bool isJumpingColliderActive;
    public bool jumpOffAnimation;
    public Animator animLegs;
    public Animator animBodyNotTargeted;
    public float snapValue = 0.0625f;
    public BoxCollider2D groundCollider;
    /// <summary>
    /// These flags mirror whether the unarmed body and legs sprites are at alpha 0, so colours are
    /// only rewritten when that state changes.
    /// </summary>
    bool bodyUnarmedSetInvisible;
    bool legsSetInvisible;


    //Grounding
    bool lastIsGroundedState;
    public GroundDetector groundDetectorScript;

    //Armed body moving
    public Transform armedBody;
    /// <summary>
    /// Three heights for the armed body bob: the default, plus armedBodyMovingHeight, and plus
    /// twice that.
    /// </summary>
    Vector3 defaultArmedBodyPos, middleArmedBodyPos, upperArmedBodyPos;
    public float armedBodyMovingHeight;
    public float armedBodyMovingHeightTimeMax;
    public float armedBodyMovingHeightTimeCurrent;
    bool upMoving;

    private void Awake() {
        upMoving = true;
        // Captured from the armed body's local position at Awake, so the bob is relative to where
        // it was placed.
        defaultArmedBodyPos = armedBody.localPosition;
        upperArmedBodyPos = armedBody.localPosition;
        upperArmedBodyPos.y += armedBodyMovingHeight * 2;
        middleArmedBodyPos = armedBody.localPosition;
        middleArmedBodyPos.y += armedBodyMovingHeight;

        isIgnoringJumpCollisionLast = !isIgnoringJumpCollision;
        rigidBody2D = GetComponent<Rigidbody2D>();

        // Registers this object in Manager's static fields; Manager.player is later swapped with
        // sitPositionAsTarget while sitting.
        Manager.player = gameObject;
        Manager.playerController = this;
        Manager.playerHealth = GetComponent<Health>();
    }

    /// <summary>
    /// Snaps x and y to the nearest multiple of snapValue and keeps z; e.g. with 0.0625, x = 1.03
    /// is 16.48 steps, rounded to 16, giving 1.0.
    /// </summary>
    Vector3 RoundTransform(Vector3 v, float snapValue) {
        return new Vector3
            (
                snapValue * Mathf.Round(v.x / snapValue),
                snapValue * Mathf.Round(v.y / snapValue),
                v.z
            );
    }

    void Update() {
        if (Manager.GetPauseState()) {
            return;
        }

        CheckJumpOffState();
        if (delayAfterJumpOff) {
            delayAfterJumpOffCurrent += Time.deltaTime;
            // Once the delay elapses groundCollider returns to layer 10; until then it keeps the
            // layer 13 set by the drop-through.
            if (delayAfterJumpOffCurrent >= delayAfterJumpOffMax) {
                delayAfterJumpOffCurrent = 0;
                delayAfterJumpOff = false;
                groundCollider.gameObject.layer = 10;
            }
        }


        //Check Jump
        if (ControlManager.controlManager.GetKeyJump()) {
            // A jump needs vertical velocity exactly 0, so no jump can start while rising or
            // falling.
            if (rigidBody2D.velocity.y == 0 & groundDetectorScript.isGrounded) {
                if (isSit) {
                    // Jump while sitting drops through instead of jumping, but only over an area
                    // CheckJumpableAreaBelow accepts; otherwise nothing happens.
                    if (groundDetectorScript.CheckJumpableAreaBelow()) {
                        delayAfterJumpOff = true;
                        Vector2 temp = rigidBody2D.velocity;
                        // A downward velocity of -1 makes IsGrounded false at once, so the next
                        // CheckJumpOffState treats this as a jump-off (leaving the ground without
                        // upward speed) rather than a jump.
                        temp.y = -1;
                        rigidBody2D.velocity = temp;
                        groundCollider.gameObject.layer = 13;
                        Manager.player = gameObject;
                        isSit = false;
                        standCollider.SetActive(true); sitCollider.SetActive(false);
                    }
                } else {
                    // Marking grounded and clearing jumpOffAnimation here, together with the
                    // impulse giving positive vertical velocity, keeps CheckJumpOffState from
                    // counting the take-off as a jump-off.
                    lastIsGroundedState = true;
                    jumpOffAnimation = false;
                    Vector2 temp = rigidBody2D.velocity;
                    temp.y = 0;
                    rigidBody2D.velocity = temp;
                    rigidBody2D.AddForce(Vector2.up * jumpPower, ForceMode2D.Impulse);
                }
            }

            //Trigger Jump Off
            if (groundDetectorScript.isGrounded) {
                // Second drop-through path: jump with a horizontal key and Down, without fire,
                // while the detector reports grounded; FixedUpdate never sits with a horizontal
                // key held, so this covers the standing case.
                if (ControlManager.controlManager.GetKeyLeft() || ControlManager.controlManager.GetKeyRight()) {
                    if (ControlManager.controlManager.GetKeyDown() & !ControlManager.controlManager.GetKeyFire()) {
                        if (groundDetectorScript.CheckJumpableAreaBelow()) {
                            delayAfterJumpOff = true;

                            Vector2 temp = rigidBody2D.velocity;
                            temp.y = -1;
                            rigidBody2D.velocity = temp;
                            groundCollider.gameObject.layer = 13;
                            Manager.player = gameObject;
                            isSit = false;
                            standCollider.SetActive(true); sitCollider.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    public bool IsGrounded() {
        // Both conditions must hold, so any vertical motion at all counts as airborne.
        if (rigidBody2D.velocity.y == 0 & groundDetectorScript.isGrounded) {
            return true;
        } else {
            return false;
        }
    }

    bool CheckIfAnyCombinationOfMovingButtonsPressed() {
        // & binds tighter than ||, so this is true for a horizontal plus a vertical key, for Up
        // alone, or for Down while airborne; Down alone on the ground is left to sitting.
        if (((ControlManager.controlManager.GetKeyLeft() || ControlManager.controlManager.GetKeyRight()) & 
            (ControlManager.controlManager.GetKeyUp() || ControlManager.controlManager.GetKeyDown())) ||
            (ControlManager.controlManager.GetKeyUp()) || !IsGrounded() & ControlManager.controlManager.GetKeyDown()) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Sets the unarmed body sprite's alpha and animation from input and grounding; FixedUpdate
    /// writes the same colour, and both share bodyUnarmedSetInvisible.
    /// </summary>
    public void CheckUnarmedBody() {
        if (!isSit) {
            //set invisible
            if (ControlManager.controlManager.GetKeyFire() || CheckIfAnyCombinationOfMovingButtonsPressed() || ControlManager.controlManager.GetKeyStop()) {
                if (!bodyUnarmedSetInvisible) {
                    bodyUntargetedSpriteRenderer.color = new Color(1, 1, 1, 0);
                    bodyUnarmedSetInvisible = true;
                }
                
            } else {
                //set visible and play animation
                if (bodyUnarmedSetInvisible) {
                    bodyUntargetedSpriteRenderer.color = new Color(1, 1, 1, 1);
                    bodyUnarmedSetInvisible = false;
                }
                if (Mathf.Abs(rigidBody2D.velocity.x) <= 0.1f || jumpOffAnimation) {
                    // The body animation starts at the legs' current normalizedTime so the two
                    // stay in step; horizontal speeds up to 0.1, or a jump-off, use the still
                    // pose.
                    animBodyNotTargeted.Play("PlayerRunStillUntargeted", 0, animLegs.GetCurrentAnimatorStateInfo(0).normalizedTime);
                } else {
                    animBodyNotTargeted.Play("PlayerRunUpUntargeted", 0, animLegs.GetCurrentAnimatorStateInfo(0).normalizedTime);
                }
                animBodyNotTargeted.SetFloat("HorizontalSpeed", Mathf.Abs(rigidBody2D.velocity.x));
                if (!IsGrounded()) { //need because of delay for sit-jump collider
                    if (!jumpOffAnimation) {
                        bodyUntargetedSpriteRenderer.color = new Color(1, 1, 1, 0);
                        bodyUnarmedSetInvisible = true;
                    }
                }
            }
        } else {
            // Sitting always hides the unarmed body and returns before the JumpOff parameter is
            // set.
            if (!bodyUnarmedSetInvisible) {
                bodyUntargetedSpriteRenderer.color = new Color(1, 1, 1, 0);
                bodyUnarmedSetInvisible = true;
            }
            return;
        }
        animBodyNotTargeted.SetBool("JumpOff", jumpOffAnimation);
    }

    void CheckJumpOffState() {
        // A jump-off is leaving the ground without upward speed, such as walking off an edge or a
        // drop-through at velocity.y -1; a normal jump has positive velocity.y and is not counted.
        if ((lastIsGroundedState) && (!IsGrounded()) && ((rigidBody2D.velocity.y <= 0))) {
            jumpOffAnimation = true;
        }
        if ((jumpOffAnimation) && (IsGrounded())) {
            jumpOffAnimation = false;
        }
        lastIsGroundedState = IsGrounded();
    }

    void ArmedBodyMoving() {
        // While moving horizontally, each time the timer passes armedBodyMovingHeightTimeMax the
        // body steps one level along default, middle, upper, middle, default.
        if (Mathf.Abs(rigidBody2D.velocity.x) > 0) {
            armedBodyMovingHeightTimeCurrent += Time.deltaTime;
            if (armedBodyMovingHeightTimeCurrent > armedBodyMovingHeightTimeMax) {
                armedBodyMovingHeightTimeCurrent = 0;
                if (upMoving) {
                    // Checking middle before default keeps each tick to one step: from default
                    // only the second test matches and moves to middle, while from middle the
                    // first test moves to upper and the second no longer matches. The down branch
                    // orders its tests the same way.
                    if (armedBody.localPosition == middleArmedBodyPos) {
                        armedBody.localPosition = upperArmedBodyPos;
                        upMoving = false;
                    }
                    if (armedBody.localPosition == defaultArmedBodyPos) {
                        armedBody.localPosition = middleArmedBodyPos;
                    }
                } else {
                    if (armedBody.localPosition == middleArmedBodyPos) {
                        armedBody.localPosition = defaultArmedBodyPos;
                        upMoving = true;
                    }
                    if (armedBody.localPosition == upperArmedBodyPos) {
                        armedBody.localPosition = middleArmedBodyPos;
                    }
                }
            }
        } else {
            // With no horizontal speed the body snaps back to default and the next bob starts
            // upward.
            armedBody.localPosition = defaultArmedBodyPos;
            upMoving = true;
        }
    }

    void FixedUpdate() {
        if (Manager.GetPauseState()) {
            return;
        }
        
        isIgnoringJumpCollisionLast = isIgnoringJumpCollision;
        if (rigidBody2D.velocity.y > 0) {
            isIgnoringJumpCollision = true;
        } else {
            isIgnoringJumpCollision = false;
        }

        // Writing only when the rising state flips means a drop-through keeps its layer 13 until
        // the Update timer restores 10, since its velocity.y of -1 never counts as rising.
        if (isIgnoringJumpCollisionLast != isIgnoringJumpCollision) {
            if (isIgnoringJumpCollision) {
                groundCollider.gameObject.layer = 13; //GroundJumpCollision
            } else {
                groundCollider.gameObject.layer = 10; //Ground
            }
        }

        if (!isSit) {
            if (legsSetInvisible) {
                legsSpriteRenderer.color = new Color(1, 1, 1, 1);
                legsSetInvisible = false;
            }
        }
        // Sitting needs Down with no Up, Left, Right or Stop; Down while airborne changes nothing
        // and keeps the current sit state.
        if (ControlManager.controlManager.GetKeyDown() & !ControlManager.controlManager.GetKeyUp() &
            !ControlManager.controlManager.GetKeyLeft() & !ControlManager.controlManager.GetKeyRight() &
            !ControlManager.controlManager.GetKeyStop()) {          //Set sit state
            if (IsGrounded()) {
                // Fire while sitting hides both body and legs sprites; without fire the legs are
                // shown.
                if (ControlManager.controlManager.GetKeyFire()) {
                    if (!bodyUnarmedSetInvisible) {
                        bodyUntargetedSpriteRenderer.color = new Color(1, 1, 1, 0);
                        bodyUnarmedSetInvisible = true;
                    }
                    if (!legsSetInvisible) {
                        legsSpriteRenderer.color = new Color(1, 1, 1, 0);
                        legsSetInvisible = true;
                    }
                } else
                  if (legsSetInvisible) {
                    legsSpriteRenderer.color = new Color(1, 1, 1, 1);
                    legsSetInvisible = false;
                }
                isSit = true;
                Manager.player = sitPositionAsTarget;
                standCollider.SetActive(false); sitCollider.SetActive(true);
            }
        } else { //check keypad and if not pressed, then continue to move
            Manager.player = gameObject;
            isSit = false;
            // In the air the stand collider is left as the jump block below sets it.
            if (IsGrounded()) {
                standCollider.SetActive(true);
            }
            sitCollider.SetActive(false);
        }
        if (ControlManager.controlManager.GetKeyLeft()) { //Control move left
            dirX = -1;
            // Facing is set by mirroring localScale.x even when the stop key blocks the force.
            transform.localScale = new Vector3(dirX, 1, 1);
            if (!ControlManager.controlManager.GetKeyStop()) {
                // If both Left and Right are held, the two forces cancel and the Right block,
                // running second, leaves the player facing right.
                rigidBody2D.AddForce(new Vector2(dirX * maxSpeed, 0));
            }
        }
        if (ControlManager.controlManager.GetKeyRight()) { //Control move right
            dirX = 1;
            transform.localScale = new Vector3(dirX, 1, 1);
            if (!ControlManager.controlManager.GetKeyStop()) {
                rigidBody2D.AddForce(new Vector2(dirX * maxSpeed, 0));
            }
        }


        // In the air, a normal jump hides the unarmed body and swaps the stand collider for the
        // jump collider once. A jump-off keeps the stand collider and sets isJumpingColliderActive
        // so the swap below is skipped.
        if (!IsGrounded()) {
            //check jump off condition
            if (!jumpOffAnimation) {
                bodyUntargetedSpriteRenderer.color = new Color(1, 1, 1, 0);
                bodyUnarmedSetInvisible = true;
            } else {
                jumpCollider.SetActive(false);
                standCollider.SetActive(true);
                isJumpingColliderActive = true;
            }
            //set jump collider
            if ((!isJumpingColliderActive) && (!jumpOffAnimation)) {
                jumpCollider.SetActive(true);
                standCollider.SetActive(false);
                isJumpingColliderActive = true;
            }
        } else {                    //set defoult collider
            if (!bodyUnarmedSetInvisible) { //Need for compotebility with !CheckUnarmedBody, which is independent from this method
                bodyUntargetedSpriteRenderer.color = new Color(1, 1, 1, 1);
            }
            // Landing turns the jump collider off; the stand branch above has already re-enabled
            // the stand collider when grounded and not sitting.
            if (isJumpingColliderActive) {
                isJumpingColliderActive = false;
                jumpCollider.SetActive(false);
            }
        }

        // Copied, like the speeds fed to the animators and ArmedBodyMoving, before x velocity is
        // cleared at the end.
        velocity = rigidBody2D.velocity;

        //set animations params
        animLegs.SetFloat("HorizontalSpeed", Mathf.Abs(rigidBody2D.velocity.x));
        animLegs.SetFloat("VerticalSpeed", rigidBody2D.velocity.y);
        animLegs.SetBool("isGrounded", IsGrounded());
        animLegs.SetBool("Sit", isSit);
        animLegs.SetBool("JumpOff", jumpOffAnimation);
        animBodyNotTargeted.SetBool("JumpOff", jumpOffAnimation);

        //set armed body moving
        ArmedBodyMoving();

        // Clearing x velocity every step stops speed from building up. AddForce acts in the
        // physics step after FixedUpdate, so each step's horizontal speed comes only from the
        // force added in the previous one, and releasing the keys stops the player.
        rigidBody2D.velocity = new Vector2(0, rigidBody2D.velocity.y);

    }
}
