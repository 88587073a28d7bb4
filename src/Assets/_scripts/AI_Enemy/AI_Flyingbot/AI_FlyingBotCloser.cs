/*
 * Flying enemy that stays disabled until a renderer makes it visible and destroys itself when it
 * becomes invisible. Its speed comes from the difficulty setting plus random jitter. SetUpFlyer
 * can send it first to an exit point on layer 0. Within distToExitPos of that point it clears its
 * sprite-mask interaction, moves to layer 20 and from then on chases the player. Velocity is
 * clamped per axis on every physics step.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_FlyingBotCloser : MonoBehaviour
{
    public List<SpriteRenderer> listOfSpRend;
    Health health;
    Rigidbody2D rgBody2D;
    public Vector2 velocity;
    public Vector3 spawnExitPoint;
    public int damage;

    public float velocityMax;
    public float speedRandomizer;
    public float velocityMaxRandomizer;
    public float distToExitPos;

    public float speedEasy;
    public float speedNormal;
    public float speedHard;
    float speed;

    public bool rotateScaleToPlayer;
    public bool goToExitPos;

    void Start()
    {
        // SetDifficulty runs before the jitter, so the jitter is added to the difficulty speed. A
        // difficulty outside the three cases leaves the base speed at 0.
        SetDifficulty();
        health = GetComponent<Health>();
        speed += Random.Range(-speedRandomizer, speedRandomizer);
        velocityMax += Random.Range(-velocityMaxRandomizer, velocityMaxRandomizer);

        rgBody2D = GetComponent<Rigidbody2D>();

        // Disabling the component stops FixedUpdate from running until OnBecameVisible turns it
        // back on.
        this.enabled = false;
    }

    void SetDifficulty()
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

    private void OnBecameVisible()
    {
        this.enabled = true;
    }

    private void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }

    Vector2 DirectionToTarget(Vector2 _target)
    {
        Vector2 direction = _target - (Vector2)transform.position;
        direction.Normalize();

        return direction;
    }

    public void SetUpFlyer(Vector3 _exitPos, bool _goToExitPos)
    {
        spawnExitPoint = _exitPos;
        goToExitPos = _goToExitPos;
        this.gameObject.layer = 0;
    }

    public void SwitchVisibilityMask(SpriteMaskInteraction _spMaskInt)
    {
        foreach (SpriteRenderer sp in listOfSpRend)
        {
            sp.maskInteraction = _spMaskInt;
        }
    }

    void FixedUpdate()
    {
        // A dead flyer is held still on every step, and no force is added.
        if (health.health <= 0)
        {
            rgBody2D.velocity = Vector2.zero;
            return;
        }

        if (goToExitPos)
        {
            // On the step the exit point is reached, the force still points at the exit point. The
            // player chase starts on the next step.
            if (Mathf.Abs(Vector2.Distance(transform.position, spawnExitPoint)) <= distToExitPos)
            {
                SwitchVisibilityMask(SpriteMaskInteraction.None);
                goToExitPos = false;
                this.gameObject.layer = 20;
            }
            rgBody2D.AddForce(DirectionToTarget(spawnExitPoint) * speed, ForceMode2D.Force);
            velocity = rgBody2D.velocity;
        }

        else
        {
            rgBody2D.AddForce(DirectionToTarget(Manager.player.transform.position) * speed, ForceMode2D.Force);
            velocity = rgBody2D.velocity;
        }

        velocity.x = Mathf.Clamp(velocity.x, -velocityMax, velocityMax);
        velocity.y = Mathf.Clamp(velocity.y, -velocityMax, velocityMax);

        // This flip convention is the reverse of AI_FlyingBot's: moving left gives scale 1.
        if (rotateScaleToPlayer)
        {
            if (velocity.x < 0)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }

            else
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
        }

        rgBody2D.velocity = velocity;
    }
}
