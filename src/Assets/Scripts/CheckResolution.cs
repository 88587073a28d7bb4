/*
 * Forces the window to 1152x648 in the current fullscreen mode, once in Start and once more on the
 * first LateUpdate.
 */
using UnityEngine;

public class CheckResolution : MonoBehaviour
{
    private bool changed;
    void Start()
    {
        Screen.SetResolution(1152, 648, Screen.fullScreen);
    }

    void LateUpdate()
    {
        if (changed)
            return;
        changed = true;
        Screen.SetResolution(1152 , 648, Screen.fullScreen);
    }
}
