/*
 * Shows one localized string, looked up by textName, on a main Text and eight border Texts, so all
 * nine always show the same words.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutlinedTextTranslated : MonoBehaviour {

    public Text mainText;
    public Text borderText1;
    public Text borderText2;
    public Text borderText3;
    public Text borderText4;
    public Text borderText5;
    public Text borderText6;
    public Text borderText7;
    public Text borderText8;

    public string textName;

    void Start()
    {
        ChangeLanguage();
    }

    public void ChangeLanguage()
    {
        string text = Languages.instance.GetLocalizedValue(textName);
        mainText.text = text;
        borderText1.text = text;
        borderText2.text = text;
        borderText3.text = text;
        borderText4.text = text;
        borderText5.text = text;
        borderText6.text = text;
        borderText7.text = text;
        borderText8.text = text;
    }

    /// <summary>
    /// The lookup is skipped if Languages has no instance yet, and Start fills the text later.
    /// Re-enabling refreshes the text, so a language change made while it was hidden shows up.
    /// </summary>
    void OnEnable()
    {
        if (Languages.instance != null)
            ChangeLanguage();
    }
}
