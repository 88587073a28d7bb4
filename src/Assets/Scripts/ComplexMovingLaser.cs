/*
 * Runs a laser hazard like a fixed one, but its beams keep moving back and forth. It fades in with
 * colliders off, waits startTimeMax, then after timeToShowMax starts Show, which never stops,
 * while the object scrolls left at a difficulty-based speed. Show alternates a beam move with a
 * pause of waitingToAttackMax seconds. The lower variant moves lowLaser between lowPos and the
 * centre, and the upper variant moves upLaser and topLaser between the centre and upPos and
 * topPos. The object destroys itself once its renderer is no longer seen.
 */
using UnityEngine;

public class ComplexMovingLaser : MonoBehaviour
{

    public Transform upLaser;
    public Transform topLaser;
    public Transform lowLaser;
    public Transform lowPos;
    public Transform upPos;
    public Transform topPos;
    public SpriteRenderer[] spRenderers;
    public float speed;
    public float speedEasy;
    public float speedNormal;
    public float startTimeMax;
    public float fadingTimeMax;
    public float timeToShowMax;
    public float showingSpeed;
    public float waitingToAttackMax;

    private float startTimeCurrent;
    private float fadingTimeCurrent;
    private float timeToShowCurrent;
    private float waitingToAttackCurrent;

    private Vector2 pos;

    public bool up;


    public Collider2D coll1;
    public Collider2D coll2;
    public Collider2D coll3;
    public Collider2D coll4;

    private bool fading;
    private bool starting;
    private bool open;
    private bool showing = false;
    private bool movingUp = false;
    private bool waitingToAttack = false;
    // Start is called before the first frame update
    void Start()
    {
        SetDifficulty();
        foreach (SpriteRenderer sp in spRenderers)
        {
            sp.material.color = new Color(1f, 1f, 1f, 0f);
        }
        fading = true;
        starting = true;
    }

    /// <summary>
    /// Any other difficulty keeps the speed set in the Inspector.
    /// </summary>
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
        }
    }

    /// <summary>
    /// The preset only shortens the first pause, because waitingToAttack starts false and the first
    /// move runs at once. With waitingToAttackMax 2 and a preset of 1.5, that pause lasts 0.5 s, so
    /// lasers given different presets pause out of step.
    /// </summary>
    public void SetUpLaser(float _waitingToAttackCurrent)
    {
        waitingToAttackCurrent = _waitingToAttackCurrent;
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);

    }

    void MoveFromMidToLow()
    {
        // movingUp starts false, so lowLaser first drops to lowPos, then climbs back to the
        // centre, pausing after each leg.
        if (movingUp)
        {
            Vector2 _pos = lowLaser.position;
            _pos.y += showingSpeed * Time.deltaTime;
            lowLaser.position = _pos;

            if (_pos.y >= transform.position.y)
            {
                lowLaser.position = transform.position;
                movingUp = false;
                waitingToAttack = true;

            }

        }
        else
        {
            Vector2 _pos = lowLaser.position;
            _pos.y -= showingSpeed * Time.deltaTime;
            lowLaser.position = _pos;
            if (_pos.y <= lowPos.position.y)
            {
                lowLaser.position = lowPos.position;
                movingUp = true;
                waitingToAttack = true;


            }
        }
    }

    void MoveFromMidToTop()
    {
        // From the centre both beams climb to their end points, topLaser at twice the speed;
        // either one arriving snaps both and starts a pause.
        if (movingUp)
        {
            Vector2 _pos = upLaser.position;
            _pos.y += showingSpeed * Time.deltaTime;
            upLaser.position = _pos;
            if (_pos.y >= upPos.position.y)
            {
                upLaser.position = upPos.position;
                topLaser.position = topPos.position;
                movingUp = false;
                waitingToAttack = true;


            }
            _pos = topLaser.position;
            _pos.y += showingSpeed * Time.deltaTime * 2f;
            topLaser.position = _pos;
            if (_pos.y >= topPos.position.y)
            {
                upLaser.position = upPos.position;
                topLaser.position = topPos.position;
                movingUp = false;
                waitingToAttack = true;
                return;
            }
        }
        else
        {
            // The first leg brings both beams down to the centre. Either one arriving snaps both
            // there and turns the direction upward.
            Vector2 _pos = upLaser.position;
            _pos.y -= showingSpeed * Time.deltaTime;
            upLaser.position = _pos;
            if (_pos.y <= transform.position.y)
            {
                upLaser.position = transform.position;
                topLaser.position = transform.position;
                movingUp = true;
                waitingToAttack = true;


            }
            _pos = topLaser.position;
            _pos.y -= showingSpeed * Time.deltaTime * 2f;
            topLaser.position = _pos;
            if (_pos.y <= transform.position.y)
            {
                upLaser.position = transform.position;
                topLaser.position = transform.position;
                movingUp = true;
                waitingToAttack = true;
            }


        }
    }

    void Show()
    {

        if (!up)
        {

            // While pausing the beams stay still; the timer resets so every later pause lasts the
            // full waitingToAttackMax.
            if (waitingToAttack)
            {
                waitingToAttackCurrent += Time.deltaTime;
                if (waitingToAttackCurrent >= waitingToAttackMax)
                {
                    waitingToAttackCurrent = 0f;
                    waitingToAttack = false;
                }
            }
            else
            {
                MoveFromMidToLow();
            }
        }
        else
        {

            if (waitingToAttack)
            {
                waitingToAttackCurrent += Time.deltaTime;
                if (waitingToAttackCurrent >= waitingToAttackMax)
                {
                    waitingToAttackCurrent = 0f;
                    waitingToAttack = false;
                }
            }
            else
            {
                MoveFromMidToTop();
            }
        }
    }
    
    void Update()
    {
        if (fading)
        {
            fadingTimeCurrent += Time.deltaTime;
            if (fadingTimeCurrent >= fadingTimeMax)
            {
                fading = false;
                foreach (SpriteRenderer sp in spRenderers)
                {
                    sp.material.color = new Color(1f, 1f, 1f, 1f);
                    
                }
                // The colliders turn on only after the fade, so a half-visible laser can't hit.
                coll1.enabled = true;
                coll2.enabled = true;
                coll3.enabled = true;
                coll4.enabled = true;
            }
            else
            {
                foreach (SpriteRenderer sp in spRenderers)
                {
                    // Alpha is the fraction of the fade time passed; with fadingTimeMax 0.5, at
                    // 0.25 s alpha is 0.5.
                    sp.material.color = new Color(1f, 1f, 1f, fadingTimeCurrent / fadingTimeMax);
                }
            }
        }


        // The start delay runs alongside the fade, and the return skips showing and scrolling
        // until it ends.
        if (starting)
        {
            startTimeCurrent += Time.deltaTime;
            if (startTimeCurrent >= startTimeMax)
            {
                starting = false;
            }
            else
            {
                return;
            }
        }

        if (!open)
        {
            timeToShowCurrent += Time.deltaTime;
            if (timeToShowCurrent >= timeToShowMax)
            {
                open = true;
                showing = true;
            }
        }

        // showing is never cleared, so the beams keep moving until the object is destroyed.
        if (showing)
        {
            Show();
        }


        pos = transform.position;
        pos.x -= speed * Time.deltaTime;
        transform.position = pos;


    }
}
