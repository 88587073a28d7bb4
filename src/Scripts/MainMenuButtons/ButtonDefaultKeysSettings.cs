/*
 * Disables the default-keys button while menuScript reports its settings as applied and enables it
 * otherwise, updating interactable only when it changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDefaultKeysSettings : MonoBehaviour {

    public Button button;
    public MenuScript menuScript;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (menuScript.settingsApplied)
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
