/*
 * Runs a laser hazard that fades in, slides its beams into place and scrolls left. Start picks the
 * speed from the difficulty and makes every sprite transparent. Update raises the alpha over
 * fadingTimeMax, turning on the four colliders only when fully opaque. It then holds everything
 * else for startTimeMax, waits timeToShowMax, and calls Show each frame until the beams reach the
 * centre, while moving the object left by speed per second. The object destroys itself once its
 * renderer is no longer seen.
 */
using UnityEngine;

public class ComplexLaser : MonoBehaviour
{

    public Transform upLaser;
    public Transform topLaser;
    public Transform lowLaser;
    public SpriteRenderer[] spRenderers;
    public float speed;
    public float speedNormal;
    public float speedEasy;
    public float startTimeMax;
    public float fadingTimeMax;
    public float timeToShowMax;
    public float showingSpeed;

    private float startTimeCurrent;
    private float fadingTimeCurrent;
    private float timeToShowCurrent;

    private Vector2 pos;

    public bool up;

    private bool fading;
    private bool starting;
    private bool open;
    private bool showing = false;


    public Collider2D coll1;
    public Collider2D coll2;
    public Collider2D coll3;
    public Collider2D coll4;
    // Start is called before the first frame update
    void Start()
    {
        SetDifficulty();
        foreach(SpriteRenderer sp in spRenderers)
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


    private void OnBecameInvisible()
    {
        Destroy(gameObject);

    }
    void Show()
    {

        // In the lower variant only lowLaser rises until it reaches the object's centre, where it
        // snaps and the show ends.
        if(!up)
        {
            Vector2 _pos = lowLaser.position;
            _pos.y += showingSpeed * Time.deltaTime;
            lowLaser.position = _pos;

            if (_pos.y >= transform.position.y)
            {
                lowLaser.position = transform.position;
                showing = false;
            }

        }
        else
        {
            // In the upper variant upLaser and topLaser descend, topLaser twice as fast. Whichever
            // reaches the centre first snaps both to it and ends the show.
            Vector2 _pos = upLaser.position;
            _pos.y -= showingSpeed * Time.deltaTime;
            upLaser.position = _pos;
            if (_pos.y <= transform.position.y)
            {
                upLaser.position = transform.position;
                topLaser.position = transform.position;
                showing = false;

            }
            _pos = topLaser.position;
            _pos.y -= showingSpeed * Time.deltaTime*2f;
            topLaser.position = _pos;
            if (_pos.y <= transform.position.y)
            {
                upLaser.position = transform.position;
                topLaser.position = transform.position;
                showing = false;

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
            if(timeToShowCurrent >= timeToShowMax)
            {
                open = true;
                showing = true;
            }
        }

        if (showing)
        {
            Show();
        }

        // Scrolling continues while the beams are still sliding in.
        pos = transform.position;
        pos.x -= speed * Time.deltaTime;
        transform.position = pos;


    }
}
