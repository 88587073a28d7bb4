/*
 * Draws a jagged electric line from this object to endPoint with numberOfSteps points. Points are
 * spaced evenly along x with random x jitter and alternate above and below this object's y. The
 * alternation flips on each redraw, and the line is regenerated every sparkTimeMax seconds.
 */
using UnityEngine;

public class Electric : MonoBehaviour
{
    public int numberOfSteps;
    public LineRenderer lineRenderer;
    public float minMaxY;
    public float minMaxX;
    public float sparkTimeMax;
    public float sizeOfStep;

    private int tempPlus;
    private float step;
    private float sparkTimeCurrent;
    private float lenght;
    private int plus = 1;

    public Transform endPoint;

    void Start()
    {
        lineRenderer.positionCount = numberOfSteps;
        lenght = endPoint.position.x - transform.position.x;
        // Spacing covers only the x distance; e.g. length 10 with 6 points gives step 2, and at
        // least 2 points are needed to avoid dividing by zero.
        step = lenght / (numberOfSteps - 1);
    }

    void LineRender()
    {
        // Flipping the overall sign on each redraw makes the zigzag invert from one spark to the
        // next.
        plus *= -1;
        lineRenderer.SetPosition(0, transform.position);
        for (int i = 1; i < numberOfSteps; i++)
        {
            // Even indices take +1 and odd indices -1, combined with plus; e.g. on the first
            // render plus is -1, so point 1 goes up.
            if (i % 2 == 0)
            {
                tempPlus = 1;
            }
            else
            {
                tempPlus = -1;
            }
            // The last point is pinned to endPoint so the line always reaches it despite the
            // jitter.
            if (i == numberOfSteps - 1)
            {
                lineRenderer.SetPosition(i, endPoint.position);
            }
            else
            {
                lineRenderer.SetPosition(i, GetNextPoint(i, plus * tempPlus));
            }
        }
    }

    Vector3 GetNextPoint(int _numberOfStep, float _sign)
    {
        Vector3 point = transform.position;
        point.x += _numberOfStep * step + Random.Range(-minMaxX, minMaxX);
        // The y offset is measured from this object's height, with a size from 0 to minMaxY and a
        // side set by _sign.
        point.y += _sign * Random.Range(0f, minMaxY);
        return point;
    }

    void Update()
    {
        sparkTimeCurrent += Time.deltaTime;
        if (sparkTimeCurrent >= sparkTimeMax)
        {
            sparkTimeCurrent = 0;
            LineRender();
        }
    }
}
