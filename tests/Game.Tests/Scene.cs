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

    // Boot, then a level scene loaded as the menus load it.
    public static void Level(string name)
    {
        Boot(TempDir());
        UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        Host.Frame();
    }

    // The level's player as the level holds it: PlayerController with its Rigidbody2D and its parts; the game unpaused.
    public static PlayerController Player()
    {
        var player = Make<PlayerController>("Player", c =>
        {
            GameObject Part(string name) { var go = new GameObject(name); go.transform.parent = c.transform; return go; }
            c.gameObject.AddComponent<Rigidbody2D>().gravityScale = 5f;
            c.armedBody = Part("ArmedBody").transform;
            c.standCollider = Part("Stand"); c.sitCollider = Part("Sit"); c.jumpCollider = Part("Jump"); c.sitPositionAsTarget = Part("SitTarget");
            GameObject ground = Part("Ground");
            c.groundCollider = ground.AddComponent<BoxCollider2D>();
            c.groundDetectorScript = ground.AddComponent<GroundDetector>();
            c.legsSpriteRenderer = Part("Legs").AddComponent<SpriteRenderer>();
            c.animLegs = c.legsSpriteRenderer.gameObject.AddComponent<Animator>();
            c.bodyUntargetedSpriteRenderer = Part("Body").AddComponent<SpriteRenderer>();
            c.animBodyNotTargeted = c.bodyUntargetedSpriteRenderer.gameObject.AddComponent<Animator>();
        });
        Manager.SetPauseOff();
        return player;
    }

    // Holds the Start key (Escape on the keyboard) for one frame.
    public static void StartKey()
    {
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Host.Release(KeyCode.Escape);
    }

    public static string TempDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }
}
