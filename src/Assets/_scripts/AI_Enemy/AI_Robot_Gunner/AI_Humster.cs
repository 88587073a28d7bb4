/*
 * Ground walker that moves itself through its transform each frame rather than with physics
 * forces. It turns around when a capsule cast ahead hits an obstacle layer and stays on the floor
 * with downward raycasts. Difficulty scales the inspector speed by 0.6 on Easy and 0.8 on normal,
 * and leaves it unchanged on Hard. It destroys itself when it is no longer visible.
 */
using UnityEngine;

public class AI_Humster : MonoBehaviour
{
    SpriteRenderer spriteRenderer;
    public int damage;
    public AI_basic aiBasic;

    public Vector2 velocity;
    public float jumpPower;
    public float dirX;
    public float speed;
    public float speedY;
    public float localScaleModX;
    public float wallDetectionWidth;
    public float velocityYMin;
    public float TEMPvelocityY;
    public float rayCastHeight;
    public Animator anim;
    CapsuleCollider2D capsuleCollider;

    public LayerMask layerObstacle;
    public LayerMask layerFloor;

    float startXPos;

    void Start()
    {
        SetDifficulty();
        anim = transform.GetComponent<Animator>();
        capsuleCollider = GetComponent<CapsuleCollider2D>();
    }

    void SetDifficulty()
    {
        switch (Manager.difficulty)
        {
            case Difficult.Easy:
                speed *= 0.6f;
                break;

            case Difficult.normal:
                speed *= 0.8f;
                break;
        }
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
        // The cast starts at the collider's centre raised by 0.5 and sweeps the capsule
        // wallDetectionWidth along dirX.
        Vector2 capsulePos = new Vector2(transform.position.x + capsuleCollider.offset.x, transform.position.y + capsuleCollider.offset.y);
        Vector2 capsuleSize = capsuleCollider.size;
        capsulePos.y += 0.5f;

        var hit = Physics2D.CapsuleCast(capsulePos, capsuleSize, CapsuleDirection2D.Vertical, 0, new Vector2(dirX, 0), wallDetectionWidth, layerObstacle);

        if (hit.collider != null) return true;
        else return false;
    }

    void Move()
    {
        Vector3 transformPos = transform.position;

        transformPos.x += speed * Time.deltaTime * dirX;

        transform.position = transformPos;

        // The ray starts from the already moved position. Snapping to hit point plus rayCastHeight
        // keeps the pivot rayCastHeight above the floor.
        RaycastHit2D hitGround = Physics2D.Raycast(transform.position, new Vector2(0, -1), rayCastHeight, layerFloor);

        if (hitGround.collider != null)
        {
            anim.SetBool("Jumping", false);
            TEMPvelocityY = 0;
            transformPos.y = hitGround.point.y + rayCastHeight;
            transform.position = transformPos;
        }

        else
        {
            anim.SetBool("Jumping", true);

            // TEMPvelocityY is both the fall speed and the downward step of this frame, and it
            // grows by speedY each second. Example: with speedY 20 at 0.02 s per frame, the first
            // step is 0.4.
            TEMPvelocityY += speedY * Time.deltaTime;

            // The ray's length equals this frame's step, so the walker lands on the floor instead
            // of passing through it.
            RaycastHit2D hitGround2 = Physics2D.Raycast(transform.position, new Vector2(0, -1), TEMPvelocityY, layerFloor);

            if (hitGround2.collider != null)
            {
                transformPos.y = hitGround2.point.y + rayCastHeight;
                transform.position = transformPos;
            }

            else
            {
                transformPos.y -= TEMPvelocityY;
                transform.position = transformPos;
            }
        }
    }

    void Update()
    {
        if (Manager.GetPauseState()) return;

        // The scale is set before the direction check, so a turn shows on the next frame.
        transform.localScale = new Vector3(dirX * localScaleModX, 1, 1);

        if (IsObstacleInWay())
        {
            dirX *= -1;
        }

        Move();
    }
}
