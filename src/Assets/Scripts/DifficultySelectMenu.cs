/*
 * Returns from the difficulty menu to the main menu by hiding this menu, showing the holder and
 * moving UI selection to the default button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DifficultySelectMenu : MonoBehaviour
{
    public GameObject menuHolder;
    public GameObject currentMenu;
    public GameObject defaultSelectedButton;
    public string levelName;

    public void BackToMainMenu()
    {
        currentMenu.gameObject.SetActive(false);
        menuHolder.SetActive(true);
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(defaultSelectedButton);
    }    
}
