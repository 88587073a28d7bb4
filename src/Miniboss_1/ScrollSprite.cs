/*
 * Scrolls the sprite's material texture sideways by autoScrollX per second each frame, and puts
 * the offset back to zero when disabled.
 */
using UnityEngine;

public class ScrollSprite : MonoBehaviour
{
    SpriteRenderer textureRenderer;
    public float autoScrollX;
    float x;
    void Start()
    {
        textureRenderer = GetComponent<SpriteRenderer>();
    }

    void LateUpdate()
    {

        // The offset wraps above 1, so 1.02 becomes 0.02, but a negative result is held at 0.
        x += autoScrollX * Time.deltaTime;
        if (x > 1)
        {
            x -= 1;
        }
        if (x < 0)
        {
            x = 0;
        }

        Vector2 textureOffset = new Vector2(x, 0);

        // The sharedMaterial is changed, so every renderer using this material scrolls too.
        textureRenderer.sharedMaterial.SetTextureOffset("_MainTex", textureOffset);
    }

     private void OnDisable()
    {
        textureRenderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0, 0));
    }
}
