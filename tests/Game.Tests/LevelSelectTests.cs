/*
 * Covers leaving the start menu: New Game shows its loading screen at once and loads the forest
 * level one frame later, and picking a level opens the difficulty menu, whose choice resets the
 * player's run and then loads that level.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LevelSelectTests
{
    [Fact]
    public void NewGameShowsTheLoadingScreenThenLoadsTheForestOnTheNextFrame()
    {
        Scene.Boot(Scene.TempDir());
        var loading = new GameObject("Loading");
        loading.SetActive(false);
        var newGame = Scene.Make<ButtonStartGame>("NewGame", b => b.loadingScreen = loading);
        Host.Frame();

        newGame.StartNewGame();
        // The loading screen is already shown, but the scene change waits for the following frame.
        Host.Frame();
        Assert.True(loading.activeSelf);
        Assert.Equal("Start", Host.Scene);

        Host.Frame();
        Assert.Equal("Level_Forest", Host.Scene);
    }

    [Fact]
    public void ALevelOpensTheDifficultyMenuAndTheChosenDifficultyStartsItAfresh()
    {
        Scene.Boot(Scene.TempDir());
        var events = Scene.Make<EventSystem>("EventSystem");
        var holder = new GameObject("MenuHolder");
        holder.SetActive(false);
        var levels = Scene.Make<LevelSelect>("LevelSelect", l => { l.menuHolder = holder; l.currentMenu = l.gameObject; l.defaultSelectedButton = holder; });
        var loading = new GameObject("Loading");
        loading.SetActive(false);
        var difficulty = Scene.Make<DifficultySelectMenu>("Difficulty", d => { d.menuHolder = levels.gameObject; d.currentMenu = d.gameObject; });
        difficulty.gameObject.SetActive(false);
        var hard = Scene.Make<DifficultySelect>("Hard", d => { d.difficultySelectMenu = difficulty; d.difficulty = 2; d.loadingScreen = loading; d.progressBarProgress = loading.AddComponent<UnityEngine.UI.Image>(); });
        var shaft = Scene.Make<LevelLoader>("Shaft", l => { l.levelName = "Level_Shaft"; l.currentMenu = levels.gameObject; l.difficultyMenu = difficulty.gameObject; l.defaultSelectedButton = hard.gameObject; });

        // Choosing a level hides the level list, opens the difficulty menu, stores the level name
        // in both the menu and Manager, and selects the hard button.
        shaft.LoadStartLevel();
        Assert.True(difficulty.gameObject.activeSelf && !levels.gameObject.activeSelf);
        Assert.Equal("Level_Shaft", difficulty.levelName);
        Assert.Equal("Level_Shaft", Manager.levelName);
        Assert.Same(hard.gameObject, events.currentSelectedGameObject);

        // Each menu's back action reactivates its menuHolder, which here steps back from
        // difficulty to levels to the main holder.
        difficulty.BackToMainMenu();
        Assert.True(levels.gameObject.activeSelf && !difficulty.gameObject.activeSelf);
        levels.BackToMainMenu();
        Assert.True(holder.activeSelf && !levels.gameObject.activeSelf);

        shaft.LoadStartLevel();
        // Leftover run state from an earlier game, so the check below shows that choosing a
        // difficulty resets it.
        Manager.difficulty = 1;
        Statisctic.weapon = 9;
        Statisctic.weaponLevel = 3;
        Statisctic.enemiesKilled = 12;
        Manager.NullPoints();
        Manager.AddPointsNotAsEnemy(500);
        hard.LoadLevel();
        Assert.True(loading.activeSelf);
        Assert.Equal(2, Manager.difficulty);
        // A fresh start: weapon 4 at level 1, with kills and points cleared, whatever the values
        // were before.
        Assert.Equal((4, 1, 0, 0), (Statisctic.weapon, Statisctic.weaponLevel, Statisctic.enemiesKilled, Manager.GetPoints()));

        // Like New Game, the level itself is loaded one frame after the loading screen appears.
        Host.Frame();
        Assert.Equal("Level_Shaft", Host.Scene);
    }
}
