using UnityEngine;

public class BubbleDestroyable : MonoBehaviour
{
    public float speedX, speedY;

    Vector2 pos;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        pos = transform.position;
        pos.x += speedX * Time.deltaTime;
        pos.y += speedY * Time.deltaTime;

        transform.position = pos;

    }

    /// <summary>
    /// Removed once no camera renders it. In the editor the Scene view camera also counts.
    /// </summary>
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
