/*
 * Unpauses the game through Manager and hides the pause menu holder.
 */
using UnityEngine;

public class ButtonResumeGame : MonoBehaviour {

    public GameObject menuHolder;

    public void ResumeGame()
    {
        Manager.SetPauseOff();
        menuHolder.SetActive(false);
    }
}
