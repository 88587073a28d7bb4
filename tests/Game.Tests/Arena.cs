using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The host's part for fights: a level with its camera at the origin, the player as the enemies find it, prefabs.
static class Arena
{
    /// <summary>
    /// PlayerLayer 11 and GroundLayer 8 give Mask 2048 | 256 = 2304.
    /// </summary>
    public const int GroundLayer = 8, PlayerLayer = 11, Mask = (1 << PlayerLayer) | (1 << GroundLayer);

    // Scene.Player() held at `at`; its root is the "Player"-tagged hitbox (a trigger box 1x2) with Health + HealthChild,
    // where hit.transform (the body's), the colliders met and Manager.player lead the enemies' shots.
    public static Health Player(Vector3 at)
    {
        Scene.Level("Level_Forest");
        Manager.difficulty = 1;
        Spawned.all.Clear();
        // The MainCamera tag is what Camera.main finds; z -10 puts the camera in front of the
        // level at z 0.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
        PlayerController player = Scene.Player();
        player.transform.position = at;
        // FreezeAll keeps physics from moving the player off `at`.
        player.rigidBody2D.constraints = RigidbodyConstraints2D.FreezeAll;
        player.groundCollider.enabled = false;
        GameObject go = player.gameObject;
        go.tag = "Player";
        go.layer = PlayerLayer;
        var box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(1f, 2f);
        Health h = go.AddComponent<Health>();
        h.customNormalHealth = h.healthMax = 10000;
        go.AddComponent<HealthChild>();
        // One frame lets the components added above start before the caller acts.
        Host.Frame();
        return h;
    }

    // A prefab (an asset, not in the scene) with a sprite, a Spawned marker and T, its inspector fields set.
    public static GameObject Prefab<T>(string name, Action<T> inspector = null) where T : Component
    {
        GameObject go = Host.Prefab(name);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Spawned>();
        T c = go.AddComponent<T>();
        // Without an inspector, T keeps its defaults.
        inspector?.Invoke(c);
        return go;
    }

    // A thing that flies: a prefab with a body without gravity and a small trigger circle.
    public static GameObject Flying<T>(string name, Action<T> inspector = null) where T : Component
    {
        GameObject go = Prefab(name, inspector);
        // With no gravity the body moves only by the velocity it is given.
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        var circle = go.AddComponent<CircleCollider2D>();
        circle.radius = 0.2f;
        circle.isTrigger = true;
        return go;
    }

    // Health and EnemyHealth (its lists empty as the inspector leaves them).
    public static Health Mortal(GameObject go, int health, GameObject corpses = null)
    {
        Health h = go.AddComponent<Health>();
        h.customNormalHealth = health;
        var e = go.AddComponent<EnemyHealth>();
        e.corpses = corpses;
        e.notDestroyingObject = new GameObject[0];
        e.listOfTagsToChangeAfterDeath = new List<Transform>();
        return h;
    }

    public static GameObject Sound()
    {
        GameObject go = Prefab<SelfDestroySound>("Sound");
        go.AddComponent<AudioSource>();
        return go;
    }

    /// <summary>
    /// 22050 samples at 44100 Hz in one channel make a half-second clip.
    /// </summary>
    public static AudioClip Sfx() { return AudioClip.Create("clip", 22050, 1, 44100, false); }

    public static Transform Child(Component parent, string name, float x = 0f, float y = 0f)
    {
        var go = new GameObject(name);
        // The parent is set first so that x and y are taken relative to it.
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go.transform;
    }

    // A method that an animation clip's event calls, called as the clip would.
    public static void ClipEvent(object behaviour, string method)
    {
        // NonPublic reaches private event methods. Only parameterless methods can be called, and a
        // name that is not found makes GetMethod return null, so Invoke throws.
        behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(behaviour, null);
    }

    public static List<GameObject> Live(string name)
    {
        // Unity's == makes destroyed objects equal null, so they are skipped; StartsWith also
        // matches the "(Clone)" names of copies.
        return Spawned.all.Where(go => go != null && go.name.StartsWith(name)).ToList();
    }

    public static void FrameUntil(Func<bool> done, int max = 500)
    {
        // This stops after max frames without failing, so the caller must assert afterwards; a
        // condition that is already true runs no frame.
        for (int i = 0; i < max && !done(); i++) Host.Frame();
    }

    // Positions compared within a distance.
    public class Near : IEqualityComparer<Vector2>
    {
        readonly float d;
        public Near(float d) { this.d = d; }
        public bool Equals(Vector2 a, Vector2 b) { return (a - b).magnitude <= d; }
        /// <summary>
        /// Every vector hashes alike, so hashed sets and dictionaries compare every pair with
        /// Equals.
        /// </summary>
        public int GetHashCode(Vector2 v) { return 0; }
    }
}
