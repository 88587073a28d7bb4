/*
 * Replays audioSource each time more than soundTimerMax seconds pass, until Stop sets stop;
 * AudioSource.Play restarts a clip that is still playing.
 */
using UnityEngine;

public class SoundOfManyExplosions : MonoBehaviour
{

    public AudioSource audioSource;
    public float soundTimerMax;
    private float soundTimerCurrent;
    public bool stop;

    void Start()
    {
        
    }

    public void Stop()
    {
        stop = true;
    }

    void Update()
    {
        if (!stop)
        {
            soundTimerCurrent += Time.deltaTime;
            if (soundTimerCurrent > soundTimerMax)
            {
                soundTimerCurrent = 0;
                audioSource.Play();
            }
        }
    }
}
