/*
 * Each frame, waits until both ControlManager and Languages report loaded, then starts loading the
 * Start scene asynchronously and disables itself so this happens once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadStart : MonoBehaviour {

    public ControlManager controlManager;
    public Languages languages;

	void Update () {
        if (controlManager.isLoaded == true)
        {
            if (languages.isLoaded == true)
            {
                SceneManager.LoadSceneAsync("Start", LoadSceneMode.Single);
                enabled = false;
            }
        }
	}


}
