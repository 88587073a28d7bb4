/*
 * Sets the button text to the localized value of buttonName. This happens on Start, on enable once
 * Languages exists, and whenever ChangeLanguage is called after a switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonNameTranslated : MonoBehaviour {

    public Text buttonText;

    public string buttonName;

    void Start()
    {
        buttonText.text = Languages.instance.GetLocalizedValue(buttonName);
    }

    public void ChangeLanguage()
    {
        buttonText.text = Languages.instance.GetLocalizedValue(buttonName);
    }

    void OnEnable()
    {
        if (Languages.instance != null)
            buttonText.text = Languages.instance.GetLocalizedValue(buttonName);
    }
}
