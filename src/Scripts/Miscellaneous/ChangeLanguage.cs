/*
 * Tracks which entry of languagesList a selector button shows. Start maps Languages' current
 * language to an index. ChangeLanguageButton steps to the next entry, wrapping to 0, and sets
 * changed. OnEnable clears changed and redisplays the name once Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeLanguage : MonoBehaviour
{
    public Text buttonText;
    public string[] languagesList;
    public int currentLanguage;

    bool loaded;
    public bool changed;

    // Use this for initialization
    void Start()
    {
        currentLanguage = SelectLanguageNumber();
        buttonText.text = languagesList[currentLanguage];
        loaded = true;
    }

    /// <summary>
    /// Any name not matched falls back to index 0, so languagesList must list languages in the same
    /// order as these cases.
    /// </summary>
    int SelectLanguageNumber()
    {
        switch (Languages.instance.currentLanguage)
        {
            case "English":
                return 0;

            case "Русский":
                return 1;
            default:
                return 0;
        }
    }

    void OnEnable()
    {
        changed = false;

        if (loaded)
            buttonText.text = languagesList[currentLanguage];
    }

    public string GetLanguageName()
    {
        return languagesList[currentLanguage];
    }

    public void ChangeLanguageButton()
    {
        if (languagesList.Length == 0)
        {
            buttonText.text = "No languages";
            return;
        }

        changed = true;

        currentLanguage++;

        if (currentLanguage >= languagesList.Length)
        {
            currentLanguage = 0;
        }

        buttonText.text = languagesList[currentLanguage];
    }
}
