/*
 * Animates the main camera's orthographic size between 6.75 and 10.125 over maxTime seconds, and
 * hides playerKiller while the view is enlarged. Change sets the direction and rate. Update then
 * advances the elapsed time each frame until the size reaches its limit, where it clamps, resets
 * the timer and stops.
 */
using UnityEngine;

public class ChangeScreenSize : MonoBehaviour
{
    public GameObject playerKiller;

    public SpriteRenderer spRenderer;

    public float maxTime;
    public PixelCamera pixelCamera;

    private float currentTime;
    private float currentSize;
    private float speed;
    public bool changing;
    public bool bigSizeIsActive;
    private bool smaller;
    private bool bigger;

    private void Start()
    {
    }

    public void Change(bool _smaller)
    {
        changing = true;


        if (_smaller)
        {

            bigSizeIsActive = false;
            // 3.375 is the gap between 10.125 and 6.75, so the whole range takes maxTime seconds;
            // with maxTime 1.5 the size changes by 2.25 per second.
            speed = -3.375f / maxTime;
            smaller = true;
            bigger = false;
        }
        else
        {
            bigSizeIsActive = true;
            if (playerKiller != null)
            {
                playerKiller.SetActive(false);
            }
            speed = 3.375f / maxTime;
            smaller = false;
            bigger = true;
        }
    }

    private void Update()
    {
        if (changing)
        {
            currentTime += Time.deltaTime;
            if (bigger)
            {
                // The size is measured from the small limit, not from the camera's current size,
                // so a grow starts at 6.75.
                currentSize = 6.75f + currentTime * speed;
                if (currentSize >= 10.125f)
                {
                    currentSize = 10.125f;
                    currentTime = 0.0f;
                    changing = false;
                }
                Camera.main.orthographicSize = currentSize;
            }
            if (smaller)
            {
                currentSize = 10.125f + currentTime * speed;
                if (currentSize <= 6.75f)
                {
                    currentSize = 6.75f;
                    // playerKiller comes back only after the shrink has fully reached 6.75, not
                    // when it starts.
                    if (playerKiller != null)
                    {
                        playerKiller.SetActive(true);
                    }
                    currentTime = 0.0f;
                    changing = false;
                }
                Camera.main.orthographicSize = currentSize;
            }
        }
    }
}
