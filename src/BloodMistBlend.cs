/*
 * Fades the material's alpha by speed per second from its Start value; with speed 0.5, full alpha
 * is gone after 2 seconds.
 */
using UnityEngine;

public class BloodMistBlend : MonoBehaviour
{
    public SpriteRenderer spRenderer;
    public float speed;

    Color color;

    void Start ()
    {
        color = spRenderer.material.color;
    }

    void Update ()
    {
        color.a -= (speed * Time.deltaTime);
        spRenderer.material.color = color;

    }
}
