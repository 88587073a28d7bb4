/*
 * Loads the forest level in two steps. The first Update after StartNewGame activates the loading
 * screen, and the next Update loads the scene, so the screen gets a frame to appear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonStartGame : MonoBehaviour {

    public GameObject loadingScreen;

    bool isLoadingScreenSet;
    bool needChangeLevel;

    public void StartNewGame()
    {
        needChangeLevel = true;
    }

    private void Update()
    {
        if (needChangeLevel)
        {
            if (isLoadingScreenSet)
            {
                SceneManager.LoadScene("Level_Forest");
            }
            else
            {
                loadingScreen.SetActive(true);
                isLoadingScreenSet = true;
            }
        }
    }
}
