/*
 * Opens the quit confirmation menu in place of the menu holder and moves controller focus to its
 * default button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonExitGame : MonoBehaviour
{

    public GameObject confirmMenu, menuHolder;
    public GameObject defaultSelectedButton;

    public void OpenConfirmMenu()
    {
        confirmMenu.SetActive(true);
        menuHolder.SetActive(false);

        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(defaultSelectedButton);
    }


}
