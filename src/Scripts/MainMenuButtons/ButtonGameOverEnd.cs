/*
 * Resets the stored weapon to 4 at level 1, then loads the Start scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonGameOverEnd : MonoBehaviour
{
    public void ExitToStartScreen()
    {
        Statisctic.weapon = 4;
        Statisctic.weaponLevel = 1;

        SceneManager.LoadScene("Start");
    }
}
