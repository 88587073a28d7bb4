/*
 * Shows the return-to-start confirmation menu, hides the menu holder and moves focus to the
 * confirmation menu's default button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonExitToStartScreen : MonoBehaviour
{

    public GameObject confirmMenu, menuHolder, deafultSelectedButton;

    public void OpenConfirmMenu()
    {
        confirmMenu.SetActive(true);
        menuHolder.SetActive(false);

        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(deafultSelectedButton);
    }
}
