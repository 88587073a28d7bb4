/*
 * Quits the application; in the editor this call has no effect.
 */
using UnityEngine;

public class ButtonExitGameConfirmed : MonoBehaviour
{

    public void ExitGame()
    {
        Application.Quit();
    }
}
