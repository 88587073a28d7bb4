/// <summary>
/// Static player state shared across scenes. NullPlayerStats resets it for a new game.
/// SavePlayerStats copies the level clock from DebugUI and loads the LevelTransition scene.
/// </summary>
public static class Statisctic
{
    //Carried from level to level
    public static int weapon = 4;
    /// <summary>
    /// Ranges from 1 to 3 and picks bullets[weaponLevel - 1] in PlayerShooter.
    /// </summary>
    public static int weaponLevel = 1;
    public static int enemiesKilled;

    //Carried to the level's results
    public static int livesLost;
    public static float timeT;
    public static string nextLevelName;

    //New game
    public static void NullPlayerStats()
    {
        weapon = 4;
        // Reset to the same starting values the fields are initialized with.
        weaponLevel = 1;
        enemiesKilled = 0;
        livesLost = 0;
        DebugUI.timeCurrent = 0;
        Manager.NullPoints();
    }

    //Level end
    public static void SavePlayerStats(string _levelName)
    {
        nextLevelName = _levelName;
        timeT = DebugUI.timeCurrent;
        UnityEngine.SceneManagement.SceneManager.LoadScene("LevelTransition");
    }
}
