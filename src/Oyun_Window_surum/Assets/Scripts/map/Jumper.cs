using UnityEngine;

public class Jumper : MonoBehaviour
{
    /// <summary>  Runnera z?plama g?c? verebilen objeler icin bu scripti kullan?yoruz.               
    /// Yani runnerlar bu objelere carpinca yukari z?playacaklar. 
    /// </summary>
    public float jumpPowerX;
    public float jumpPowerY;
    public float dirX;
    public bool changeMovingDirection;
    /// <summary> 
    /// Changing direction and force jump mustn't be true same time.  
    /// </summary>
    public bool forceJump;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // When changeMovingDirection is true it takes precedence, and the jump values including
        // forceJump are ignored.
        if (changeMovingDirection == true)
        {
            // Only objects with AI_Runner react. The trigger acts once, on enter.
            if (collision.GetComponent<AI_Runner>() != null)
            {
                collision.GetComponent<AI_Runner>().ChangeMovingDirection();
            }
        }
        else
        {
            if (collision.GetComponent<AI_Runner>() != null)
            {
                collision.GetComponent<AI_Runner>().Jump(jumpPowerX, jumpPowerY, dirX, forceJump);
            }
        }


    }
}
