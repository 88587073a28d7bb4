/*
 * When the player enters this trigger, it asks the main camera's ChangeScreenSize to change,
 * activates the block object and removes itself so it acts once.
 */
using UnityEngine;

public class ShaftAfterMidboss : MonoBehaviour
{
    public float newScreenSizeX;
    public float newScreenSizeY;
    public GameObject block;
    void Start()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            Camera.main.GetComponent<ChangeScreenSize>().Change(true);
            block.SetActive(true);
            Destroy(gameObject);
        }
    }
}
