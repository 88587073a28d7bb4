using System;
using System.Collections.Generic;
using UnityEngine;

// The level parts that the hazard, decoration and tool tests share: Camera.main, the player's hitbox, counted prefabs.
static class HazardScene
{
    /// <summary>
    /// Floor puts blocks on Ground, and Hitbox puts the player on PlayerLayer.
    /// </summary>
    public const int Ground = 8, PlayerLayer = 9;

    // A level scene (normal difficulty) and its main camera at x.
    public static Camera Level(float x = 0f)
    {
        Scene.Level("Level_Base");
        Manager.difficulty = 1;
        // Spawned clones from an earlier test would otherwise be counted.
        Spawned.all.Clear();
        var cam = new GameObject("Main Camera");
        // The tag is what makes this camera Camera.main.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(x, 0f, -10f);
        return cam.AddComponent<Camera>();
    }

    // One of the player's hitboxes: "Player"-tagged on the player's layer, on a body held in place, its HealthChild
    // passing the damage to Health.
    public static Health Hitbox(Vector3 at, int health = 300)
    {
        return Scene.Make<Health>("PlayerHitbox", h =>
        {
            h.tag = "Player";
            h.gameObject.layer = PlayerLayer;
            h.transform.position = at;
            // All three healths are set, so the value holds whichever difficulty is read.
            h.healthMax = h.customNormalHealth = h.customEasyHealth = health;
            // Kinematic, so the hitbox is not moved by gravity or hits.
            h.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
            h.gameObject.AddComponent<BoxCollider2D>();
            h.gameObject.AddComponent<HealthChild>();
        });
    }

    /// <summary>
    /// A prefab with the given parts whose clones are counted through Spawned.
    /// </summary>
    public static GameObject Prefab(string name, params Type[] parts)
    {
        GameObject prefab = Host.Prefab(name);
        foreach (Type part in parts) prefab.AddComponent(part);
        prefab.AddComponent<Spawned>();
        return prefab;
    }

    public static GameObject Child(Component parent, string name, float x = 0f)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        // The child's position is set in world space, offset by x from the parent.
        go.transform.position = parent.transform.position + new Vector3(x, 0f, 0f);
        return go;
    }

    public static SpriteRenderer Sprite(Component c, float x = 0f)
    {
        // This moves the component's object to (x, 0, 0), dropping its old y and z.
        c.transform.position = new Vector3(x, 0f, 0f);
        return c.gameObject.AddComponent<SpriteRenderer>();
    }

    // Solid ground on its layer, its top at y = top.
    public static void Floor(float x, float top, float width)
    {
        // The block is 1 high, so its centre sits half below the top: top 0 gives centre -0.5.
        Scene.Block(x, top - 0.5f, width, 1f, Ground);
    }

    /// <summary>
    /// The length in samples at 44100 Hz: 0.5 s gives 22050.
    /// </summary>
    public static AudioClip Clip(float seconds) { return AudioClip.Create("clip", (int)(44100 * seconds), 1, 44100, false); }

    public static BoxCollider2D Box(GameObject go, float w = 1f, float h = 1f, bool trigger = true)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }
}
