/*
 * Opens the keyboard or joystick key configuration menu according to ControlManager's current
 * input type. The chosen menu is activated before SetTempControls is called on its MenuScript or
 * JoystickSetup. Focus then moves to the default button, and only after that is the menu holder
 * hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonKeyConfigMenu : MonoBehaviour {

    public GameObject keyConfigMenuKeyboard, keyConfigMenuJoystick, menuHolder;
    public GameObject defaultSelectedButton;

    public void OpenKeyConfigMenu()
    {
        if (ControlManager.controlManager.inputTypeIsKeyboard)
        {
            keyConfigMenuKeyboard.SetActive(true);
            keyConfigMenuKeyboard.GetComponent<MenuScript>().SetTempControls();
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(defaultSelectedButton);
        }
        else
        {
            keyConfigMenuJoystick.SetActive(true);
            keyConfigMenuJoystick.GetComponent<JoystickSetup>().SetTempControls();

            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(defaultSelectedButton);
        }

        menuHolder.SetActive(false);
    }
}
