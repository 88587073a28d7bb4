/*
 * Flies back and forth between two screen positions relative to the camera, pausing at each end
 * and firing timed bursts, while aiming at the player. Each frame it measures the angle to
 * Manager.player and shows either a left-facing or a downward-facing sprite, switching the muzzle
 * used for shots to match. The Firing flags on both animators are held true through a burst and
 * cleared after its last shot. Between frames the position is kept as a screen point in
 * lastScreenPos, so camera scrolling leaves its screen position unchanged.
 */
using UnityEngine;

public class FlyingCarSniper : MonoBehaviour
{
    public SpriteRenderer spriteLeft;
    public SpriteRenderer spriteDown;
    public Animator anim;
    public Animator animDown;
    public Vector2 endScreenPos;
    public Vector2 startScreenPos;
    public float bombingDelayMax;
    public float delayBetweenBombsMax;
    float currentbombingDelay;
    float delayBetweenBombsCurrent;
    public float speedX;
    public float waitingTimeMax;
    float waitingTimeCurrent;
    float startYPos;
    bool bombing;
    bool endPosReached;
    bool waiting;
    
    public int numberOfBombsMax;
    int numberOfBombsCurrent;

    public GameObject bomb;
    public Transform shootingPos;
    public Transform shootingPosDown;
    public Transform shootingPosLeft;

    Vector3 targetPosEnd;
    Vector3 targetPosStart;
    Vector3 currentPos;
    Vector3 lastScreenPos;

    void Start()
    {
        startYPos = transform.position.y;
        lastScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        targetPosEnd = Camera.main.ScreenToWorldPoint(endScreenPos);
    }
    float frequency;
    float elapsedTime;
    float angularFrequency;
    public float amplitude;
    public float period;
    public float phase;
    /// <summary>
    /// Angular frequency is recomputed only when period changes; elapsedTime advances on each call,
    /// e.g. a period of 4 gives π/2 rad/s, reaching amplitude * sin(π + phase) after 2 s.
    /// </summary>
    float SmoothSineWave()
    {
        if ((1 / period) != frequency)
        {
            frequency = 1 / period;
            angularFrequency = Mathf.PI * 2f * frequency;
        }

        elapsedTime += Time.deltaTime;

        float omegaT = angularFrequency * elapsedTime;

        return amplitude * Mathf.Sin(omegaT + phase);


    }
    /// <summary>
    /// Firing is set true on every call during a burst. The first shot waits delayBetweenBombsMax,
    /// and after numberOfBombsMax shots the counters reset and bombing clears, so the idle timer in
    /// Update runs again.
    /// </summary>
    void Shoot()
    {
        anim.SetBool("Firing", true);
        animDown.SetBool("Firing", true);
        bombing = true;
        delayBetweenBombsCurrent += Time.deltaTime;
        if (delayBetweenBombsCurrent >= delayBetweenBombsMax)
        {
            numberOfBombsCurrent++;
            // RotateToPlayer set shootingPos earlier in this frame, so shots leave from the muzzle
            // of the visible sprite.
            Instantiate(bomb, shootingPos.position, shootingPos.rotation);

            delayBetweenBombsCurrent = 0f;
            if (numberOfBombsCurrent >= numberOfBombsMax)
            {
                anim.SetBool("Firing", false);
                animDown.SetBool("Firing", false);
                numberOfBombsCurrent = 0;
                
                bombing = false;
            }
        }


    }

    void ChaseEndPos()
    {
        targetPosEnd = Camera.main.ScreenToWorldPoint(endScreenPos);
        // The world position is rebuilt from last frame's screen point, so the car does not move
        // relative to the screen when the camera scrolls.
        currentPos = Camera.main.ScreenToWorldPoint(lastScreenPos);
        if (currentPos.x <= targetPosEnd.x)
        {
            currentPos.x += speedX * Time.deltaTime;
        }
        else
        {
            endPosReached = true;
            currentPos.x = targetPosEnd.x;
            waiting = true;

        }
        currentPos.y = startYPos + SmoothSineWave();
        transform.position = currentPos;
    }

    void ChaseStartPos()
    {

        targetPosStart = Camera.main.ScreenToWorldPoint(startScreenPos);
        currentPos = Camera.main.ScreenToWorldPoint(lastScreenPos);
        if (currentPos.x >= targetPosStart.x)
        {
            currentPos.x -= speedX * Time.deltaTime;

        }
        else
        {
            endPosReached = false;
            currentPos.x = targetPosStart.x;
            waiting = true;

        }
        currentPos.y = startYPos + SmoothSineWave();
        transform.position = currentPos;

    }

    void Wait()
    {
        // While waiting, the car stays at its screen position and only the sine bob changes y.
        transform.position = Camera.main.ScreenToWorldPoint(lastScreenPos);
        waitingTimeCurrent += Time.deltaTime;
        if (waitingTimeCurrent >= waitingTimeMax)
        {
            waitingTimeCurrent = 0f;
            waiting = false;
        }


        currentPos = transform.position;
        currentPos.y = startYPos + SmoothSineWave();
        transform.position = currentPos;

        
    }
    public float AngleRad;
    public float AngleDeg;

    /// <summary>
    /// Angles are in degrees, 0 to 360, counterclockwise from the right; above 255 the downward
    /// sprite and muzzle are used, otherwise the left ones. E.g. a player straight below gives -90,
    /// wrapped to 270, so down; a player level on the left gives 180, so left.
    /// </summary>
    void RotateToPlayer(float _angle)
    {
        if (_angle > 255)
        {
            shootingPos = shootingPosDown;
            spriteLeft.color = new Color(1, 1, 1, 0);
            spriteDown.color = new Color(1, 1, 1, 1);
        }
        
        else
        {
            shootingPos = shootingPosLeft;
            spriteLeft.color = new Color(1, 1, 1, 1);
            spriteDown.color = new Color(1, 1, 1, 0);
        }
    }
    // Update is called once per frame
    void Update()
    {
        AngleRad = Mathf.Atan2(Manager.player.transform.position.y- transform.position.y, Manager.player.transform.position.x - transform.position.x);
        AngleDeg = (180 / Mathf.PI) * AngleRad;
        // Atan2 returns -180 to 180, and adding 360 to negative values maps the result onto 0 to
        // 360 for the threshold test.
        if (AngleDeg < 0) // checking if angle is below 0 cause it would be a negative angle and wouldn't work
        {
            AngleDeg += 360;
        }
        RotateToPlayer(AngleDeg);
        if (bombing) //ofc when it's bombing it can't bomb again
        {
            Shoot();
        }
        else//>but if it has no bomb active
        {
            currentbombingDelay += Time.deltaTime;
            if (currentbombingDelay >= bombingDelayMax) //then a timer is running in the background
            {
                currentbombingDelay = 0f; //after the dealy is reached starts the bombing process
                Shoot();
            }
        }
        if (waiting)
        {
            Wait();
        }
        else
        {

            if (!endPosReached)
            {
                ChaseEndPos();
            }
            else
            {
                ChaseStartPos();
            }



        }
        // Must come after movement so the next frame starts from the spot just set.
        lastScreenPos = Camera.main.WorldToScreenPoint(transform.position);
    }
}
