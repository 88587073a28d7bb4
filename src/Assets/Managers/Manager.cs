/*
 * Static hub for global game state: shared references to the player, camera, audio and UI objects,
 * difficulty values, the points total and the pause flag. Point awards are scaled by multiPoints
 * and add a life whenever the total reaches the next threshold. Pause freezes time scale and the
 * player's rigidbody. Spawn creates a named prefab from Resources facing a given direction.
 */
using UnityEngine;

public class Manager : MonoBehaviour
{
    public static ActionQueue actionQueue;
    public static RegistratorMessage playerMessage;
    public static RegistratorNote playerNote;
    public static RegistratorDisplay playerDisplay;
    public static DialogueWindow dialogueWindow;

    public static bool isPlayerLocked;
    private static bool pause;

    public static Camera mainCamera;
    public static GameObject player;
    public static PlayerController playerController;
    public static PlayerWeapon playerWeapon;
    public static Health playerHealth;

    public static GlobalAudio globalAudio;
    public static GlobalAudio globalAudio2;
    public static WeaponAvatar weaponAvatar;

    public static int[] weaponBank;
    public static string levelName;

    //Difficulty
    public enum Difficulty { Easy, Normal, Hard }
    public static int difficulty = Difficult.normal;
    public static int multiPoints = 1;
    public static int lives = -1;
    public static int defaultLivesEasy = 24;
    public static int defaultLivesNormal = 16;
    public static int defaultLivesHard = 8;
    public static float multiWeapon = 1f;

    //Points
    private static int points;
    private static int nextLevelOfPoints = 20000;
    private static int pointsIncrement = 20000;

    public static void AddPoints(int _points)
    {
        points += _points * multiPoints;
        // Counts a kill for the results screen; AddPointsNotAsEnemy is the same without this step.
        Statisctic.enemiesKilled++;

        // At most one extra life is granted per call; from 19000, a 50000 award moves the
        // threshold only from 20000 to 40000.
        if (points >= nextLevelOfPoints)
        {
            nextLevelOfPoints += pointsIncrement;
            lives++;
            playerController.GetComponent<PlayerHealth>().lives = lives;
            playerController.GetComponent<PlayerBonus>().PlayLevelUp();
        }
    }

    public static void AddPointsNotAsEnemy(int _points)
    {
        points += _points * multiPoints;

        if (points >= nextLevelOfPoints)
        {
            nextLevelOfPoints += pointsIncrement;
            lives++;
            playerController.GetComponent<PlayerHealth>().lives = lives;
            playerController.GetComponent<PlayerBonus>().PlayLevelUp();
        }
    }

    public static void NullPoints()
    {
        // The threshold resets to one increment, so the first bonus life again comes at 20000
        // points.
        nextLevelOfPoints = pointsIncrement;
        points = 0;
        lives = -1;
    }

    public static int GetPoints()
    {
        return points;
    }

    //Pause
    public static void SetPauseOn()
    {
        Time.timeScale = 0f;
        pause = true;
        // Zeroing gravity and velocity holds the player still; SetPauseOff restores a gravity of 5
        // but not the velocity.
        playerController.rigidBody2D.gravityScale = 0f;
        playerController.rigidBody2D.velocity = Vector3.zero;
    }

    public static void SetPauseOff()
    {
        Time.timeScale = 1f;
        pause = false;
        playerController.rigidBody2D.gravityScale = 5f;
    }

    public static bool GetPauseState()
    {
        return pause;
    }

    //Spawning from Resources
    public static void Spawn(string _prefabName, Vector3 _pos, int _lookDir, bool _aggr)
    {
        GameObject spawned = Instantiate(Resources.Load(_prefabName), _pos, Quaternion.identity) as GameObject;
        // _lookDir becomes the x scale, so 1 keeps the prefab's facing and -1 mirrors it.
        spawned.transform.localScale = new Vector3(_lookDir, 1, 1);

        if (_aggr)
        {
            spawned.GetComponent<AI_basic>().aggred = true;
        }
    }
}
