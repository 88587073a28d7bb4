/*
 * Runs a sweep across the screen: after a random wait between minDelay and maxDelay, currentPos is
 * set to the world x of the screen's right edge and moves left at speed until it passes the left
 * edge.
 */
using UnityEngine;

public class SparkeSpawner : MonoBehaviour
{

    public float minDelay, maxDelay, speed, shakeLenght;
    private float maxDelayCurrent;
    private float delayCurrent;
    /// <summary>
    /// activeNow and currentPos are static and shared by every instance; during a sweep each
    /// enabled instance calls Move, lowering currentPos once per instance per frame.
    /// </summary>
    public static bool activeNow;
    public static float currentPos;
    private Vector2 tempPos;

    void Start()
    {
        maxDelayCurrent = Random.Range(minDelay, maxDelay);
    }

    void GetRightScreenPos()
    {
        tempPos =  Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, 0, 0));

        currentPos = tempPos.x;

    }

    void Move()
    {
        currentPos -= speed * Time.deltaTime;
        tempPos = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));

        if(currentPos < tempPos.x)
        {
            activeNow = false;
        }
    }

    private void Update()
    {
        if (activeNow)
            Move();
        else
        {
            delayCurrent += Time.deltaTime;
            if(delayCurrent >= maxDelayCurrent)
            {
                activeNow = true;
                delayCurrent = 0;
                maxDelayCurrent = Random.Range(minDelay, maxDelay);
                activeNow = true;
                GetRightScreenPos();
            }
        }
    }

}
