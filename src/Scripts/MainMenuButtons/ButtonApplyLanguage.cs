/*
 * Applies the language picked in changeLanguage. If Languages loads its XML data, the listed
 * labels refresh, the choice becomes the current language and is saved through ControlManager, and
 * focus returns to the default button. If loading fails, a warning is shown instead; the warning
 * is hidden whenever this object starts or is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonApplyLanguage : MonoBehaviour
{
    public ButtonNameTranslated backButton, applyButton;
    public OutlinedTextTranslated txtChangeLanguage, txtPressForChange, txtError;

    public GameObject warningText, defaultSelectedButton;
    public Button button;
    public ChangeLanguage changeLanguage;

    void Start()
    {
        warningText.SetActive(false);
    }

    void OnEnable()
    {
        warningText.SetActive(false);
    }

    public void ChangeLanguageByApply()
    {
         if (Languages.instance.LoadXmlData(changeLanguage.GetLanguageName()) == true)
        {
            changeLanguage.changed = false;
            warningText.SetActive(false);

            backButton.ChangeLanguage();
            applyButton.ChangeLanguage();
            txtChangeLanguage.ChangeLanguage();
            txtPressForChange.ChangeLanguage();
            txtError.ChangeLanguage();

            Languages.instance.currentLanguage = changeLanguage.GetLanguageName();
            ControlManager.controlManager.SaveIni();

            // Clearing the selection first makes the next call take effect even if that button was
            // already selected.
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(defaultSelectedButton);
        }
        else
        {
            warningText.SetActive(true);
        }
    }
}
