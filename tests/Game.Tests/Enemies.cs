using System;
using System.Collections.Generic;
using UnityEngine;

// Enemies as a level holds them, for the enemy tests (J20-J23): the level with Camera.main and the player,
// enemies and their prefabs built the same way (Health, EnemyHealth, a hitbox with its HealthChild, the AI script).
static class Enemies
{
    /// <summary>
    /// Scene.Block and the hitboxes below use these layers, so layer masks built from them see the
    /// right objects.
    /// </summary>
    public const int GroundLayer = 8, PlayerLayer = 11, EnemyLayer = 16;

    // A level on that difficulty: Camera.main at (0, 0) (it sees x -8.9..8.9, y -5..5), a long floor (top at y -0.5,
    // GroundLayer), the player standing on it at playerX with a "Player"-tagged hitbox (PlayerLayer) holding a Health of
    // 100 and its HealthChild, which the returned Health counts; no points yet, the game unpaused.
    public static Health Level(int difficulty, float playerX = 0f)
    {
        Scene.Level("Level_Forest");
        Manager.difficulty = difficulty;
        // Points and the kill count are static and are cleared for each level.
        Manager.multiPoints = 1;
        Manager.NullPoints();
        Statisctic.enemiesKilled = 0;
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0f, 0f, -10f);
        Scene.Block(0f, -1f, 200f, 1f, GroundLayer);

        PlayerController player = Scene.Player();
        player.transform.position = new Vector3(playerX, 0f, 0f);
        var hitbox = new GameObject("PlayerHitbox") { tag = "Player", layer = PlayerLayer };
        hitbox.transform.parent = player.transform;
        hitbox.transform.localPosition = Vector3.zero;
        hitbox.AddComponent<BoxCollider2D>().isTrigger = true;
        hitbox.AddComponent<Rigidbody2D>().isKinematic = true; // its own body: a hit's transform is the hitbox
        Health health = hitbox.AddComponent<Health>();
        // The chained assignment gives the same health on every difficulty.
        health.healthMax = health.customNormalHealth = health.customEasyHealth = 100;
        hitbox.AddComponent<HealthChild>();
        return health;
    }

    // An enemy of the scene at `at`: a SpriteRenderer (what makes it visible), Health with `health` on every
    // difficulty, EnemyHealth, a child "Hitbox" tagged "Enemy" on EnemyLayer with a trigger BoxCollider2D and a
    // HealthChild (what bullets hit), and its script T; arrays and lists empty as the inspector leaves them; `inspector` sets T's fields (and adds parts) before Awake.
    public static T Enemy<T>(Vector3 at, int health, Action<T> inspector = null) where T : MonoBehaviour
    {
        var go = new GameObject(typeof(T).Name);
        // Kept inactive so the inspector's fields are set before Awake. SetActive(true) then wakes
        // the enemy.
        go.SetActive(false);
        go.transform.position = at;
        T script = Build(go, health, inspector);
        go.SetActive(true);
        return script;
    }

    // The same enemy as a prefab (an inactive asset) that spawners and corpses instantiate.
    public static GameObject Prefab<T>(string name, int health, Action<T> inspector = null) where T : MonoBehaviour
    {
        GameObject go = Host.Prefab(name);
        Build(go, health, inspector);
        return go;
    }

    // A prefab with only the parts T (with its fields) and `parts` (SpriteRenderer, AudioSource...): bullets, explosions, corpses.
    public static GameObject Thing<T>(string name, Action<T> inspector = null, params Type[] parts) where T : Component
    {
        GameObject go = Host.Prefab(name);
        foreach (Type part in parts) go.AddComponent(part);
        T thing = go.AddComponent<T>();
        inspector?.Invoke(thing);
        return go;
    }

    static T Build<T>(GameObject go, int health, Action<T> inspector) where T : MonoBehaviour
    {
        go.tag = "Enemy";
        go.layer = EnemyLayer;
        go.AddComponent<SpriteRenderer>();
        Health h = go.AddComponent<Health>();
        h.healthMax = h.customNormalHealth = h.customEasyHealth = health;
        EnemyHealth death = go.AddComponent<EnemyHealth>();
        // Empty instead of null, as the inspector leaves them.
        death.notDestroyingObject = new GameObject[0];
        death.listOfTagsToChangeAfterDeath = new List<Transform>();
        var hitbox = new GameObject("Hitbox") { tag = "Enemy", layer = EnemyLayer };
        hitbox.transform.parent = go.transform;
        hitbox.transform.localPosition = Vector3.zero;
        hitbox.AddComponent<BoxCollider2D>().isTrigger = true;
        hitbox.AddComponent<HealthChild>().health = h;
        // If T is one of the parts added above, that part is reused rather than added a second
        // time.
        T script = go.GetComponent<T>() ?? go.AddComponent<T>();
        inspector?.Invoke(script);
        return script;
    }

    // A plain child part of an enemy (a gun, a pointer, a spawn position) at that local position.
    public static Transform Part(Component owner, string name, float x = 0f, float y = 0f)
    {
        var go = new GameObject(name);
        go.transform.parent = owner.transform;
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go.transform;
    }

    // A player's bullet hitting the enemy's hitbox.
    public static void Shoot(Component enemy, int damage)
    {
        // Damage goes through the hitbox's HealthChild as a bullet's does, with the enemy's
        // position as the hit point.
        enemy.transform.Find("Hitbox").GetComponent<HealthChild>().Damage(damage, enemy.transform.position);
    }
}
