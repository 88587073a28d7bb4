using UnityEngine;

/// <summary>
/// Ping-pongs alpha between 0 and 1 while keeping the starting colour.
/// </summary>
public class Glow : MonoBehaviour
{
    private SpriteRenderer spriteRendererGlow;
    private Color colorGlow;
    public float glowSpeed;
    public float currentGlow;
    // Start is called before the first frame update
    void Start()
    {
        spriteRendererGlow = GetComponent<SpriteRenderer>();
        // RGB is read once, so later changes to the renderer's colour are overwritten every frame.
        colorGlow = spriteRendererGlow.color;
    }

    // Update is called once per frame
    void Update()
    {
        // With glowSpeed 2, a full fade takes 0.5 s and a full cycle takes 1 s.
        currentGlow += glowSpeed * Time.deltaTime; //amount to change per second
        // Clamps before reversing so alpha never leaves 0 to 1.
        if(currentGlow >= 1f)
        {
            currentGlow = 1f;
            glowSpeed = -Mathf.Abs(glowSpeed); //reverse currently current glow
        }
        if (currentGlow <= 0f)
        {
            currentGlow = 0f;
            glowSpeed = Mathf.Abs(glowSpeed); //reverse currently current glow

        }
        spriteRendererGlow.color = new Color(colorGlow.r, colorGlow.g, colorGlow.b, currentGlow);
    }
}
