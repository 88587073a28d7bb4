/*
 * Drives a 2D camera that follows target like a ratchet: on x it advances only rightward, and on y
 * only in the direction chosen by yHeading. Otherwise it glides to a point given to SetPosition,
 * or holds still while blocked, dead, frozen or while the static inAction is set. LateUpdate first
 * restores realPos, the position without shake, computes the follow position, stores it back in
 * realPos and only then adds the shake offset, so shaking never makes the camera drift. Teleport
 * and SetPosition rewrite lastPosX and lastPosY, the ratchet limits that the follow code reads and
 * raises.
 */
using UnityEngine;

public class ChasePlayerCamera : MonoBehaviour
{
    public Transform target ;
    private Vector3 newPos = new Vector3();
    private Vector3 realPos = new Vector3();
    /// <summary>
    /// Static, so one flag is shared by every camera of this type; while true, LateUpdate neither
    /// follows the target nor glides.
    /// </summary>
    public static bool inAction = false;
    public bool xFreeze = false;
    public bool yFreeze = false;
    public bool changeOnlyY = false;
    public bool playerIsDead = false;
    public bool changingPosition = false;
    public bool DEBUGMODE;
    public bool xSpawn = false;
    public bool ySpawnMoveUp = false;
    public bool ySpawnMoveDown = false;
    private bool showDebugMessage = true;
    private float debugMessageMax = 10f;
    private float debugMessageCurrent= 0f;
    public bool blocked;

    public Vector2 pos = new Vector2();
    public float yHeading = 0;

    public float lastPosX;
    public float lastPosY;
    public float smooth;
    public float changingPositionSpeed;

    // SHAKING
    public float oneShakeTimeMax;
    public float shakeRange;
    public int framerate;

    private Vector3 shakingPos = new Vector3();
    private bool isShaking = false;
    private bool shakeRight = false;
    private bool shakeUp = false;
    private float shakingTimeCurrent = 0f;
    private float shakingTimeMax = 0f;
    private float oneShakeTimeCurrent = 0f;

    void Awake()
    {
        Application.targetFrameRate = framerate;
    }

    void Start()
    {
        changingPositionSpeed = smooth;

        // Outside DEBUGMODE, pos starts at zero until Teleport or following sets it.
        if (DEBUGMODE)
        {
            pos = transform.position;
            lastPosX = pos.x;
            lastPosY = pos.y;
        }

        Application.targetFrameRate = framerate;
    }

    /// <summary>
    /// Moves the camera instantly and makes the new point the ratchet limit on both axes, so
    /// following resumes from there.
    /// </summary>
    public void Teleport(Vector3 _pos)
    {
        pos = _pos;
        transform.position = _pos;
        lastPosX = _pos.x;
        lastPosY = _pos.y;
    }

    public void ChangeXFreeze(bool _bool)
    {
        xFreeze = _bool;
    }
    public void ChangeYFreeze(bool _bool)
    {
        yFreeze = _bool;
    }
    public void ChangeYHeading(float _heading)
    {

        yHeading = _heading;
    }
    /// <summary>
    /// A _speed of 0 keeps the previous glide speed. z is forced to -10 to keep the camera in front
    /// of the 2D scene.
    /// </summary>
    public void SetPosition(Vector3 _pos, bool _changeOnlyY, float _speed)
    {
        if (_speed != 0.0f)
        {
            changingPositionSpeed = _speed;
        }
        newPos = _pos;
        newPos.z = -10.0f;
        changingPosition = true;

        // The target point becomes the new ratchet limit, so after the glide the camera won't
        // follow back past it.
        lastPosX = newPos.x;
        lastPosY = newPos.y;
    }

    /// <summary>
    /// Snaps x and y to the nearest multiple of snapValue; with snapValue 0.5, x 1.3 gives
    /// Round(2.6) = 3, which becomes 1.5.
    /// </summary>
    Vector3 RoundTransform(Vector3 v, float snapValue)
    {
        return new Vector3(
            snapValue * Mathf.Round(v.x / snapValue),
            snapValue * Mathf.Round(v.y / snapValue),
            v.z);
    }

    /// <summary>
    /// Only counts down the debug-message timer; all camera movement happens in LateUpdate.
    /// </summary>
    void Update()
    {
        if (showDebugMessage)
        {
            debugMessageCurrent += Time.deltaTime;
            if (debugMessageCurrent >= debugMessageMax)
                showDebugMessage = false;
        }

    }

    public void Shake(float _time)
    {
        isShaking = true;
        shakingTimeMax = _time;
        shakingTimeCurrent = 0.0f;
    }
    /// <summary>
    /// Every oneShakeTimeMax seconds the offset flips between (-shakeRange, -shakeRange) and
    /// (+shakeRange, +shakeRange), starting with the negative one.
    /// </summary>
    private void Shaking()
    {
        shakingTimeCurrent += Time.deltaTime;
        if (shakingTimeCurrent >= shakingTimeMax)
        {
            isShaking = false;
        }

        oneShakeTimeCurrent += Time.deltaTime;
        if (oneShakeTimeCurrent >= oneShakeTimeMax)
        {
            oneShakeTimeCurrent = 0f;
            Vector3 _vektor = new Vector3(0f, 0f, 0f);

            if (shakeRight)
            {
                _vektor.x += shakeRange;
                shakeRight = false;
            }
            else
            {
                _vektor.x -= shakeRange;
                shakeRight = true;
            }

            if (shakeUp)
            {
                _vektor.y += shakeRange;
                shakeUp = false;
            }
            else
            {
                _vektor.y -= shakeRange;
                shakeUp = true;
            }


            shakingPos = _vektor;
        }

        // The offset is added to the already restored realPos and is removed again at the start of
        // the next LateUpdate.
        transform.position = new Vector3(transform.position.x + shakingPos.x, transform.position.y + shakingPos.y, transform.position.z);
    }

    void LateUpdate()
    {
        if (blocked)
            return;

        // Removes last frame's shake offset before any new position is computed.
        transform.position = realPos;

        // When the player is dead the follow logic and realPos stay frozen, so only the shake can
        // move the view.
        if (playerIsDead)
        {
            if (isShaking)
            {
                Shaking();
            }

            return;
        }


        if (changingPosition)
        {
            transform.position = Vector3.MoveTowards(transform.position, newPos, changingPositionSpeed * Time.deltaTime);
            // The glide ends within 0.1 units of the goal, and the goal becomes the ratchet limit.
            if (Mathf.Abs(Vector2.Distance(transform.position, newPos)) < 0.1f)
            {
                lastPosX = newPos.x;
                lastPosY = newPos.y;
                changingPosition = false;
            }
        }
        else if (!inAction)
        {

            // x follows only when the target is at or right of lastPosX; a target further left
            // leaves pos.x unchanged. With lastPosX 5, a target at 4 leaves the camera in place,
            // and a target at 6 pulls it toward 6 at smooth units per second.
            if (xFreeze)
            {
                pos.x = lastPosX;
            }
            else if (!(target.position.x < lastPosX))
            {
                pos.x = Mathf.MoveTowards(pos.x, target.position.x, smooth * Time.deltaTime);

            }

            if (yFreeze)
            {
                pos.y = lastPosY;
            }
            else if (yHeading > 0.0f)
            {
                if (!(target.position.y < lastPosY))
                {
                    pos.y = Mathf.MoveTowards(pos.y, target.position.y, smooth * Time.deltaTime);
                }
                else
                {
                    pos.y = lastPosY;
                   
                }
            }
            else
            {
                if (!(target.position.y < lastPosY))
                {
                    pos.y = lastPosY;

                }
                else
                {
                    pos.y = target.position.y;
                }


            }


            // Adds a climb of smooth units per second on top of the follow result until pos.y
            // reaches newPos.y.
            if (changeOnlyY)
            {
                pos.y += smooth * Time.deltaTime;
                if (pos.y >= newPos.y)
                {
                    changeOnlyY = false;
                }
            }

            transform.position = new Vector3(pos.x, pos.y, -10.0f);

            // The limit is raised only in the heading direction, so the camera can't go back the
            // other way.
            if (yHeading > 0.0f)
            {
                if (target.position.y > lastPosY)
                {
                    lastPosY = transform.position.y;
                }
            }
            else
            {
                if (target.position.y < lastPosY)
                {
                    lastPosY = transform.position.y;
                }
            }


            if (target.position.x > lastPosX)
            {
                lastPosX = transform.position.x;
            }
        }

        // Saved before shaking so the stored position never contains the shake offset.
        realPos = transform.position;

        if (isShaking)
        {
            Shaking();
        }
    }
}
