/*
 * Moves a bouncing bullet. It first glides to startPos at startSpeed, then hops leftward in sine
 * arcs above startY. Particles and a sound play on arrival and on each landing. After touching
 * LeftWall the hops flatten, and it is destroyed when off-screen or out of health.
 */
using UnityEngine;

public class BossShaftJumpingBullet : MonoBehaviour
{
    public Health health;
    public ParticleSystem particles;
    private bool started;
    private bool needToDestroy;
    public bool different;
    public Vector2 startPos;   
    public float speed;
    public float startSpeed;
    public float despawnSpeed;
    public float height;
    public float deltaX;
    public float minDeltaToStartPos;
    public float HUY;
    private Vector2 pos;
    float xCounter;
    float controlX;
    float controlY;
    float startX;
    float startY;
    float deltaXSaved;
    float lastControlY;
    public GameObject sound;
    public AudioClip audioClip;
    public GameObject explosion;

    // Start is called before the first frame update
    void Start()
    {
        // startX/startY come from startPos here, so CustomSetup1 shifts startX only if called
        // before Start, such as right after Instantiate. MoveToStartPos reads startPos directly
        // either way.
        startX = startPos.x;
        startY = startPos.y;
    }

    public void CustomSetup()
    {
        different = true;
        // A doubled approach speed; different also makes the first hop use deltaX 1.
        startSpeed *= 2f;
    }

    public void CustomSetup1()
    {
        startPos.x += HUY;
    }

    void ResetMe()
    {
        controlX = 0;
        // Restarts the hop curve from the current x, so the switch to the saved deltaX happens
        // without a jump.
        startX = transform.position.x;
        startY = startPos.y;
        different = false;
        deltaX = deltaXSaved;
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.name == "LeftWall")
        {
            needToDestroy = true;
        }
    }

    void MoveToStartPos()
    {
        transform.position = Vector2.MoveTowards(transform.position, startPos, startSpeed * Time.deltaTime);
        if (Mathf.Abs(Vector2.Distance(transform.position, startPos)) < minDeltaToStartPos)
        {
            if (different)
            {
                deltaXSaved = deltaX;
                // Saves the configured width so ResetMe can restore it after the first hop.
                deltaX = 1;
            }
            started = true;
            transform.position = startPos;
            particles.Play();
            Instantiate(sound, transform.position, transform.rotation).GetComponent<SelfDestroySound>().SetUpSound(audioClip);
        }
    }

    void Move()
    {
        // controlX only decreases, so the bullet travels left at speed units per second. pos.x
        // uses the value from before this frame's decrement.
        pos.x = startX + controlX;
        controlX -= speed * Time.deltaTime;

        controlY = Mathf.Sin(controlX / deltaX);
        if (needToDestroy)
        {
            // Shrinking height lowers each later arc toward startY.
            height -= despawnSpeed * Time.deltaTime;
        }
        // Both branches give startY + |controlY| * height, so the bullet hops above startY and
        // touches it where the sine crosses zero. Each arc is pi * deltaX wide: deltaX 1 gives
        // about 3.14 units.
        if (controlY <= 0)
        {
            pos.y = startY - controlY * height;
        }
        else
        {
            pos.y = startY + controlY * height;
            // Sine turns positive when the first arc ends, so a "different" bullet resets after
            // exactly one hop.
            if (different)
            {
                ResetMe();
            }
        }
        transform.position = pos;
        // A sign change in the sine marks a landing.
        if(lastControlY > 0 && controlY <= 0 || lastControlY <= 0 && controlY > 0)
        {
            particles.Play();
            Instantiate(sound, transform.position, transform.rotation).GetComponent<SelfDestroySound>().SetUpSound(audioClip);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // There is no return, so the bullet still moves this frame before Destroy takes effect.
        if (health.health <= 0)
        {
            Instantiate(explosion, transform.position, transform.rotation);
            Destroy(gameObject);
        }

        if (started)
        {
            Move();
        }
        else
        {
            MoveToStartPos();
        }       
        lastControlY = controlY;
    }
}
