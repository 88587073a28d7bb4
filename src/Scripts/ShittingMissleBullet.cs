using UnityEngine;

/// <summary>
/// Falls straight down in world y at speed units per second and is removed once off camera.
/// </summary>
public class ShittingMissleBullet : MonoBehaviour
{
    public float speed;
    private Vector2 pos;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        pos = transform.position;
        pos.y -= speed * Time.deltaTime;
        transform.position = pos;
    }
}
