/*
 * Fades a wall sprite and its cover out while the player is horizontally within lenghtToCamera of
 * the wall, and back in otherwise, changing alpha by fadeSpeed per second. The first time the
 * player comes close, the bullet-blocking object is switched off, and nothing here turns it on
 * again.
 */
using UnityEngine;

public class FadeWall : MonoBehaviour
{
    // Start is called before the first frame update
    public float lenghtToCamera;
    bool isWallVisible = true;
    public float fadeSpeed;

    public SpriteRenderer spRenderer;
    public SpriteRenderer cover;

    public GameObject bulletCollider;
    bool colliderIsActive = true;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (Mathf.Abs(transform.position.x - Manager.player.transform.position.x) < lenghtToCamera)
        {
            isWallVisible = false;
            // The flag makes SetActive(false) run only on the first close frame.
            if(colliderIsActive == true)
            {
                colliderIsActive = false;
                bulletCollider.SetActive(false);
            }
            
        }
        else
        {
            isWallVisible = true;
            
            
        }
        if (isWallVisible)
        {
            spRenderer.color =  new Color(1,1,1, spRenderer.color.a + fadeSpeed * Time.deltaTime);
            // The cover copies the sprite's alpha so both fade in step; e.g. fadeSpeed 2 takes a
            // fully opaque wall to clear in half a second.
            cover.color =  new Color(1,1,1, spRenderer.color.a);
            // Snapping to the end value keeps alpha from drifting past 1 here or below 0 in the
            // other branch.
            if(spRenderer.color.a >= 1)
            {
                cover.color= new Color(1,1,1,1);
                spRenderer.color= new Color(1,1,1,1);
            }
            
        }
        else
        {
            spRenderer.color = new Color(1,1,1, spRenderer.color.a - fadeSpeed * Time.deltaTime);
            cover.color = new Color(1,1,1, spRenderer.color.a);
            if (spRenderer.color.a <= 0)
            {
                cover.color = new Color(1, 1, 1, 0);
                spRenderer.color = new Color(1, 1, 1, 0);
            }
        }
        
        
    }
}
