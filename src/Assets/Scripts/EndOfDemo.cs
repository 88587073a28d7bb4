/*
 * Turns pause off through Manager, then loads the scene named "Start".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class EndOfDemo : MonoBehaviour
{

    public void ExitToStartScreen()
    {
        Manager.SetPauseOff();
        SceneManager.LoadScene("Start");
    }
}
