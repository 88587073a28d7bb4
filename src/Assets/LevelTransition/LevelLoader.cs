/*
 * Swaps the current menu for the difficulty menu, hands levelName to both DifficultySelectMenu and
 * Manager, and moves controller focus to the default button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class LevelLoader : MonoBehaviour {

    public string levelName;

    public GameObject loadingScreen;
    public GameObject currentMenu;
    public GameObject difficultyMenu;

    public GameObject defaultSelectedButton;

    public Image progressBarProgress;

    private void Start() {

    }

    public void LoadStartLevel() {
        currentMenu.SetActive(false);
        difficultyMenu.SetActive(true);
        difficultyMenu.GetComponent<DifficultySelectMenu>().levelName = levelName;
        Manager.levelName = levelName;
        // Clearing first makes the following selection register as a change.
        EventSystem.current.SetSelectedGameObject(null);//Clearing the select
        EventSystem.current.SetSelectedGameObject(defaultSelectedButton);
    }
}
