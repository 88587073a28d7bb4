/*
 * Checks that the GameOver screen shows the cursor and selects its default button, and that the
 * button's exit sets weapon 4 at level 1 and loads the Start scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class GameOverTests
{
    [Fact]
    public void GameOverShowsTheCursorSelectsItsButtonWhichResetsTheWeaponAndLoadsTheStartScreen()
    {
        Scene.Level("Level_Forest");
        var events = Scene.Make<EventSystem>("EventSystem");
        // Hidden first, so the check after one frame shows GameOver turned it on.
        Cursor.visible = false;
        var end = new GameObject("ToStartScreen").AddComponent<ButtonGameOverEnd>();
        Scene.Make<GameOver>("GameOver", g => g.defaultSelectedButton = end.gameObject);
        Host.Frame();
        Assert.True(Cursor.visible);
        Assert.Same(end.gameObject, events.currentSelectedGameObject);

        Statisctic.weapon = 9;
        Statisctic.weaponLevel = 3;
        end.ExitToStartScreen();
        Host.Frame();
        Assert.Equal((4, 1), (Statisctic.weapon, Statisctic.weaponLevel));
        Assert.Equal("Start", Host.Scene);
    }
}
