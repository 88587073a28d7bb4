/*
 * Moves a plasma ball along x at speed in xDir each physics step and coordinates its child pieces.
 * When it crosses xPosToStart it tells every child in childrens to start moving, when it crosses
 * xPosToFinish it tells them to retract, and when it crosses xPosDestroy it destroys itself.
 * SetUpFlyer supplies the direction and the three positions and arms the start trigger, while
 * Start arms the finish trigger. Each trigger fires at most once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShaftMinibossPlasmaBall : MonoBehaviour
{

    private Vector2 pos;

    public int damage;
    public int xDir;
    public float speed;
    public float xPosToStart;
    public float xPosToFinish;
    private float xPosDestroy;

    private bool starting;
    private bool finishing;
    public List<ShaftMinibossPlasmaBallChild> childrens;

    // Start is called before the first frame update
    void Start()
    {
        pos = transform.position;
        finishing = true;
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    public void SetUpFlyer(int _xDir, float _xPosDestroy, float _xPosToStart, float _xPosToFinish)
    {
        xDir = _xDir;
        xPosDestroy = _xPosDestroy;
        xPosToStart = _xPosToStart;
        xPosToFinish = _xPosToFinish;
        starting = true;
    }

    private void FixedUpdate()
    {
        if (starting)
        {
            // Crossing is tested in the direction of travel: for xDir 1 and xPosToStart 3, the
            // children start on the first step at x 3 or more. Any xDir of zero or less uses the
            // leftward test.
            if (xDir > 0)
            {
                if(transform.position.x >= xPosToStart)
                {
                    starting = false;
                    foreach (ShaftMinibossPlasmaBallChild child in childrens)
                    {
                        child.isStarted = true;
                    }
                }
            }
            else
            {
                if (transform.position.x <= xPosToStart)
                {
                    starting = false;
                    foreach (ShaftMinibossPlasmaBallChild child in childrens)
                    {
                        child.isStarted = true;
                    }
                }
            }
        }

        if (finishing)
        {
            if(xDir > 0)
            {
                if (transform.position.x >= xPosToFinish)
                {
                    finishing = false;
                    foreach (ShaftMinibossPlasmaBallChild child in childrens)
                    {
                        child.finishing = true;
                    }
                }
            }
            else
            {
                if (transform.position.x <= xPosToFinish)
                {
                    finishing = false;
                    foreach (ShaftMinibossPlasmaBallChild child in childrens)
                    {
                        child.finishing = true;
                    }
                }
            }
        }

        pos = transform.position;
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so speed is in units per
        // second.
        pos.x += xDir * speed * Time.deltaTime;
        transform.position = pos;

        if (xDir > 0)
        {
            if (transform.position.x >= xPosDestroy)
                Destroy(gameObject);
        }
        else
        {
            if (transform.position.x <= xPosDestroy)
                Destroy(gameObject);
        }
    }
}
