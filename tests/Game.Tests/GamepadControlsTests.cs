/*
 * Gamepad binding tests. Open boots from a directory, builds the options menu and a JoystickSetup
 * panel wired to it, and switches to that panel from the keyboard panel. The tests then bind
 * buttons and axes through SendText and the StartBinding calls, feed keys and axes through Host,
 * and check key texts, ControlManager values and what a later boot from the same directory reads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamepadControlsTests
{
    JoystickSetup pad;
    ControlManager c;

    // The keyboard config panel is open; its "Gamepad" button switches to the gamepad panel.
    void Open(string dir)
    {
        Scene.Boot(dir);
        OptionsMenu.Make();
        MenuScript keyboard = OptionsMenu.Keyboard();
        pad = Scene.Make<JoystickSetup>("GamepadMenu", j =>
        {
            j.currentMenu = j.transform;
            j.menuHolder = OptionsMenu.holder;
            j.confirmChangesMenu = OptionsMenu.confirm;
            j.keyboardMenu = keyboard.gameObject;
            j.toggleX = new GameObject("InverseX").AddComponent<Toggle>();
            j.toggleY = new GameObject("InverseY").AddComponent<Toggle>();
            OptionsMenu.Keys(j.transform);
        });
        // Inactive until SwitchToJoystick, so switching panels is what turns it on.
        pad.gameObject.SetActive(false);
        keyboard.joystickMenu = pad.gameObject;
        c = ControlManager.controlManager;
        Host.Frame();
        keyboard.SwitchToJoystick();
        Host.Frame();
    }

    /// <summary>
    /// The key is held across two frames before its release.
    /// </summary>
    void Hit(KeyCode key)
    {
        Host.Press(key);
        Host.Frame(2);
        Host.Release(key);
    }

    [Fact]
    public void ButtonsAxesAndInversionAppliedAreWhatTheNextBootReads()
    {
        string dir = Scene.TempDir();
        Open(dir);
        var apply = Scene.Make<ButtonApplySettingsJoystick>("Apply", b => { b.joystickSetup = pad; b.button = b.gameObject.AddComponent<Button>(); });
        Assert.Equal("JoystickButton0", OptionsMenu.Key(pad, "JumpKey").text);

        // SendText picks the key text the binding writes to; it reads "Press a key" until input
        // comes.
        pad.SendText(OptionsMenu.Key(pad, "JumpKey"));
        pad.StartBindingButton("jump");
        Assert.Equal("Press a key", OptionsMenu.Key(pad, "JumpKey").text);
        Host.Frame();
        Hit(KeyCode.JoystickButton3);
        Assert.Equal("JoystickButton3", OptionsMenu.Key(pad, "JumpKey").text);

        pad.SendText(OptionsMenu.Key(pad, "RightKey"));
        // Axis6 already stands at 0.3 when binding starts, yet the test expects Axis4, the axis
        // pushed to 1 afterwards.
        Host.Axis("Axis6", 0.3f);
        pad.StartBindingAxes("right");
        Host.Frame();
        Host.Axis("Axis4", 1f);
        Host.Frame();
        Assert.Equal("Axis4", OptionsMenu.Key(pad, "RightKey").text);

        pad.toggleY.isOn = true;
        pad.SetYIversion(true);
        Host.Frame();
        // The apply button turns interactable on an unapplied change and off once ApplySettings
        // has run.
        Assert.True(apply.button.interactable);
        pad.ApplySettings();
        Host.Frame();
        Assert.False(apply.button.interactable);

        // Booting again from the same directory reads what was applied: button 3 for jump, Axis4
        // for right, inverted Y and gamepad input.
        Scene.Boot(dir);
        c = ControlManager.controlManager;
        Assert.Equal(KeyCode.JoystickButton3, c.JoystickJump);
        Assert.Equal("Axis4", c.JoystickRight);
        Assert.True(c.inverseY);
        Assert.False(c.inputTypeIsKeyboard);
        Host.Axis("Axis4", 1f);
        Assert.True(c.GetKeyRight());
    }

    [Fact]
    public void ADuplicateIsClearedEscapeCancelsAndLeavingUnappliedDropsTheChanges()
    {
        Open(Scene.TempDir());
        Text[] warnings = OptionsMenu.Texts(8);
        Scene.Make<KeyBindingWarningTextJoystick>("Warning", w =>
        {
            w.menuScript = pad;
            w.warningText0 = warnings[0]; w.warningText1 = warnings[1]; w.warningText2 = warnings[2]; w.warningText3 = warnings[3];
            w.warningText4 = warnings[4]; w.warningText5 = warnings[5]; w.warningText6 = warnings[6]; w.warningText7 = warnings[7];
            w.colorNormal = Color.white; w.colorMain = Color.white; w.colorTransparent = new Color(1f, 1f, 1f, 0f);
        });

        pad.SendText(OptionsMenu.Key(pad, "FireKey"));
        pad.StartBindingButton("fire");
        Host.Frame();
        // JoystickButton0 is Jump's button, so giving it to Fire clears Jump to None, in both the
        // text and the temporary value, and shows warning text 5.
        Hit(KeyCode.JoystickButton0);
        Host.Frame();
        Assert.Equal("None", OptionsMenu.Key(pad, "JumpKey").text);
        Assert.Equal(KeyCode.None, c.JoystickJumpTemp);
        Assert.Equal(1f, warnings[5].color.a);

        pad.SendText(OptionsMenu.Key(pad, "StopKey"));
        pad.StartBindingButton("stop");
        Host.Frame();
        // Escape while binding cancels it: Stop keeps JoystickButton4 and the panel stays open,
        // and a second Escape opens the confirm menu.
        Hit(KeyCode.Escape);
        Assert.Equal("JoystickButton4", OptionsMenu.Key(pad, "StopKey").text);
        Assert.True(pad.gameObject.activeSelf);

        Hit(KeyCode.Escape);
        Assert.True(OptionsMenu.confirm.activeSelf);
        // Leaving unapplied restores the temporary values: Jump back to button 0, Fire to button
        // 2, keyboard input.
        pad.BackToMainMenuUnapplied();
        Assert.Equal(KeyCode.JoystickButton0, c.JoystickJumpTemp);
        Assert.Equal(KeyCode.JoystickButton2, c.JoystickFireTemp);
        Assert.True(c.inputTypeIsKeyboardTemp);
    }
}
