using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// On a prefab: every clone made of it is listed in order, so that a test finds what the scripts spawned.
public class Spawned : MonoBehaviour
{
    /// <summary>
    /// The list is static and shared by every test, which this assembly runs one at a time. It is
    /// never cleared here, so Of skips destroyed clones (they compare equal to null) and clones of
    /// other prefabs by their "(Clone)" name.
    /// </summary>
    public static readonly List<GameObject> all = new List<GameObject>();

    void Awake() { all.Add(gameObject); }

    // The live clones of that prefab.
    public static IEnumerable<GameObject> Of(string prefab) { return all.Where(go => go != null && go.name == prefab + "(Clone)"); }
    public static int Count(string prefab) { return Of(prefab).Count(); }
}

// The host's part: objects made as a scene would hold them, their inspector fields set before Awake.
static class Scene
{
    /// <summary>
    /// This is the Assets folder beside the test binaries, from which Boot reads the language
    /// files.
    /// </summary>
    public static string Data { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }

    public static T Make<T>(string name, Action<T> inspector = null) where T : Component
    {
        var go = new GameObject(name);
        // The object starts inactive, so the component's Awake waits until the inspector has set
        // its fields. SetActive(true) then runs it. If inspector throws, the object stays
        // inactive.
        go.SetActive(false);
        T component = go.AddComponent<T>();
        inspector?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    // A fresh host and the boot scene: ControlManager, Languages and LoadStart, reading settings from dataPath.
    public static void Boot(string dataPath)
    {
        // Game statics are set back here so that no earlier test's values carry over.
        Host.Reset();
        ControlManager.controlManager = null;
        Languages.instance = null;
        Manager.isPlayerLocked = false;
        ChasePlayerCamera.inAction = false;
        Manager.difficulty = 1;
        // DataPath is set before LoadStart is made, since LoadStart reads its settings from here.
        Host.DataPath = dataPath;
        var controls = Make<ControlManager>("ControlManager", c => c.masterMixer = new AudioMixer());
        var languages = Make<Languages>("Languages", l =>
        {
            l.defaultLanguage = new TextAsset(File.ReadAllText(Path.Combine(Data, "Languages/English/UI_text.xml")));
            l.russianLanguage = new TextAsset(File.ReadAllText(Path.Combine(Data, "Languages/Russian/UI_text.xml")));
        });
        Make<LoadStart>("LoadStart", s => { s.controlManager = controls; s.languages = languages; });
        // Three frames give the boot objects time to run.
        Host.Frame(3);
    }

    // Boot, then a level scene loaded as the menus load it.
    public static void Level(string name)
    {
        // A new empty directory each time means no settings saved by another test are read.
        Boot(TempDir());
        UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        // LoadScene completes on the next frame, so one frame runs before the level's objects
        // exist.
        Host.Frame();
    }

    // The project's layers. Its physics settings (the layer collision matrix) let the player's ground collider stand on
    // the ground and on jump-through platforms while on layer 10, and pass through the platforms on layer 13.
    public const int GroundLayer = 8, PlatformLayer = 9, PlayerGroundLayer = 10, JumpThroughLayer = 13;

    // Ground, a wall or a jump-through platform: a box collider centred on (x, y).
    public static BoxCollider2D Block(float x, float y, float width, float height, int layer = GroundLayer)
    {
        var go = new GameObject(layer == PlatformLayer ? "Platform" : "Ground") { layer = layer };
        go.transform.position = new Vector3(x, y, 0f);
        var box = go.AddComponent<BoxCollider2D>();
        // The box is centred on (x, y), so its top is at y + height / 2.
        box.size = new Vector2(width, height);
        return box;
    }

    // The level's player as the level holds it: PlayerController with its Rigidbody2D and its parts, its ground collider
    // (feet 0.5 below its position) with the GroundDetector, PlayerDifficulty, LookAtArrows on the armed body with its
    // pointer and the pointer's positions; the game unpaused.
    public static PlayerController Player()
    {
        // Colliders on layer 13 pass through platforms on layer 9. This setting is global to
        // Physics2D.
        Physics2D.IgnoreLayerCollision(JumpThroughLayer, PlatformLayer, true);
        var player = Make<PlayerController>("Player", c =>
        {
            GameObject Part(string name, Transform parent = null) { var go = new GameObject(name); go.transform.parent = parent ?? c.transform; return go; }
            c.tag = "Player";
            c.gameObject.AddComponent<Rigidbody2D>().gravityScale = 5f;
            c.jumpPower = 20f; c.delayAfterJumpOffMax = 0.3f; c.armedBodyMovingHeight = 0.0625f; c.armedBodyMovingHeightTimeMax = 0.1f;
            c.armedBody = Part("ArmedBody").transform;
            c.standCollider = Part("Stand"); c.sitCollider = Part("Sit"); c.jumpCollider = Part("Jump"); c.sitPositionAsTarget = Part("SitTarget");
            c.sitCollider.SetActive(false); c.jumpCollider.SetActive(false);
            GameObject ground = Part("Ground");
            // At local y -0.4 with height 0.2, the box's bottom is 0.5 below the player, at the
            // feet.
            ground.layer = PlayerGroundLayer; ground.transform.localPosition = new Vector3(0f, -0.4f, 0f);
            c.groundCollider = ground.AddComponent<BoxCollider2D>();
            c.groundCollider.size = new Vector2(0.5f, 0.2f);
            c.groundDetectorScript = ground.AddComponent<GroundDetector>();
            c.groundDetectorScript.groundLayerAll = (1 << GroundLayer) | (1 << PlatformLayer);
            c.groundDetectorScript.nonJumpableLayer = 1 << GroundLayer;
            c.groundDetectorScript.jumpableLayer = 1 << PlatformLayer;
            c.legsSpriteRenderer = Part("Legs").AddComponent<SpriteRenderer>();
            c.animLegs = c.legsSpriteRenderer.gameObject.AddComponent<Animator>();
            c.bodyUntargetedSpriteRenderer = Part("Body").AddComponent<SpriteRenderer>();
            c.animBodyNotTargeted = c.bodyUntargetedSpriteRenderer.gameObject.AddComponent<Animator>();
            var difficulty = c.gameObject.AddComponent<PlayerDifficulty>();
            difficulty.playerController = c; difficulty.easySpeed = 250f; difficulty.normalSpeed = 300f; difficulty.hardSpeed = 350f;

            var arrows = c.armedBody.gameObject.AddComponent<LookAtArrows>();
            arrows.playerController = c; arrows.groundDetectorScript = c.groundDetectorScript;
            arrows.spRenderer = c.armedBody.gameObject.AddComponent<SpriteRenderer>();
            arrows.animArmedBody = c.armedBody.gameObject.AddComponent<Animator>();
            Transform Point(string name, float x, float y, float degrees)
            {
                Transform t = Part(name, c.armedBody).transform;
                t.localPosition = new Vector3(x, y, 0f); t.localEulerAngles = new Vector3(0f, 0f, degrees);
                return t;
            }
            arrows.pointer = Point("Pointer", 0.5f, 0f, 0f);
            arrows.pointer0 = Point("Pointer0", 0.5f, 0f, 0f);
            arrows.pointer45 = Point("Pointer45", 0.4f, 0.4f, 45f);
            arrows.pointer90 = Point("Pointer90", 0f, 0.6f, 90f);
            arrows.pointerMinus45 = Point("PointerMinus45", 0.4f, -0.4f, -45f);
            arrows.pointerMinus90 = Point("PointerMinus90", 0f, -0.6f, -90f);
            arrows.pointerSit = Point("PointerSit", 0.5f, -0.5f, 0f);
            arrows.pointerJump = Point("PointerJump", 0.5f, 0.2f, 0f);
        });
        Manager.SetPauseOff();
        return player;
    }

    // Holds a key for that many frames.
    public static void Hold(KeyCode key, int frames)
    {
        // The release comes after the last held frame, so a following Hold presses its key on the
        // same frame.
        Host.Press(key);
        Host.Frame(frames);
        Host.Release(key);
    }

    // Holds the Start key (Escape on the keyboard) for one frame.
    public static void StartKey()
    {
        Hold(KeyCode.Escape, 1);
    }

    public static string TempDir()
    {
        // A GUID in N form (32 hex digits) makes the name unique per call.
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }
}
