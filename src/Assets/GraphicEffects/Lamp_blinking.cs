/*
 * Makes a sprite blink by alternating on and off periods, each length drawn at random from its own
 * min–max range when that period starts. Update stays disabled until the object first becomes
 * visible, and the object is destroyed once it leaves view.
 */
using UnityEngine;

public class Lamp_blinking : MonoBehaviour
{
    //Flashing Lamps script

    //Variables
    public SpriteRenderer spRenderer; //ref to SL

    //Params
    public float offTimeMax;
    public float offTimeMin;
    public float onTimeMax;
    public float onTimeMin;

    //Timers
    private float offTimeCurrent;
    private float onTimeCurrent;
    private float offTimeMaxCurrent;
    private float onTimeMaxCurrent;

    //Switchers
    private bool isOffNow;

    //Tricks
    public bool enableOnLoad;

    private void Start()
    {
        onTimeMaxCurrent = Random.Range(onTimeMin, onTimeMax);
        // Disabling here means timing starts only after OnBecameVisible turns the component back
        // on.
        enabled = false;
    }

    private void OnBecameVisible()
    {
        enabled = true;
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    private void Update()
    {
        if (isOffNow)
        {
            offTimeCurrent += Time.deltaTime;
            if (offTimeCurrent >= offTimeMaxCurrent)
            {
                offTimeCurrent = 0;
                isOffNow = false;
                spRenderer.material.color = new Color(1f, 1f, 1f, 1f);
                onTimeMaxCurrent = Random.Range(onTimeMin, onTimeMax);
            }
        }
        else
        {
            onTimeCurrent += Time.deltaTime;
            if (onTimeCurrent >= onTimeMaxCurrent)
            {
                onTimeCurrent = 0;
                isOffNow = true;
                // Off is fully transparent black; the on branch restores opaque white.
                spRenderer.material.color = new Color(0f, 0f, 0f, 0f);
                offTimeMaxCurrent = Random.Range(offTimeMin, offTimeMax);
            }
        }
    }

}
