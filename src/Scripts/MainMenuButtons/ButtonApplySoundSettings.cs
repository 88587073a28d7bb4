/*
 * Greys out the sound apply button while soundOptions.settingsApplied is true and makes it
 * clickable otherwise, checking every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonApplySoundSettings : MonoBehaviour {

    public Button button;
    public SoundOptions soundOptions;

    // Update is called once per frame
    void Update () {
        if (soundOptions.settingsApplied)
        {
            if (button.interactable)
            {
                button.interactable = false;
            }
        }
        else
        {
            if (!button.interactable)
            {
                button.interactable = true;
            }
        }
    }
}
