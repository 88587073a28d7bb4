using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootReadsTheSettingsFileAndLoadsTheStartScreen()
    {
        string dir = Scene.TempDir();
        // Right is left out, so it must keep its default D.
        File.WriteAllText(Path.Combine(dir, "Settings.ini"),
            "[Keyboard]\nUp=UpArrow\nJump=K\n[Gamepad]\nStart=JoystickButton9\nInverseX=True\n[Settings]\nLanguage=Русский\nSfxVolume=-20\n");
        var label = new GameObject("Label").AddComponent<SpriteRenderer>();
        var rus = new Sprite();

        Scene.Boot(dir);
        // The switch is made after Boot, so it starts with the language already read from the
        // file.
        Scene.Make<LabelLanguageSwitch>("Switch", s => { s.spRenderer = label; s.rus = rus; });
        Host.Frame();

        ControlManager c = ControlManager.controlManager;
        Assert.Equal(KeyCode.UpArrow, c.Up);
        Assert.Equal(KeyCode.K, c.Jump);
        Assert.Equal(KeyCode.D, c.Right);
        Assert.Equal(KeyCode.JoystickButton9, c.JoystickStart);
        Assert.True(c.inverseX);
        Assert.Equal("Нажмите клавишу", Languages.instance.GetLocalizedValue("PressKey"));
        Assert.True(c.masterMixer.GetFloat("SfxVolume", out float sfx) && sfx == -20f);
        Assert.Same(rus, label.sprite);
        Assert.Equal("Start", Host.Scene);
        // UnityEngine.Object converts to bool, true while not destroyed.
        Assert.True(c, "ControlManager survives the scene load");
    }

    [Fact]
    public void WithoutASettingsFileTheDefaultsAndEnglishAreTaken()
    {
        Scene.Boot(Scene.TempDir());

        ControlManager c = ControlManager.controlManager;
        // Expected keys in the order of the fields on the next line.
        Assert.Equal(new[] { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.Space, KeyCode.L, KeyCode.LeftControl, KeyCode.F },
            new[] { c.Up, c.Down, c.Left, c.Right, c.Jump, c.Fire, c.Stop, c.SwitchWeapon });
        Assert.True(c.inputTypeIsKeyboard);
        Assert.Equal("English", c.language);
        Assert.Equal("Press a key", Languages.instance.GetLocalizedValue("PressKey"));
        Assert.Equal("Start", Host.Scene);
    }

    [Fact]
    public void WhatSaveIniWroteIsWhatAFreshBootReads()
    {
        string dir = Scene.TempDir();
        Scene.Boot(dir);
        ControlManager c = ControlManager.controlManager;
        c.Fire = KeyCode.J;
        c.JoystickRight = "Axis3";
        c.inputTypeIsKeyboard = false;
        c.language = "Русский";
        c.masterMixer.SetFloat("MusicVolume", -30f);
        c.SaveIni();

        // A second boot in the same folder reads the file SaveIni wrote.
        Scene.Boot(dir);

        c = ControlManager.controlManager;
        Assert.Equal(KeyCode.J, c.Fire);
        Assert.Equal("Axis3", c.JoystickRight);
        Assert.False(c.inputTypeIsKeyboard);
        Assert.Equal("Русский", c.language);
        Assert.True(c.masterMixer.GetFloat("MusicVolume", out float music) && music == -30f);
    }

    [Fact]
    public void AnUnreadableValueFallsBackToItsDefault()
    {
        string dir = Scene.TempDir();
        // Each value is unreadable: a key name that is no KeyCode, a word that is no bool, a
        // language that is not offered.
        File.WriteAllText(Path.Combine(dir, "Settings.ini"), "[Keyboard]\nUp=NoSuchKey\n[Settings]\nInputTypeIsKeyboard=maybe\nLanguage=Klingon\n");

        Scene.Boot(dir);

        Assert.Equal(KeyCode.W, ControlManager.controlManager.Up);
        Assert.True(ControlManager.controlManager.inputTypeIsKeyboard);
        Assert.Equal("English", ControlManager.controlManager.language);
    }

    [Fact]
    public void GamepadAndEmulatedKeysAnswerThroughControlManager()
    {
        Scene.Boot(Scene.TempDir());
        ControlManager c = ControlManager.controlManager;
        c.inputTypeIsKeyboard = false;
        Host.Axis("Axis6", 1f);
        // On gamepad input Escape must not count as Start.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(c.GetKeyRight());
        Assert.False(c.GetKeyStart());

        // inverseX swaps left and right, so the same axis now reads as Left.
        c.inverseX = true;
        Assert.True(c.GetKeyLeft());
        Assert.False(c.GetKeyRight());

        c.inputTypeIsKeyboard = true;
        // The emulated flag answers Right on the keyboard without a key press.
        c.isKeyRightEmulated = true;
        Assert.True(c.GetKeyRight());
    }
}
