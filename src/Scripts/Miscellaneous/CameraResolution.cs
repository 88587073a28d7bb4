/*
 * Fits the camera to a 16:9 viewport with black bars. The viewport is recomputed only when the
 * screen size differs from the last size handled. Outside the editor, the whole screen is cleared
 * to black before culling, so the area outside the viewport stays black.
 */
using UnityEngine;


[ExecuteInEditMode]
public class CameraResolution : MonoBehaviour
{
    private void RescaleCamera()
    {
        if (Screen.width == ScreenSizeX && Screen.height == ScreenSizeY)
        {
            return;
        }

        float targetaspect = 16.0f / 9.0f;

        float windowaspect = (float)Screen.width / (float)Screen.height;

        float scaleheight = windowaspect / targetaspect;

        Camera cam = GetComponent<Camera>();

        // Example: a 1920x1200 window gives 1.6/1.778 = 0.9, so the viewport height becomes 0.9
        // with y 0.05, leaving bars top and bottom. Wider windows take the else branch and get
        // side bars.
        if (scaleheight < 1.0f)
        {
            Rect rect = cam.rect;

            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;

            cam.rect = rect;
        }
        else
        {
            float scalewidth = 1.0f / scaleheight;

            Rect rect = cam.rect;

            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;

            cam.rect = rect;
        }

        ScreenSizeX = Screen.width;
        ScreenSizeY = Screen.height;
    }

    int ScreenSizeX = 0;
    int ScreenSizeY = 0;

    void OnPreCull()
    {
        if (Application.isEditor) return;
        // The full-screen rect is set only for the clear, then the letterboxed rect is put back.
        Rect wp = Camera.main.rect;
        Rect nr = new Rect(0, 0, 1, 1);

        Camera.main.rect = nr;

        GL.Clear(true, true, Color.black);

        Camera.main.rect = wp;
    }

    // Use this for initialization
    void Start()
    {
        RescaleCamera();
    }

    // Update is called once per frame
    void Update()
    {
        RescaleCamera();
    }
}
