/*
 * Moves its object along x at speed times dirX per second, flipping the sprite by dirX. It stands
 * still while paused and destroys itself when it leaves the view.
 */
using UnityEngine;

public class RoofCrawler : MonoBehaviour
{
    public float dirX;
    public float speed;
    public float localScaleModX;

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    void Update()
    {
        if (Manager.GetPauseState()) return;

        // For example, dirX -1 with localScaleModX 1 gives a scale x of -1, so the sprite faces
        // the other way.
        transform.localScale = new Vector3(dirX * localScaleModX, 1, 1);
        Vector3 pos = transform.position;
        pos.x += speed * Time.deltaTime * dirX;
        transform.position = pos;
    }
}
