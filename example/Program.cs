// The start: plays the host's part for the boot scene (ControlManager, Languages, LoadStart), as Unity would
// load it, and prints what was loaded and the scene reached.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Each object is made inactive, its fields are filled, and only then is it switched on, so its
/// components wake with everything set; ControlManager.Awake calls masterMixer.SetFloat and needs
/// the mixer in place.
/// </summary>
class Program
{
    static void Main()
    {
        string data = Path.Combine(AppContext.BaseDirectory, "Assets");
        Host.DataPath = data;

        var settings = new GameObject("ControlManager");
        settings.SetActive(false);
        var controls = settings.AddComponent<ControlManager>();
        controls.masterMixer = new AudioMixer();

        var text = new GameObject("Languages");
        text.SetActive(false);
        var languages = text.AddComponent<Languages>();
        languages.defaultLanguage = new TextAsset(File.ReadAllText(Path.Combine(data, "Languages/English/UI_text.xml")));
        languages.russianLanguage = new TextAsset(File.ReadAllText(Path.Combine(data, "Languages/Russian/UI_text.xml")));

        var loader = new GameObject("LoadStart");
        loader.SetActive(false);
        var loadStart = loader.AddComponent<LoadStart>();
        loadStart.controlManager = controls;
        loadStart.languages = languages;

        // Switched on in set-up order: ControlManager, then Languages, then LoadStart.
        // ControlManager reads Settings.ini under Host.DataPath, which is set above.
        settings.SetActive(true);
        text.SetActive(true);
        loader.SetActive(true);
        // Runs frames until Host.Scene is "Start", for at most 100 frames; if the scene never
        // changes, the final line prints whatever scene was reached.
        for (int i = 0; i < 100 && Host.Scene != "Start"; i++)
            Host.Frame();

        // Reads through the static instance that Awake sets, which here is the one ControlManager
        // created above.
        ControlManager c = ControlManager.controlManager;
        Console.WriteLine("Language: " + c.language + " (PressKey: " + Languages.instance.GetLocalizedValue("PressKey") + ")");
        Console.WriteLine("Keys: Up " + c.Up + ", Down " + c.Down + ", Left " + c.Left + ", Right " + c.Right + ", Jump " + c.Jump
            + ", Fire " + c.Fire + ", Stop " + c.Stop + ", SwitchWeapon " + c.SwitchWeapon);
        Console.WriteLine("Input: " + (c.inputTypeIsKeyboard ? "keyboard" : "gamepad"));
        Console.WriteLine("Scene reached: " + Host.Scene);
    }
}
