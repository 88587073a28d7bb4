/*
 * Shows the end-of-level results by animating counters up to recorded totals, then loads the next
 * scene. Start reads the targets from Statisctic and Manager and blanks the texts. Update runs
 * time, then lives lost, then enemies killed, each in turn rising by speed per second to its
 * target, and counts points only after all three finish. LoadNext clears the player lock and lives
 * lost, then loads Statisctic.nextLevelName synchronously.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadNextLevel : MonoBehaviour {

    public SetText livesText;
    public SetText timeText;
    public SetText enemiesKilledText;
    public SetText pointsText;

    //------RESULTS--------//
    float livesCounterCurrent;
    float liveCounterMax;

    float timeCounterCurrent;
    float timeCounterMax;

    float enemiesKilledCurrent;
    float enemiesKilledMax;

    float pointsCurrent;
    float pointsMax;

    //----------------------//

    public float speed;

    public GameObject loadingScreen;
    public Image progressBarProgress;

    bool finished;
    bool isTimeFinished;
    bool isLivesFinished;
    bool isEnemiesKilledFinished;
    bool isPointsFinished;

    int livesLost;
    int timeSeconds;
    int enemiesKilled;
    int points;

    void Start() {
        DebugUI.timeCurrent = 0;
        //--Before Counters---//
        liveCounterMax = Statisctic.livesLost;
        timeCounterMax = Statisctic.timeT;
        enemiesKilledMax = Statisctic.enemiesKilled;
        pointsMax = Manager.GetPoints();

        livesText.SetNewText("");
        timeText.SetNewText("");
        enemiesKilledText.SetNewText("");
        pointsText.SetNewText("");
    }

    public void LoadNext() {

        Manager.isPlayerLocked = false;
        Statisctic.livesLost = 0;
        loadingScreen.SetActive(true);

        

        SceneManager.LoadScene(Statisctic.nextLevelName);
    }

    IEnumerator AsyncLoad(string _levelName) {
        AsyncOperation operation = SceneManager.LoadSceneAsync(_levelName, LoadSceneMode.Single);
        while (!operation.isDone) {
            // Unity reports loading progress only up to 0.9 before activation, so dividing by 0.9
            // lets the bar reach full.
            float progress = operation.progress / 0.9f;
            progressBarProgress.fillAmount = progress;
            yield return null;
        }
    }

    void CountLives() {
        livesCounterCurrent += speed * Time.deltaTime;
        // Clamping stops overshoot on a long frame; for example, max 3 with speed 10 and a 0.5 s
        // frame gives 5, which is shown as 3.
        if (livesCounterCurrent >= liveCounterMax) {
            isLivesFinished = true;
            livesCounterCurrent = liveCounterMax;
        }
        livesLost = (int)livesCounterCurrent;
        livesText.SetNewText(livesLost.ToString());
    }

    void CountKilledEnemies() {
        enemiesKilledCurrent += speed * Time.deltaTime;
        if (enemiesKilledCurrent >= enemiesKilledMax) {
            isEnemiesKilledFinished = true;
            enemiesKilledCurrent = enemiesKilledMax;
        }
        enemiesKilled = (int)enemiesKilledCurrent;
        enemiesKilledText.SetNewText(enemiesKilled.ToString());
    }

    void CountTime() {
        timeCounterCurrent += speed * Time.deltaTime;

        timeSeconds = (int)timeCounterCurrent;

        // Text is set before the clamp and again after it, so the final frame shows the exact
        // target rather than an overshoot.
        timeText.SetNewText(CountTime(timeSeconds));

        if (timeCounterCurrent >= timeCounterMax) {
            isTimeFinished = true;
            timeCounterCurrent = timeCounterMax;

            timeSeconds = (int)timeCounterCurrent;
            timeText.SetNewText(CountTime(timeSeconds));
        }
    }

    /// <summary>
    /// Each later counter needs every earlier flag set, so one counter advances per frame.
    /// </summary>
    void Counters() {
        if (!isTimeFinished) {
            CountTime();
        }
        if (isTimeFinished && !isLivesFinished) {
            CountLives();
        }
        if (isTimeFinished && isLivesFinished && !isEnemiesKilledFinished) {
            CountKilledEnemies();
        }
        if (isTimeFinished && isLivesFinished && isEnemiesKilledFinished) {
            finished = true;
        }
    }

    void CountPoints() {
        // Points rise a thousand times faster than the other counters; speed 5 adds 5000 per
        // second.
        pointsCurrent += speed * Time.deltaTime * 1000;
        if (pointsCurrent >= pointsMax) {
            isPointsFinished = true;
            pointsCurrent = pointsMax;
        }
        points = (int)pointsCurrent;
        pointsText.SetNewText(points.ToString());
    }


    void Update() {
        // Once the other counters finish, Update only advances points until they reach their
        // target, then does nothing.
        if (finished) {
            if (!isPointsFinished) {
                CountPoints();
            }
            return;
        }
        
        Counters();
    }

    /// <summary>
    /// Formats whole seconds as m:ss; 125 gives 2 and 5, shown as "2:05", and minutes are not
    /// capped.
    /// </summary>
    string CountTime(int _seconds) {
        int minutes = _seconds / 60;
        int seconds = _seconds - minutes * 60;

        return minutes + ":" + seconds.ToString("00");
    }


}
