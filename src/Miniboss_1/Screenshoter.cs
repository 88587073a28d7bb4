/*
 * Saves a numbered PNG screenshot each time the object's x position reaches the next checkpoint.
 * After each shot, the checkpoint moves lenghtToScreen ahead of where that shot was taken.
 */
using UnityEngine;

public class Screenshoter : MonoBehaviour
{
    int numbersOfScreens;
    public float lenghtToScreen;
    float nextPointToScreen;
    void Start()
    {
        // Setting the checkpoint to the starting x makes the first Update capture at once.
        nextPointToScreen = transform.position.x;
    }
    void TakeScreenShot()
    {
        ScreenCapture.CaptureScreenshot("Screenshot " + numbersOfScreens.ToString() + ".png");
        numbersOfScreens++;
        nextPointToScreen = transform.position.x + lenghtToScreen;
        Debug.Log("screen " + numbersOfScreens.ToString() + "saved");
    }
    void Update()
    {
        if(transform.position.x >= nextPointToScreen)
        {
            TakeScreenShot();
        }
    }
}
