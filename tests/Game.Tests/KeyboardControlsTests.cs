/*
 * Drives the options menu's keyboard page through a key assignment, a key clash, refused keys and
 * leaving without applying. Each test boots into a fresh temporary settings folder, so a later
 * Scene.Boot on the same folder reads only what that test saved. ControlManager keeps two copies
 * of each key: the ...Temp value is the pending choice and the plain value is the live binding,
 * which changes only on apply. Click must run before Hit, because the menu only takes a key while
 * it is waiting for one.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KeyboardControlsTests
{
    /// <summary>
    /// Set by Open and shared by Click and the assertions, so Open must run first in each test.
    /// </summary>
    MenuScript menu;
    ControlManager c;

    void Open(string dir)
    {
        Scene.Boot(dir);
        OptionsMenu.Make();
        menu = OptionsMenu.Keyboard();
        c = ControlManager.controlManager;
        Host.Frame();
    }

    // The key button's onClick: it hands its Text over and starts waiting for a key.
    void Click(string button, string keyName)
    {
        menu.SendText(OptionsMenu.Key(menu, button));
        menu.StartAssignment(keyName);
        Host.Frame();
    }

    /// <summary>
    /// The key stays held for three frames so the waiting menu sees it, and it is released
    /// afterwards so it does not leak into the next step.
    /// </summary>
    void Hit(KeyCode key)
    {
        Host.Press(key);
        Host.Frame(3);
        Host.Release(key);
    }

    [Fact]
    public void AKeyAssignedAndAppliedIsWhatTheNextBootReads()
    {
        string dir = Scene.TempDir();
        Open(dir);
        // These two buttons exist only so their interactable state can show whether there are
        // unapplied changes.
        var apply = Scene.Make<ButtonApplySettings>("Apply", b => { b.menuScript = menu; b.button = b.gameObject.AddComponent<Button>(); });
        var defaults = Scene.Make<ButtonDefaultKeysSettings>("Defaults", b => { b.menuScript = menu; b.button = b.gameObject.AddComponent<Button>(); });
        Text jump = OptionsMenu.Key(menu, "JumpKey");
        Assert.Equal("Space", jump.text);

        Click("JumpKey", "jump");
        Assert.Equal("Press a key", jump.text);
        Hit(KeyCode.K);

        Assert.Equal("K", jump.text);
        Assert.Equal(KeyCode.K, c.JumpTemp);
        // The pending Temp value already holds K while the live Jump binding stays Space until the
        // settings are applied.
        Assert.Equal(KeyCode.Space, c.Jump);
        Assert.True(apply.button.interactable && defaults.button.interactable);

        menu.ApplySettings();
        Host.Frame();
        Assert.False(apply.button.interactable || defaults.button.interactable);

        // Booting again from the same folder reads the saved file, so Jump now loads as K and the
        // untouched Right key keeps its default, D.
        Scene.Boot(dir);
        Assert.Equal(KeyCode.K, ControlManager.controlManager.Jump);
        Assert.Equal(KeyCode.D, ControlManager.controlManager.Right);
    }

    [Fact]
    public void AKeyInUseIsClearedToNoneWithAWarningUntilTheDefaultsAreSet()
    {
        Open(Scene.TempDir());
        Text[] warnings = OptionsMenu.Texts(8);
        Scene.Make<KeyBindingWarningText>("Warning", w =>
        {
            w.menuScript = menu;
            w.warningText0 = warnings[0]; w.warningText1 = warnings[1]; w.warningText2 = warnings[2]; w.warningText3 = warnings[3];
            w.warningText4 = warnings[4]; w.warningText5 = warnings[5]; w.warningText6 = warnings[6]; w.warningText7 = warnings[7];
            w.colorNormal = Color.white; w.colorMain = new Color(1f, 0f, 0f, 1f); w.colorTransparent = new Color(1f, 1f, 1f, 0f);
        });

        Click("JumpKey", "jump");
        Hit(KeyCode.D);

        Assert.Equal("D", OptionsMenu.Key(menu, "JumpKey").text);
        // D was already bound to Right, so giving it to Jump clears Right to None and lights that
        // key's warning text in colorMain.
        Assert.Equal("None", OptionsMenu.Key(menu, "RightKey").text);
        Assert.Equal(KeyCode.None, c.RightTemp);
        Assert.Equal(new Color(1f, 0f, 0f, 1f), warnings[5].color);
        Assert.Equal(Color.white, warnings[0].color);

        menu.SetDefaultKeys();
        Host.Frame();
        Assert.Equal("D", OptionsMenu.Key(menu, "RightKey").text);
        Assert.Equal("Space", OptionsMenu.Key(menu, "JumpKey").text);
        // The defaults restore both keys, and the warning fades to a fully transparent alpha.
        Assert.Equal(0f, warnings[5].color.a);
    }

    [Fact]
    public void EscapeAndAMouseClickAreRefusedAndTheKeyStays()
    {
        Open(Scene.TempDir());
        Text jump = OptionsMenu.Key(menu, "JumpKey");

        Click("JumpKey", "jump");
        Hit(KeyCode.Escape);
        Assert.Equal("Space", jump.text);
        Assert.True(menu.gameObject.activeSelf, "Escape while waiting does not leave the menu");

        Click("JumpKey", "jump");
        Hit(KeyCode.Mouse0);
        Assert.Equal("Space", jump.text);

        Assert.Equal(KeyCode.Space, c.JumpTemp);
        // Neither refused key changed anything, so the settings still count as applied.
        Assert.True(menu.settingsApplied);
    }

    [Fact]
    public void LeavingWithAnUnappliedChangeAsksAndDropsIt()
    {
        string dir = Scene.TempDir();
        Open(dir);
        Click("FireKey", "fire");
        Hit(KeyCode.J);

        // Escape while not waiting for a key, with an unapplied change, hides the menu and shows
        // the confirmation instead of leaving straight away.
        Hit(KeyCode.Escape);
        Assert.True(OptionsMenu.confirm.activeSelf);
        Assert.False(menu.gameObject.activeSelf);

        menu.BackToMainMenuUnapplied();
        Assert.True(OptionsMenu.holder.activeSelf);
        // Leaving unapplied drops the pending J, so both the Temp and the live Fire key fall back
        // to L, and the next boot reads L as well.
        Assert.Equal(KeyCode.L, c.FireTemp);
        Assert.Equal(KeyCode.L, c.Fire);

        Scene.Boot(dir);
        Assert.Equal(KeyCode.L, ControlManager.controlManager.Fire);
    }
}
