/*
 * Disables the button while joystickSetup reports its settings as applied and re-enables it
 * otherwise. This is checked every frame, and interactable is written only on a change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonApplySettingsJoystick : MonoBehaviour {

    public Button button;
    public JoystickSetup joystickSetup;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (joystickSetup.settingsApplied)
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
