/*
 * Keeps the camera at a fixed pixel-art resolution. It scales by the largest whole multiple that
 * fits the screen height and centres the view with a viewport rect. It does nothing while
 * ChangeScreenSize is changing or its big size is active.
 */
using UnityEngine;

public class PixelCamera : MonoBehaviour
{
    public ChangeScreenSize changeScreenSize;

    public int scaleCam = 1;
    public int referenceHeight = 216;
    public int referenceWidth = 384;
    public int pixelsPerUnit = 16;

    int renderWidth;
    int renderHeight;

    int actualWidth;
    int actualHeight;

    Camera cam;

    void Awake()
    {
        cam = GetComponent<Camera>();
    }
    void Update()
    {
        if (changeScreenSize.changing || changeScreenSize.bigSizeIsActive) return;

        renderWidth = referenceWidth * scaleCam;
        renderHeight = referenceHeight * scaleCam;

        // Integer division runs before the cast: with the defaults, 216 / 2 = 108, and 108 / 16
        // gives an orthographic size of 6.75.
        cam.orthographicSize = (float)(renderHeight / 2) / pixelsPerUnit;

        int multiplier = Mathf.FloorToInt(Screen.height / renderHeight);
        actualHeight = renderHeight * multiplier * scaleCam;
        actualWidth = renderWidth * multiplier * scaleCam;

        Rect temp = cam.rect;
        temp.width = (float)actualWidth / Screen.width;
        temp.height = (float)actualHeight / Screen.height;

        temp.x = (1.0f - temp.width) / 2.0f;
        temp.y = (1.0f - temp.height) / 2.0f;
        cam.rect = temp;
    }
}
