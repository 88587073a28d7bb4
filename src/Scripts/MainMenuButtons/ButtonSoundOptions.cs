/*
 * Opens the sound settings menu in place of the menu holder and moves focus to its default button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSoundOptions : MonoBehaviour {

    public GameObject soundConfigMenu, menuHolder, deafultSelectedButton;

	public void OpenSoundConfigMenu()
    {
        soundConfigMenu.SetActive(true);
        menuHolder.SetActive(false);

        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(deafultSelectedButton);
    }
}
