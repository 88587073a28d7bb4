/*
 * Keeps the apply button disabled while menuScript reports its settings as applied and enabled
 * otherwise. It checks every frame but writes interactable only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonApplySettings : MonoBehaviour
{

    public Animator applyAnimator;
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
