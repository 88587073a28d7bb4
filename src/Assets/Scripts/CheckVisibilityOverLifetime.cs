/*
 * Destroys this GameObject once it has existed for at least 3 seconds and spRenderer is not seen
 * by any camera.
 */
using UnityEngine;

public class CheckVisibilityOverLifetime : MonoBehaviour
{
    public GameObject go;
    public SpriteRenderer spRenderer;

    private float maxTime;
    private float currentTime;
    void Start()
    {
        maxTime = 3f;


    }

    void Update()
    {
        currentTime += Time.deltaTime;
        if (currentTime >= maxTime && spRenderer.isVisible == false)
        {
            Destroy(gameObject);
        }
    }
}
