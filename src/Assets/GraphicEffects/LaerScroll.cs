/*
 * Scrolls the sprite's material texture each frame by adding per-second speeds on both axes, and
 * wraps only the vertical offset back below 1.
 */
using UnityEngine;

public class LaerScroll : MonoBehaviour
{
    //Laser Effect | Scroll

    //Fields
    private Material _material;
    private float currentscroll;
    private float currentscrollX;

    //Params
    public float speed;
    public float speedX;

    private void Start()
    {
        _material = GetComponent<SpriteRenderer>().material;
    }

    private void Update()
    {
        currentscroll = currentscroll + speed * Time.deltaTime;
        currentscrollX = currentscrollX + speedX * Time.deltaTime;
        _material.mainTextureOffset = new Vector2(currentscrollX, currentscroll);
        // Only the vertical offset wraps; the horizontal offset keeps growing.
        if (currentscroll >= 1)
        {
            currentscroll = currentscroll - 1;
        }
    }


}
