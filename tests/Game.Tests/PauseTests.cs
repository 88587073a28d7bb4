/*
 * Checks the in-level pause menu. The Start key pauses the game: it stops time, the player's
 * gravity and velocity, shows the menu and selects Resume. Resume or a second Start press undoes
 * this. Canvas wires the menu hierarchy while the canvas is inactive and activates it last.
 * Further tests cover the exit confirmation, either cancelled with Start or confirmed to load the
 * Start scene with Statisctic's weapon values reset, and the end-of-demo exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PauseTests
{
    // The level's canvas: IngameMenuCall, the pause menu under it (MainMenuCloser) with its resume and exit buttons, the exit confirmation.
    static IngameMenuCall Canvas(out GameObject menu, out GameObject confirm)
    {
        var canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        var call = canvas.AddComponent<IngameMenuCall>();
        menu = call.menuHolder = new GameObject("PauseMenu");
        menu.transform.parent = canvas.transform;
        menu.AddComponent<MainMenuCloser>();
        call.defaultSelectedButton = new GameObject("Resume");
        call.defaultSelectedButton.transform.parent = menu.transform;
        call.defaultSelectedButton.AddComponent<ButtonResumeGame>().menuHolder = menu;
        confirm = new GameObject("ExitConfirm");
        confirm.transform.parent = canvas.transform;
        confirm.SetActive(false);
        canvas.SetActive(true);
        return call;
    }

    [Fact]
    public void TheStartKeyPausesAndShowsTheMenuAndResumeOrTheStartKeyAgainGoOn()
    {
        Scene.Level("Level_Forest");
        var events = Scene.Make<EventSystem>("EventSystem");
        PlayerController player = Scene.Player();
        var call = Canvas(out GameObject menu, out _);
        Host.Frame();
        Assert.False(menu.activeSelf);

        // Paused by something else (a note being read): the Start key doesn't open the pause menu over it.
        Manager.SetPauseOn();
        Scene.StartKey();
        Assert.False(menu.activeSelf);
        Manager.SetPauseOff();

        // A falling velocity is set first, so the pause can be seen to zero it.
        player.rigidBody2D.velocity = new Vector2(0f, -3f);
        Scene.StartKey();
        Assert.True(Manager.GetPauseState() && menu.activeSelf);
        Assert.Same(call.defaultSelectedButton, events.currentSelectedGameObject);
        // Pausing sets the time scale, the gravity scale and the velocity all to zero.
        Assert.Equal((0f, 0f, Vector2.zero), (Time.timeScale, player.rigidBody2D.gravityScale, player.rigidBody2D.velocity));
        Vector3 at = player.transform.position;
        Host.Frame(10);
        // Ten frames while paused leave the position unchanged.
        Assert.Equal(at, player.transform.position);
        Assert.True(Cursor.visible);

        call.defaultSelectedButton.GetComponent<ButtonResumeGame>().ResumeGame();
        Assert.False(Manager.GetPauseState() || menu.activeSelf);
        // Resuming puts the time scale back to 1 and the player's gravity scale to 5.
        Assert.Equal((1f, 5f), (Time.timeScale, player.rigidBody2D.gravityScale));
        Host.Frame();
        // The cursor is shown while paused and hidden one frame after resuming.
        Assert.False(Cursor.visible);

        Scene.StartKey();
        Assert.True(Manager.GetPauseState() && menu.activeSelf);
        // A second Start press acts as Resume.
        Scene.StartKey();
        Assert.False(Manager.GetPauseState() || menu.activeSelf);
    }

    [Fact]
    public void ExitAsksToConfirmACancelKeepsTheLevelAndConfirmingUnpausesAndLoadsTheStartScreen()
    {
        Scene.Level("Level_Forest");
        Scene.Make<EventSystem>("EventSystem");
        Scene.Player();
        Canvas(out GameObject menu, out GameObject confirm);
        var exit = Scene.Make<ButtonExitToStartScreen>("Exit", b => { b.transform.parent = menu.transform; b.confirmMenu = confirm; b.menuHolder = menu; });
        Scene.Make<ButtonBackToMainMenu>("No", b => { b.transform.parent = confirm.transform; b.currentMenu = confirm; b.menuHolder = menu; });
        var yes = Scene.Make<ButtonSwitchToStartScreen>("Yes", b => b.transform.parent = confirm.transform);
        Host.Frame();
        Scene.StartKey();

        exit.OpenConfirmMenu();
        Assert.True(confirm.activeSelf && !menu.activeSelf);
        // Start inside the confirmation returns to the pause menu, the game stays paused and the
        // level stays loaded.
        Scene.StartKey();
        Assert.True(menu.activeSelf && !confirm.activeSelf && Manager.GetPauseState());
        Host.Frame();
        Assert.Equal("Level_Forest", Host.Scene);

        exit.OpenConfirmMenu();
        // Non-default weapon values are set first, so confirming can be seen to reset them to
        // weapon 4 at level 1.
        Statisctic.weapon = 9;
        Statisctic.weaponLevel = 3;
        // Confirming unpauses, restores a time scale of 1, and the Start scene is current after
        // one frame.
        yes.ExitToStartScreen();
        Host.Frame();
        Assert.False(Manager.GetPauseState());
        Assert.Equal((1f, 4, 1), (Time.timeScale, Statisctic.weapon, Statisctic.weaponLevel));
        Assert.Equal("Start", Host.Scene);
    }

    [Fact]
    public void EndOfDemoUnpausesAndReturnsToTheStartScreen()
    {
        Scene.Level("Level_Shaft");
        Scene.Player();
        var end = Scene.Make<EndOfDemo>("EndOfDemo");
        // The game is paused first, so EndOfDemo's exit can be seen to clear the pause.
        Manager.SetPauseOn();

        end.ExitToStartScreen();
        Host.Frame();
        Assert.False(Manager.GetPauseState());
        Assert.Equal("Start", Host.Scene);
    }
}
