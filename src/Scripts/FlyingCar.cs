/*
 * Flies a bomber that keeps its place relative to the camera. It moves right until it reaches
 * endScreenPos, pauses, moves left back to startScreenPos, pauses again and repeats, bobbing on a
 * sine wave around its starting height the whole time. Its position is carried between frames as a
 * screen point in lastScreenPos, so camera scrolling does not drag it off screen. Separately, a
 * timer starts a bombing run every bombingDelayMax seconds, and each run drops numberOfBombsMax
 * bombs spaced delayBetweenBombsMax apart.
 */
using UnityEngine;

public class FlyingCar : MonoBehaviour
{
    // Start is called before the first frame update
    public Vector2 endScreenPos;
    public Vector2 startScreenPos;
    public float bombingDelayMax;
    public float delayBetweenBombsMax;
    float currentbombingDelay;
    float delayBetweenBombsCurrent;
    public float speedX;
    public float waitingTimeMax;
    float waitingTimeCurrent = 0f;
    float startYPos;
    bool bombing;
    bool endPosReached;
    bool waiting = false;
    public int numberOfBombsMax;
    int numberOfBombsCurrent;

    public GameObject bomb;
    public Transform shootingPos;

    Vector3 targetPosEnd;
    Vector3 targetPosStart;
    Vector3 currentPos;
    Vector3 lastScreenPos;

    void Start()
    {
        startYPos = transform.position.y;
        lastScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        targetPosEnd= Camera.main.ScreenToWorldPoint(endScreenPos);
        Debug.Log(Camera.main.WorldToScreenPoint(transform.position));
    }
    float frequency;
    float elapsedTime;
    float angularFrequency;
    public float amplitude;
    public float period;
    public float phase;
    /// <summary>
    /// Frequency is recomputed only when period changes, and elapsedTime grows on every call, so
    /// this must be called once per frame to keep the wave in time. E.g. a period of 2 gives an
    /// angular frequency of π, so after 0.5 s the offset is amplitude * sin(π/2 + phase).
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
    /// The first bomb of a run falls only after delayBetweenBombsMax has built up; e.g. a max of 3
    /// and a delay of 0.5 drop bombs about 0.5, 1.0 and 1.5 s into the run, then clear bombing.
    /// </summary>
    void Bomb()
    {
        bombing = true;
        delayBetweenBombsCurrent += Time.deltaTime;
        if (delayBetweenBombsCurrent >= delayBetweenBombsMax)
        {
            numberOfBombsCurrent++;
            Instantiate(bomb, shootingPos.position, shootingPos.rotation);

            delayBetweenBombsCurrent = 0f;
            if(numberOfBombsCurrent >= numberOfBombsMax)
            {
                numberOfBombsCurrent = 0;
                bombing = false;
            }
        }
        

    }

    void ChaseEndPos()
    {
        targetPosEnd = Camera.main.ScreenToWorldPoint(endScreenPos);
        // Rebuilds the world position from last frame's screen point, so the car keeps its screen
        // spot while the camera moves.
        currentPos = Camera.main.ScreenToWorldPoint(lastScreenPos);
        // Passing the target snaps x onto it and switches to waiting; after the wait, the next leg
        // heads back toward the start.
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
            Debug.Log("start pos reached");
            endPosReached = false;
            currentPos.x = targetPosStart.x;
            waiting = true;

        }
        currentPos.y = startYPos + SmoothSineWave();
        transform.position = currentPos;

    }

    void Wait()
    {
        // While waiting, the car holds its screen position and only the sine bob changes y.
        transform.position= Camera.main.ScreenToWorldPoint(lastScreenPos);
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

    // Update is called once per frame
    void Update()
    {
        if (bombing) //ofc when it's bombing it can't bomb again
        {
            Bomb();
        }
        else//>but if it has no bomb active
        {
            currentbombingDelay += Time.deltaTime;
            if (currentbombingDelay >= bombingDelayMax) //then a timer is running in the background
            {
                currentbombingDelay = 0f; //after the dealy is reached starts the bombing process
                Bomb();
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
        // Must come last so the next frame's movement starts from where the car was just placed.
        lastScreenPos = Camera.main.WorldToScreenPoint(transform.position);
    }
}
