/*
 * A difficulty button stores its difficulty in Manager, calls Statisctic.NullPlayerStats and shows
 * the loading screen. It then loads the level named by the linked menu asynchronously, filling a
 * progress bar every frame until the load is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DifficultySelect : MonoBehaviour
{
    public DifficultySelectMenu difficultySelectMenu;
    public int difficulty;
    public GameObject loadingScreen;
    public Image progressBarProgress;

    void Start()
    {

    }        

    public void LoadLevel()
    {
        Manager.difficulty = difficulty;
        Statisctic.NullPlayerStats();
        loadingScreen.SetActive(true);        
        StartCoroutine(AsyncLoad(difficultySelectMenu.levelName));
    }

    IEnumerator AsyncLoad(string _levelName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(_levelName, LoadSceneMode.Single);
        while (!operation.isDone)
        {
            // Unity reports loading progress only up to 0.9 before scene activation, so dividing
            // rescales it to 0–1; e.g. 0.45 fills half the bar.
            float progress = operation.progress / 0.9f;
            progressBarProgress.fillAmount = progress;            
            yield return null;
        }
    }
}
