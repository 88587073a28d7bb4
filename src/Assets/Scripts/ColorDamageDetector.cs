/*
 * Flashes the sprite whenever health.health differs from the previous frame's value. It drives the
 * material's _FlashAmount from 1 down to 0 at lerpSpeed per second, so with lerpSpeed 4 a flash
 * lasts a quarter second.
 */
using UnityEngine;

public class ColorDamageDetector : MonoBehaviour
{

    public Health health;
    public float lerpSpeed;

    private SpriteRenderer sprite;
    private float lastHealth;
    private float lerpProgress = 0f;

    private bool lerpIsActive = false;
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        lerpIsActive = false;
        lastHealth = health.health;
    }

    void SetRedColor()
    {
        lerpIsActive = true;
        lerpProgress = 0f; 
    }


    void Update()
    {
      // Any change restarts the flash, including a rise in health.
      if(lastHealth != health.health)
        {
            SetRedColor();
        }

        if (lerpIsActive)
        {
            lerpProgress += Time.deltaTime * lerpSpeed;
            sprite.material.SetFloat("_FlashAmount", 1.0f - lerpProgress);
            if(lerpProgress > 1f)
            {
                // Once progress passes 1, the flash amount is set to exactly 0 so no leftover tint
                // stays.
                sprite.material.SetFloat("_FlashAmount", 0f);
                lerpProgress = 0f;
                lerpIsActive = false;
            }
        }

        lastHealth = health.health;
    }
}
