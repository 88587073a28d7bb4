/*
 * Ground runner that moves through its transform in FixedUpdate, reverses at obstacles and can
 * spawn from behind scenery. While aiBasic.spawningInProgress is set, it draws at
 * borningSpriteLayer, untagged on layer 0. Spawning switches it to the normal sort order, then to
 * the Enemy tag and layer 16, as it passes aiBasic's changeLayerPos and damageablePos in its
 * running direction. Jump only queues a jump. Move starts a queued jump when the floor ray first
 * misses, or at once when the jump is forced.
 */
using UnityEngine;

public class AI_Runner : MonoBehaviour, IBasicEnemy
{
    SpriteRenderer spriteRenderer;
    public int borningSpriteLayer;
    public int normalSpriteLayer;
    public int damage;
    public GameObject impactDefault;
    public AI_basic aiBasic;

    public float jumpPower;
    public float dirX;
    public float speed;
    public float speedY;
    public float localScaleModX;
    public float wallDetectionWidth;
    public float velocityYMin;
    public float TEMPvelocityY;
    public float floorDetectionHeight;
    public float floorDetectionStartPosY;
    public float jumpVelocity;
    public float jumpXSpeed;
    public Animator anim;
    CapsuleCollider2D capsuleCollider;

    public LayerMask layerObstacle;
    public LayerMask layerFloor;

    /// <summary>
    /// When sortingOrderChanged is already true at Start, the spawn sort order is not applied.
    /// </summary>
    public bool sortingOrderChanged;
    /// <summary>
    /// canJump holds a queued jump and is cleared on landing after a jump. lastFrameGrounded and
    /// lastFrameJumping record the previous physics step.
    /// </summary>
    public bool canJump;
    public bool jumping;
    public bool lastFrameGrounded;
    public bool lastFrameJumping;
    public bool lerpIsActive;
    /// <summary>
    /// changeDirOnJump flips dirX on every step with no floor below and blocks Jump.
    /// changeDirInsteadJump makes Jump reverse instead. changeDirForever lets ChangeMovingDirection
    /// reverse more than once.
    /// </summary>
    public bool changeDirOnJump;
    public bool changeDirInsteadJump;
    public bool changeDirForever;

    public ParticleSystemRenderer fire1;
    public ParticleSystemRenderer fire2;

    bool directionChanged;
    bool forceJump;

    public float speedHard;
    public float speedNormal;
    public float speedEasy;

    float startXPos;

    void Start()
    {
        SetDifficulty();
        Vector3 tempTransformPos = transform.position;
        transform.position = new Vector3(-999, -999, -999);
        transform.position = tempTransformPos;
        // Example: dirX -1 with localScaleModX 1 mirrors the sprite.
        transform.localScale = new Vector3(dirX * localScaleModX, 1, 1);
        // startXPos is where the flash is full; Spawning fades it out toward
        // aiBasic.lerpExitPos.x.
        startXPos = transform.position.x;

        if (!sortingOrderChanged)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            spriteRenderer.sortingOrder = borningSpriteLayer;

            if(fire1 != null && fire2 != null)
            {
                // The fire particles are drawn one order behind the runner while it spawns.
                fire1.sortingOrder = borningSpriteLayer - 1;
                fire2.sortingOrder = borningSpriteLayer - 1;
            }
        }

        anim = transform.GetComponent<Animator>();
        capsuleCollider = GetComponent<CapsuleCollider2D>();
        
        // Being untagged on layer 0 keeps the runner out of enemy tag and layer checks until
        // Spawning sets them.
        if(aiBasic.spawningInProgress)
        {
            gameObject.tag = "Untagged";
            gameObject.layer = 0;
        }
    }

    void SetDifficulty()
    {
        switch(Manager.difficulty)
        {
            case Difficult.Easy:
                speed = speedEasy;
                break;

            case Difficult.normal:
                speed = speedNormal;
                break;

            case Difficult.Hard:
                speed = speedHard;
                break;
        }
    }

    /// <summary>
    /// This fetches the SpriteRenderer itself, so it works even when Start skipped that assignment.
    /// Spawning fades the flash out as the runner moves.
    /// </summary>
    public void SetFlashColor(Color _color)
    {
        lerpIsActive = true;
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.material.SetColor("_FlashColor", _color);
    }

    public void SetNormalSortingOrder()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sortingOrder = normalSpriteLayer;
        sortingOrderChanged = true;
    }

    private void OnBecameVisible()
    {
        this.enabled = true;
    }

    private void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }

    bool IsObstacleInWay()
    {
        Vector2 capsulePos = new Vector2(transform.position.x + capsuleCollider.offset.x, transform.position.y + capsuleCollider.offset.y);
        Vector2 capsuleSize = capsuleCollider.size;
        capsulePos.y += 0.5f;

        var hit = Physics2D.CapsuleCast(capsulePos, capsuleSize, CapsuleDirection2D.Vertical, 0, new Vector2(dirX,0), wallDetectionWidth, layerObstacle);

        if (hit.collider != null) return true;
        else return false;
    }

    /// <summary>
    /// The reverse happens only if the runner was grounded on the last step. Without
    /// changeDirForever, only the first call flips dirX.
    /// </summary>
    public void ChangeMovingDirection()
    {
        if (!directionChanged && lastFrameGrounded)
        {
            directionChanged = true;
            if (changeDirForever) directionChanged = false;
            dirX *= -1;
        }
    }

    /// <summary>
    /// The tag and layer switch is checked only while spawning is in progress, so damageablePos
    /// must be reached no later than the frame changeLayerPos is passed.
    /// </summary>
    void Spawning()
    {
        if (aiBasic.spawningInProgress)
        {
            if (dirX > 0)
            {
                if (transform.position.x > aiBasic.changeLayerPos.x)
                {
                    spriteRenderer.sortingOrder = normalSpriteLayer;
                    aiBasic.spawningInProgress = false;

                    if (fire1 != null && fire2 != null)
                    {
                        fire1.sortingOrder = normalSpriteLayer - 1;
                        fire2.sortingOrder = normalSpriteLayer + 1;
                    }
                }

                if (transform.position.x >= aiBasic.damageablePos.x)
                {
                    gameObject.tag = "Enemy";
                    gameObject.layer = 16;
                }
            }
            else
            {
                if (transform.position.x < aiBasic.changeLayerPos.x)
                {
                    spriteRenderer.sortingOrder = normalSpriteLayer;
                    aiBasic.spawningInProgress = false;

                    if (fire1 != null && fire2 != null)
                    {
                        fire1.sortingOrder = normalSpriteLayer - 1;
                        fire2.sortingOrder = normalSpriteLayer + 1;
                        // Only the leftward branch restarts the two particle systems. In both
                        // branches, fire2 ends up in front of the runner and fire1 behind it.
                        fire1.GetComponent<ParticleSystem>().Play();
                        fire2.GetComponent<ParticleSystem>().Play();
                    }
                }

                if (transform.position.x <= aiBasic.damageablePos.x)
                {
                    gameObject.tag = "Enemy";
                    gameObject.layer = 16;
                }
            }
        }

        if (lerpIsActive)
        {
            // InverseLerp gives 1 at startXPos and 0 at the exit position, clamped. Example: start
            // 10, exit 0 and x 7.5 give 0.75.
            spriteRenderer.material.SetFloat(
           "_FlashAmount",
           Mathf.InverseLerp(aiBasic.lerpExitPos.x, startXPos, transform.position.x));

            // The fade ends once the runner reaches or passes the exit x. If the exit x equals
            // startXPos, it ends at once.
            if (Mathf.InverseLerp(aiBasic.lerpExitPos.x, startXPos, transform.position.x) <= 0)
            {
                spriteRenderer.material.SetFloat("_FlashAmount", 0f);
                lerpIsActive = false;
            }
        }
    }

    /// <summary>
    /// Jump only stores speeds and flags, and Move performs the jump.
    /// </summary>
    public void Jump(float _powerX, float _powerY, float _dirX, bool _force)
    {
        if (changeDirInsteadJump)
        {
            ChangeMovingDirection();
            return;
        }

        if (jumping || changeDirOnJump) return;

        // A request whose sign opposes the current direction is ignored; for example, _dirX 1
        // while running left. A _dirX of 0 always passes.
        if (_dirX > 0 && dirX < 0) return;
        if (_dirX < 0 && dirX > 0) return;

        forceJump = _force;
        canJump = true;
        jumpXSpeed = _powerX;  
        jumpVelocity = _powerY;  
    }

    void Move()
    {
        Vector3 transformPos = transform.position;

        // In the air after a jump, x speed comes from jumpXSpeed instead of speed. Time.deltaTime
        // here is the fixed step, because Move runs from FixedUpdate.
        if (jumping)
        {
            transformPos.x += jumpXSpeed * Time.deltaTime * dirX;
        }
        else
        {
            transformPos.x += speed * Time.deltaTime * dirX;
        }

        transform.position = transformPos;

        Vector2 newPos = transform.position;
        newPos.y += floorDetectionStartPosY;

        // The ray starts floorDetectionStartPosY above the pivot and reaches floorDetectionHeight
        // down.
        RaycastHit2D hitGround = Physics2D.Raycast(newPos, new Vector2(0, -1), floorDetectionHeight, layerFloor);

        if (hitGround.collider != null && !forceJump)
        {
            // Clearing canJump on landing makes one Jump call give one jump. A queued jump that
            // has not started stays queued.
            if(lastFrameJumping)
            {
                canJump = false;
            }

            jumping = false;
            anim.SetBool("Jumping", false);
            TEMPvelocityY = 0;
            // This places the ray's end on the floor. Example: start 0.5 and height 1 keep the
            // pivot 0.5 above the floor.
            transformPos.y = hitGround.point.y + (floorDetectionHeight - floorDetectionStartPosY);
            transform.position = transformPos;
            lastFrameGrounded = true;
        }

        else
        {
            if(changeDirOnJump)
            {
                dirX *= -1;
            }

            else if (lastFrameGrounded && canJump || forceJump)
            {
                // Since y decreases by TEMPvelocityY, an upward jump needs a negative
                // jumpVelocity, and a positive speedY then brings the runner back down.
                TEMPvelocityY = jumpVelocity;
                transform.position = transformPos;
                jumping = true;
            }

            anim.SetBool("Jumping", true);

            TEMPvelocityY += speedY * Time.deltaTime;

            Vector2 newPos2 = transform.position;
            newPos2.y += floorDetectionStartPosY;

            // While falling, the ray's length equals this step, so the runner lands on the floor
            // instead of passing through it.
            RaycastHit2D hitGround2 = Physics2D.Raycast(newPos2, new Vector2(0, -1), TEMPvelocityY, layerFloor);

            // A forced jump skips the landing check on its first step, so it leaves the ground
            // even with floor below.
            if(forceJump)
            {
                jumping = true;
                forceJump = false;
                transformPos.y -= TEMPvelocityY;
                transform.position = transformPos;
                lastFrameGrounded = false;
                lastFrameJumping = jumping;
                return;
            }

            if (hitGround2.collider != null)
            {
                transformPos.y = hitGround2.point.y + (floorDetectionHeight - floorDetectionStartPosY);
                transform.position = transformPos;
                lastFrameGrounded = true;
            }

            else
            {
                transformPos.y -= TEMPvelocityY;
                transform.position = transformPos;
                lastFrameGrounded = false;
            }
        }

        // lastFrameJumping lets the next grounded step know that a jump has just ended.
        lastFrameJumping = jumping;
    }

    void Update()
    {
        if (Manager.GetPauseState()) return;

        Spawning();

        // The scale is set before the wall check, so a turn shows on the next frame.
        transform.localScale = new Vector3(dirX * localScaleModX, 1, 1);

        if(IsObstacleInWay())
        {
            dirX *= -1;
        }
    }

    /// <summary>
    /// Movement runs at the fixed rate, while spawning, facing and wall turns run every frame in
    /// Update.
    /// </summary>
    void FixedUpdate()
    {
        Move();
    }
}
