using System;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part: objects made as a scene would hold them, their inspector fields set before Awake.
static class Scene
{
    public static string Data { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }

    public static T Make<T>(string name, Action<T> inspector = null) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        T component = go.AddComponent<T>();
        inspector?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    // A fresh host and the boot scene: ControlManager, Languages and LoadStart, reading settings from dataPath.
    public static void Boot(string dataPath)
    {
        Host.Reset();
        ControlManager.controlManager = null;
        Languages.instance = null;
        Host.DataPath = dataPath;
        var controls = Make<ControlManager>("ControlManager", c => c.masterMixer = new AudioMixer());
        var languages = Make<Languages>("Languages", l =>
        {
            l.defaultLanguage = new TextAsset(File.ReadAllText(Path.Combine(Data, "Languages/English/UI_text.xml")));
            l.russianLanguage = new TextAsset(File.ReadAllText(Path.Combine(Data, "Languages/Russian/UI_text.xml")));
        });
        Make<LoadStart>("LoadStart", s => { s.controlManager = controls; s.languages = languages; });
        Host.Frame(3);
    }

    public static string TempDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }
}
