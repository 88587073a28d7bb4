/*
 * Closes the current submenu, shows the menu holder and moves focus to its default button. This
 * happens either when BackToMainMenu is called or when the start key is pressed while the submenu
 * is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonBackToMainMenu : MonoBehaviour
{

    public GameObject currentMenu, menuHolder, defaultSelectedButton;

    public void BackToMainMenu()
    {
        currentMenu.SetActive(false);
        menuHolder.SetActive(true);

        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(defaultSelectedButton);

    }

    void Update()
    {
        if (ControlManager.controlManager.GetKeyStart() && currentMenu.activeSelf)
        {
            menuHolder.SetActive(true);
            currentMenu.SetActive(false);

            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(defaultSelectedButton);
        }
    }
}
