/*
 * Drives a tank-like enemy that fires physics shells at a fixed interval whenever it is alive and
 * the game is not paused, even before aggro or while stayStill is set. After aggro it waits
 * waitingTimeMax, starts the wheel animations and drives left at the difficulty speed. While
 * driving, it periodically swaps its sprite and gun between a normal and a lowered position. When
 * health reaches zero, a one-time block frees the camera's x axis, disables every child collider,
 * stops the wheels and zeroes the linked shooter's health.
 */
using UnityEngine;

public class AI_Tiger_Crusher : MonoBehaviour
{
    public Animator anim;
    public GameObject bullet;
    public Transform gun;
    public Transform gunFirePos;
    public Sprite downSprite;
    public Sprite normalSprite;
    private AI_basic ai_basic;
      public float waitingTimeMax;
    public float speedEasy, speedNormal, speedHard;
    public float waitingTimeCurrent;
    public float movingUpTimeMax, movingDownTimeMax;
      public float upDownMovingDelta;
    public float shootDelayMax;
    public bool waiting;
    public bool dead;
    public bool up;
    public bool canSoot;
    public bool stayStill;
    public Health shooterHealth;
    Health health;
    Vector3 pos,gunPos;
    public AI_Tiger_Wheel_Master wheels;
    float movingUpDownTimeCurrent;
    float normalPosY;
    float shootDelayCurrent;
    float speed;
    public SpriteRenderer mainspRenderer;
    void Start()
    {
        SetDifficulty();
         canSoot = true;
         // This is the height the sprite returns to when leaving the lowered position.
         normalPosY = transform.position.y;
        ai_basic = GetComponent<AI_basic>();
        waiting = true;
        // Move changes only pos.x and writes the whole vector back, so y and z stay at their start
        // values.
        pos = transform.position;
        health = GetComponent<Health>();
        gunPos = gun.position;
    }
    private void SetDifficulty()
    {
        switch (Manager.difficulty)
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
    private void Move()
    {
        movingUpDownTimeCurrent += Time.deltaTime;
        // The up flag means "currently lowered". Lowering sets the timer to movingDownTimeMax
        // instead of 0, so the lowered phase lasts movingUpTimeMax - movingDownTimeMax. With 2 and
        // 1.5, the normal pose lasts 2 seconds and the lowered pose 0.5 seconds.
        if(movingUpDownTimeCurrent > movingUpTimeMax)
        {
            if (up)
            {
                up = false;
                Vector2 posUpDown = transform.position;
                posUpDown.y = normalPosY;
                mainspRenderer.transform.position = posUpDown ;
                mainspRenderer.sprite = normalSprite;
                movingUpDownTimeCurrent = 0;
                // The gun goes back to the height cached in Start but keeps its current x, since
                // the whole body keeps moving.
                gunPos.x = gun.position.x;
                gun.position = gunPos;

            }
            else
            {
                up = true;
                Vector2 posUpDown = transform.position;
                posUpDown.y -= upDownMovingDelta;
                mainspRenderer.transform.position = posUpDown;
                mainspRenderer.sprite = downSprite;
                movingUpDownTimeCurrent = movingDownTimeMax;
                posUpDown = gun.position;
                posUpDown.y -= upDownMovingDelta;
                gun.position = posUpDown;

            }
        }
        // The speed comes from SetDifficulty, so it is 0 if no difficulty case matched.
        pos.x -= Time.deltaTime * speed;
        transform.position = pos;
    }
    public void DisableColliders()
    {
        // This also collects colliders on child objects, so the whole vehicle stops interacting
        // once it is dead.
        Collider2D[] colliders = GetComponentsInChildren<Collider2D>();
        foreach(Collider2D col in colliders)
        {
            col.enabled = false;
        }
    }
    public void SetCameraFreeAfterDestroy()
    {
        if (Camera.main != null)
        {
            Camera.main.GetComponent<ChasePlayerCamera>().ChangeXFreeze(false);
            Camera.main.GetComponent<ChasePlayerCamera>().ChangeYFreeze(true);
        }
    }
    void Shoot(int _number, float _power, Vector2 _angle, float _mass, float _gravityScale)
    {

        anim.SetTrigger("Fire");
        GameObject bull = Instantiate(bullet, gunFirePos.position, gunFirePos.rotation);
        bull.GetComponent<Rigidbody2D>().mass = _mass;
        bull.GetComponent<Rigidbody2D>().gravityScale = _gravityScale;
        // The shell's velocity change equals the impulse divided by its mass. The Update call
        // (power 70, Vector2.left, mass 10) gives 7 units per second to the left.
        bull.GetComponent<Rigidbody2D>().AddForce(_angle * _power, ForceMode2D.Impulse);
    }
    public void SetCurrentShootingTime(float _time)
    {
        shootDelayCurrent = _time;
    }
    // Update is called once per frame
    void Update()
    {
        if (Manager.GetPauseState())
        {
            return;
        }
        // The dead flag makes the death block run once, but later frames still return here and
        // skip everything else.
        if (health.health <= 0)
        {
            if (!dead)
            {
                SetCameraFreeAfterDestroy();
                DisableColliders();
                wheels.SetWheelMoving(false);
                if(shooterHealth != null)
                {
                    shooterHealth.health = 0;
                }

                dead = true;
            }

            return;
        }
        // The timer still resets when canSoot is false, so re-enabling it waits for the next full
        // interval.
        shootDelayCurrent += Time.deltaTime;
        if(shootDelayCurrent >= shootDelayMax)
        {
            shootDelayCurrent = 0;
            if (canSoot)
            {
                Shoot(0, 70, Vector2.left, 10, 1);
            }
        }
        // The aggro gate sits after the shooting code, so only movement waits for aggro.
        if (!ai_basic.aggred)
        {
            return;
        }
        if (stayStill)
        {
            return;
        }
        if (waiting)
        {
            waitingTimeCurrent += Time.deltaTime;
            if(waitingTimeCurrent > waitingTimeMax)
            {
                //Start Moving
                wheels.SetWheelMoving(true);
                waiting = false;
            }
        }
        else
        {
            Move();
        }
    }
}
