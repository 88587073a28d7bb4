using UnityEngine;

/// <summary>
/// Shrinks the x and y scale by speed per second down to exactly 1, then stops for good. A scale of
/// 1 or less is left unchanged.
/// </summary>
public class SHowLetter : MonoBehaviour
{
    public float speed;

    private Vector3 scaleCustom;
    private bool huy;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (huy)
            return;
        if(transform.localScale.x > 1)
        {
            scaleCustom = transform.localScale;
            scaleCustom.x -= speed * Time.deltaTime;
            scaleCustom.y -= speed * Time.deltaTime;
            if (scaleCustom.x <= 1)
            {
                // z is also set to 1 here, though it is not shrunk before.
                scaleCustom = new Vector3(1f, 1f, 1f);
                huy = true;
            }
            transform.localScale = scaleCustom;
        }
    }
}
