/*
 * Bobs the train body up and down on a cosine wave while keeping its starting vertical offset from
 * guts, so it also follows whatever motion guts has. StopWave ends the bobbing and puts the body
 * back at its starting local position.
 */
using UnityEngine;

public class BossTrainBody : MonoBehaviour
{
    public Transform guts;
    float originalY;
    Vector2 pos, startPos;

    public float floatStrength, speed, delay;

    bool waveMoving;

    // Use this for initialization
    void Start()
    {
        originalY = transform.position.y - guts.position.y;
        startPos = transform.localPosition;
        waveMoving = true;
    }

    public void StopWave()
    {
        waveMoving = false;
        transform.localPosition = startPos;
    }

    // Update is called once per frame
    void Update()
    {
        if (waveMoving)
        {
            pos = transform.position;
            pos.y = guts.position.y + originalY + Mathf.Cos((Time.time + delay) * speed) * floatStrength;
            transform.position = pos;
        }


    }
}
