/*
 * Returns from level select to the main menu holder and moves focus to the default button,
 * clearing the selection first so the new one registers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class LevelSelect : MonoBehaviour {

    public GameObject menuHolder;
    public GameObject currentMenu;

    public GameObject defaultSelectedButton;

    public void BackToMainMenu() {
        currentMenu.gameObject.SetActive(false);
        menuHolder.SetActive(true);

        EventSystem.current.SetSelectedGameObject(null);//Clearing the select
        EventSystem.current.SetSelectedGameObject(defaultSelectedButton);
    }
}
