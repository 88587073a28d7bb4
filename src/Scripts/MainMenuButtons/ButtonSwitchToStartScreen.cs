/*
 * Unpauses the game, resets the stored weapon to 4 at level 1, then loads the Start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonSwitchToStartScreen : MonoBehaviour {

    public void ExitToStartScreen()
    {
        Manager.SetPauseOff();

        Statisctic.weapon = 4;
        Statisctic.weaponLevel = 1;

        SceneManager.LoadScene("Start");
    }
}
