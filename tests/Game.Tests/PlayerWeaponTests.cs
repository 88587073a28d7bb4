/*
 * Tests the player's weapon chain in a built-up scene. Holding Fire spawns bullets whose hits
 * lower enemy health, picking up a dropped weapon changes the carried weapon and its level, and
 * enemy bullets drain the player's health and then lives. Gun, Drop, Player and Enemy build the
 * prefabs and scene objects each test needs. Spawned records every copy of a Drop prefab in one
 * static list, which Player empties, so tests read the drops in the order they spawned. Each test
 * calls Player first, then sets Statisctic.weapon, then advances time with Host.Frame and checks
 * state after fixed frame counts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerWeaponTests
{
    /// <summary>
    /// Bullet and floor masks are built as 1 &lt;&lt; layer from these numbers, so each mask
    /// selects exactly one of these layers.
    /// </summary>
    const int EnemyLayer = 8, MiscLayer = 9, FloorLayer = 10, PlayerLayer = 11;
    /// <summary>
    /// Player assigns these to WeaponLevelInfo's normal and transparent colors, so tests can
    /// compare the level images' colors against them.
    /// </summary>
    static readonly Color Shown = Color.white, Hidden = Color.clear;

    // Put on a prefab's root by the test to find its copies once spawned (the host's view of the scene).
    class Spawned : MonoBehaviour
    {
        /// <summary>
        /// Static and shared across tests: each entry is a spawned drop with Time.time at its
        /// Awake, so index 0 is the earliest drop.
        /// </summary>
        public static List<(GameObject go, float time)> all = new List<(GameObject, float)>();
        void Awake() { all.Add((gameObject, Time.time)); }
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // A player's bullet on its prefab: PlayerBulletRotateable with its sprite, hitting enemies, passing through Miscs.
    static void Bullet(GameObject go, int damage)
    {
        var b = go.AddComponent<PlayerBulletRotateable>();
        b.spriteRenderer = go.AddComponent<SpriteRenderer>();
        b.speed = 25f; b.maxLifeTime = 1f; b.damage = damage; b.sizeOfRaycastingShape = new Vector2(0.1f, 0.1f);
        b.layerMask = 1 << EnemyLayer; b.miscMask = 1 << MiscLayer;
    }

    // A weapon: its bullet at level 1, a PlayerDoubleBullet with two such bullets at levels 2 and 3.
    static Weapon Gun(float rate = 0.09f, int damage = 10)
    {
        GameObject single = Host.Prefab("Bullet"), twin = Host.Prefab("DoubleBullet");
        Bullet(single, damage);
        var d = twin.AddComponent<PlayerDoubleBullet>();
        d.bulletUp = Child(twin, "Up").transform; d.bulletDown = Child(twin, "Down").transform;
        d.bulletUp.localPosition = new Vector3(0f, 0.2f, 0f); d.bulletDown.localPosition = new Vector3(0f, -0.2f, 0f);
        Bullet(d.bulletUp.gameObject, damage); Bullet(d.bulletDown.gameObject, damage);
        // Bullets are indexed by weapon level minus one, so levels 2 and 3 share the twin prefab:
        // one level-2 shot fires two 10-damage bullets, 20 in all.
        return new Weapon { bullets = new[] { single, twin, twin }, rate = rate, recoilTime = 0.05f, avatar = new Sprite() };
    }

    // A dropped weapon as Bonus's prefab holds it: the root with the letter, the Bonus (a trigger) with its sprite.
    static GameObject Drop(int weapon)
    {
        GameObject drop = Host.Prefab("Weapon" + weapon);
        // Spawned goes on the root so that each instantiated copy adds itself to Spawned.all.
        drop.AddComponent<Spawned>();
        Child(drop, "Letter").AddComponent<SpriteRenderer>();
        GameObject go = Child(drop, "Bonus");
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        Child(go, "Sprite").AddComponent<SpriteRenderer>();
        var b = go.AddComponent<Bonus>();
        // bonusNumber is the weapon index the pickup gives; tests read it back through
        // GetComponentInChildren<Bonus> to tell the drops apart.
        b.bonusNumber = weapon; b.gravity = 1f; b.floorDetectionHeight = 0.5f; b.layerFloor = 1 << FloorLayer;
        b.warningTimeMax = 5f; b.spriteBlinkSpeed = 2f;
        return drop;
    }

    // A level with a floor (top at y -0.5) and the player of Scene.Player() on it with what shoots, picks up and is hurt:
    // Health (30 on Normal), HealthChild and PlayerHealth, PlayerBonus, PlayerWeapon with the weapons, PlayerShooter,
    // LookAtArrows on the armed body with its pointers, a "Player"-tagged trigger as its hitbox; the HUD's avatar and level.
    static PlayerShooter Player(params Weapon[] weapons)
    {
        // Stats are reset and difficulty set to 1 before the player exists, so Health picks its
        // Normal value of 30.
        Scene.Level("Level_Forest");
        Statisctic.NullPlayerStats();
        Manager.difficulty = 1;
        // A 60-wide, 1-high block centred at y -1 puts the floor's top at y -0.5, where drops come
        // to rest.
        Scene.Block(0f, -1f, 60f, 1f, FloorLayer);

        PlayerController c = Scene.Player();
        GameObject player = c.gameObject;
        // The ground detector only sees the floor layer.
        c.groundDetectorScript.groundLayerAll = 1 << FloorLayer;
        player.tag = "Player";
        player.layer = PlayerLayer;
        var hitbox = player.AddComponent<BoxCollider2D>();
        // A 1x2 trigger offset up by 0.5 spans y -0.5 to 1.5 around the player's origin, so an
        // enemy bullet flying at y 0.5 passes through it.
        hitbox.isTrigger = true; hitbox.size = new Vector2(1f, 2f); hitbox.offset = new Vector2(0f, 0.5f);
        Health health = player.AddComponent<Health>();
        // Easy gives 10 and Normal gives 30; the last test sets difficulty 0 before the first
        // frame and sees 10.
        health.customEasyHealth = 10; health.customNormalHealth = 30; health.healthMax = 50;
        player.AddComponent<HealthChild>();
        player.AddComponent<PlayerHealth>();
        player.AddComponent<PlayerBonus>();
        // The weapons array is indexed by Statisctic.weapon, which tests set after Player returns.
        player.AddComponent<PlayerWeapon>().weapons = weapons;
        var shooter = player.AddComponent<PlayerShooter>();

        GameObject body = c.armedBody.gameObject;
        var arrows = shooter.lookAtArrows = body.AddComponent<LookAtArrows>();
        arrows.playerController = c;
        arrows.spRenderer = body.AddComponent<SpriteRenderer>();
        arrows.animArmedBody = body.AddComponent<Animator>();
        // Builds one aiming point as a child of the armed body, at a local offset and rotated
        // about z by the given angle.
        Transform Pointer(string name, float x, float y, float angle)
        {
            Transform t = Child(body, name).transform;
            t.localPosition = new Vector3(x, y, 0f);
            t.localEulerAngles = new Vector3(0f, 0f, angle);
            return t;
        }
        arrows.pointer = Pointer("Pointer", 0.8f, 0.5f, 0f);
        arrows.pointer0 = Pointer("Pointer0", 0.8f, 0.5f, 0f);
        arrows.pointer45 = Pointer("Pointer45", 0.7f, 1f, 45f);
        arrows.pointer90 = Pointer("Pointer90", 0.2f, 1.4f, 90f);
        arrows.pointerMinus45 = Pointer("PointerMinus45", 0.7f, 0f, -45f);
        arrows.pointerMinus90 = Pointer("PointerMinus90", 0.2f, -0.4f, -90f);
        arrows.pointerSit = Pointer("PointerSit", 0.8f, 0f, 0f);
        arrows.pointerJump = Pointer("PointerJump", 0.8f, 0.5f, 0f);

        var avatar = new GameObject("WeaponAvatar", typeof(RectTransform)).AddComponent<WeaponAvatar>();
        avatar.image = avatar.gameObject.AddComponent<Image>();
        var info = shooter.weaponLevelInfo = new GameObject("WeaponLevel").AddComponent<WeaponLevelInfo>();
        info.superWeaponBar = new GameObject("SuperBar", typeof(RectTransform)).transform as RectTransform;
        info.level2Image = Child(info.gameObject, "Level2").AddComponent<Image>();
        info.level3Image = Child(info.gameObject, "Level3").AddComponent<Image>();
        info.normal = Shown; info.transparent = Hidden;
        // Drops left in the static list by earlier tests are cleared, so each test sees only its
        // own.
        Spawned.all.Clear();
        return shooter;
    }

    // An enemy's hitbox: a collider with the tag, HealthChild and the Health it passes damage to.
    static Health Enemy(float x, int health = 1000, string tag = "Enemy")
    {
        return Scene.Make<Health>("Enemy", h =>
        {
            h.customNormalHealth = health;
            h.tag = tag;
            // Placed on the Enemy layer so the player's bullets, masked to that layer, hit it.
            h.gameObject.layer = EnemyLayer;
            h.transform.position = new Vector3(x, 0.5f, 0f);
            h.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
            h.gameObject.AddComponent<HealthChild>();
        });
    }

    static KeyCode Fire { get { return ControlManager.controlManager.Fire; } }

    [Fact]
    public void HoldingFireShootsTheWeaponsBulletFromThePointerAtItsRateWithRecoilAndTheBulletsDamageWhatTheyHit()
    {
        // 0.09 s between shots with 10-damage single bullets, since Statisctic.weapon 0 and no
        // level set give the level-1 prefab.
        PlayerShooter shooter = Player(Gun(0.09f));
        Statisctic.weapon = 0;
        Health right = Enemy(6f), left = Enemy(-6f);
        Host.Frame(10);

        Scene.Hold(Fire, 1);
        // Recoil is already set on the frame Fire is first held.
        Assert.True(shooter.lookAtArrows.animArmedBody.GetBool("Recoil"));
        Scene.Hold(Fire, 49);
        Host.Frame(30);
        Assert.False(shooter.lookAtArrows.animArmedBody.GetBool("Recoil"));
        // Fifty frames of holding Fire land ten 10-damage shots on the right enemy: 1000 - 100 =
        // 900; the left one is untouched.
        Assert.Equal((1000 - 10 * 10, 1000), (right.health, left.health));

        // Facing left, the pointer's aim is mirrored.
        Host.Press(ControlManager.controlManager.Left);
        Scene.Hold(Fire, 1);
        Host.Release(ControlManager.controlManager.Left);
        Host.Frame(30);
        Assert.Equal((900, 990), (right.health, left.health));

        // Aimed up, then Up let go on the frame Fire is pressed: the first shot goes the new way.
        Scene.Hold(ControlManager.controlManager.Up, 5);
        Scene.Hold(Fire, 1);
        Host.Frame(30);
        Assert.Equal((900, 980), (right.health, left.health));
    }

    [Fact]
    public void ALevelStartsWithTheCarriedWeaponAndLevelTheDebugKeysChangeItAndAPausedGameDoesNotFire()
    {
        Weapon pistol = Gun(), spread = Gun();
        PlayerShooter shooter = Player(pistol, spread);
        // DEBUG_MODE lets the number keys switch weapons, as the Alpha1 press at the end shows.
        shooter.GetComponent<PlayerWeapon>().DEBUG_MODE = true;
        // Weapon 1 at level 2 selects the spread gun's twin bullet, and the HUD shows the level-2
        // image but not the level-3 one.
        Statisctic.weapon = 1;
        Statisctic.weaponLevel = 2;
        Health enemy = Enemy(6f);
        Host.Frame(10);
        Assert.Same(spread.avatar, Manager.weaponAvatar.image.sprite);
        Assert.Equal((Shown, Hidden), (shooter.weaponLevelInfo.level2Image.color, shooter.weaponLevelInfo.level3Image.color));

        Scene.Hold(Fire, 1);
        Host.Frame(30);
        // One Fire frame fires one twin shot: two 10-damage bullets, 1000 - 20 = 980.
        Assert.Equal(1000 - 2 * 10, enemy.health);

        // Fire is held for 20 frames while paused, yet health stays at 980 afterwards.
        Manager.SetPauseOn();
        Scene.Hold(Fire, 20);
        Manager.SetPauseOff();
        Host.Frame(30);
        Assert.Equal(980, enemy.health);

        // With DEBUG_MODE on, Alpha1 selects weapon 0, and the HUD avatar follows.
        Scene.Hold(KeyCode.Alpha1, 1);
        Assert.Equal(0, Statisctic.weapon);
        Assert.Same(pistol.avatar, Manager.weaponAvatar.image.sprite);
    }

    [Fact]
    public void ShotDownWeaponHoldersDropTheirWeaponWhichFallsToTheFloorBlinksAndIsGoneAfterTenSeconds()
    {
        Player(Gun(0.09f));
        Statisctic.weapon = 0;
        GameObject Empty() { return Host.Prefab("Effect"); }
        // A camera tagged MainCamera is put in the scene before the weapon holders' first frame.
        Scene.Make<Camera>("Camera", c => c.tag = "MainCamera");
        // A barrel (Misc) that the bullets pass, a weapon box behind it, a weapon on the wall behind that, a flying holder.
        Scene.Make<Misc>("Barrel", m =>
        {
            // A 100 drop chance on Normal makes the barrel always drop weapon 2 when its 10 health
            // is gone.
            m.health = 10; m.dropWeapon = true; m.chanceToDropWeaponNormal = 100;
            m.go = m.hit = Empty(); m.weapon = Drop(2);
            m.gameObject.layer = MiscLayer;
            m.transform.position = new Vector3(2.5f, 0.5f, 0f);
            m.gameObject.AddComponent<BoxCollider2D>();
        });
        // The box takes 20 damage and is tagged Damageable rather than Enemy.
        Health box = Enemy(4.5f, 20, "Damageable");
        var weaponBox = box.gameObject.AddComponent<WeaponBox>();
        weaponBox.health = box; weaponBox.explosion = weaponBox.soundOfExplosion = Empty(); weaponBox.randomWeapon = Drop(1);
        Health wallHealth = Enemy(7f, 10, "Damageable");
        wallHealth.gameObject.AddComponent<SpriteRenderer>();
        var wall = wallHealth.gameObject.AddComponent<WeaponOnWall>();
        wall.health = wallHealth; wall.explosion = wall.corpses = wall.soundOfExplosion = Empty(); wall.randomWeapon = Drop(5);
        wall.anim = wall.gameObject.AddComponent<Animator>();
        wall.openTimeMax = 5f; wall.closeTimeMax = 2f;
        var wallOperator = Scene.Make<WeaponOnWallOperator>("WallAnimation", o => o.weaponOnWall = wall);
        GameObject flying = Host.Prefab("FlyingWeapon");
        var holder = flying.AddComponent<FlyingWeaponHolder>();
        holder.spRenderer = flying.AddComponent<SpriteRenderer>();
        holder.health = flying.AddComponent<Health>();
        holder.health.customNormalHealth = 10;
        holder.explosion = holder.soundOfExplosion = Empty(); holder.randomWeapon = Drop(3);
        holder.lifeTimeMax = 1f; holder.amplitude = 0.5f; holder.period = 1f;
        Scene.Make<FlyingWeaponSpawner>("FlyingSpawner", s =>
        {
            // The spawner starts at x -20 and spawns the flying holder prefab.
            s.weaponPrefab = flying; s.speed = 2f; s.screenWidth = 15f; s.widthSpawnPos = -14f;
            s.transform.position = new Vector3(-20f, 2f, 0f);
        });
        Host.Frame(5);
        // The wall is made immortal for the first volley, so its health stays 10 and it does not
        // open.
        wallOperator.SetImmortal();

        // Bullets pass the barrel at x 2.5 through miscMask and go on to the box at x 4.5, so the
        // barrel's weapon 2 drops before the box's weapon 1.
        Scene.Hold(Fire, 11);
        Host.Frame(20);
        Assert.False(wall.anim.GetBool("Open"));
        Assert.Equal(new[] { 2, 1 }, Spawned.all.Select(d => d.go.GetComponentInChildren<Bonus>().bonusNumber));
        Assert.Equal(10, wallHealth.health);
        while (!wall.anim.GetBool("Open")) Host.Frame();
        wallOperator.SetMortal();
        // One 10-damage shot is enough to destroy the now mortal 10-health wall; by 60 frames
        // later all four holders have dropped, sorted as 1, 2, 3, 5.
        Scene.Hold(Fire, 1);
        Host.Frame(60);
        Assert.Equal(new[] { 1, 2, 3, 5 }, Spawned.all.Select(d => d.go.GetComponentInChildren<Bonus>().bonusNumber).OrderBy(n => n));

        // Each drop falls until it rests on the floor: top -0.5 plus floorDetectionHeight 0.5 puts
        // it at y 0.
        Assert.All(Spawned.all, d => Assert.Equal(0f, d.go.transform.position.y, 3));
        // The Bonus's first child is its "Sprite" object; the "Letter" sprite sits on the drop's
        // root instead.
        var bonuses = Spawned.all.Select(d => d.go.GetComponentInChildren<Bonus>().transform.GetChild(0).GetComponent<SpriteRenderer>()).ToList();
        Assert.All(bonuses, s => Assert.Equal(1f, s.color.a));
        var faded = new HashSet<SpriteRenderer>();
        // Over the 5 s warning time plus 0.5 s after the last drop, every drop's sprite dips below
        // full alpha at least once.
        while (Time.time < Spawned.all.Max(d => d.time) + 5.5f)
        {
            Host.Frame();
            faded.UnionWith(bonuses.Where(s => s != null && s.color.a < 1f));
        }
        Assert.Equal(4, faded.Count);
        while (Time.time < Spawned.all[0].time + 9.9f) Host.Frame();
        Assert.True(Spawned.all[0].go != null);
        Host.Frame(10);
        Assert.False(Spawned.all[0].go != null);
        while (Time.time < Spawned.all.Max(d => d.time) + 10.05f) Host.Frame();
        Assert.All(Spawned.all, d => Assert.True(d.go == null));
    }

    [Fact]
    public void TouchingADroppedWeaponTakesItOnceAndTheSameWeaponAgainRaisesItsLevelUpToThree()
    {
        Weapon[] weapons = { Gun(), Gun(), Gun() };
        PlayerShooter shooter = Player(weapons);
        Statisctic.weapon = 0;
        WeaponLevelInfo info = shooter.weaponLevelInfo;
        Host.Frame(10);

        // Dropped above the player, it falls onto them.
        Object.Instantiate(Drop(2), new Vector3(0f, 3f, 0f), Quaternion.identity);
        Host.Frame(40);
        Assert.True(Spawned.all[0].go == null);
        Assert.Equal((2, 1), (Statisctic.weapon, Statisctic.weaponLevel));
        Assert.Same(weapons[2].avatar, Manager.weaponAvatar.image.sprite);
        Assert.Equal((Hidden, Hidden), (info.level2Image.color, info.level3Image.color));

        // Dropped where the player stands, it touches two of their colliders at once: still taken once.
        var levels = new List<(int, Color, Color)>();
        for (int i = 0; i < 3; i++)
        {
            // At y 0.2 the drop overlaps two of the player's colliders on the same frame, yet each
            // drop raises the level by exactly one step: 2, then 3, then it stays at 3.
            Object.Instantiate(Drop(2), new Vector3(0f, 0.2f, 0f), Quaternion.identity);
            Host.Frame(2);
            levels.Add((Statisctic.weaponLevel, info.level2Image.color, info.level3Image.color));
        }
        Assert.Equal(new[] { (2, Shown, Hidden), (3, Shown, Shown), (3, Shown, Shown) }, levels);
        // Every drop is destroyed once taken, including the one that found the level already at 3.
        Assert.All(Spawned.all, d => Assert.True(d.go == null));

    }

    // An enemy's bullet (Bullet, 10 damage) fired at the player from x = 5.
    static void EnemyShot()
    {
        GameObject bullet = Host.Prefab("EnemyBullet");
        bullet.AddComponent<LineRenderer>();
        var b = bullet.AddComponent<Bullet>();
        b.speed = 20f; b.layerMask = 1 << PlayerLayer; b.impactDefault = Host.Prefab("Impact");
        // Rotated 180 degrees, the bullet flies towards -x from x 5 along y 0.5, into the player's
        // hitbox; 20 frames let it arrive.
        Object.Instantiate(bullet, new Vector3(5f, 0.5f, 0f), Quaternion.Euler(0f, 0f, 180f));
        Host.Frame(20);
    }

    [Fact]
    public void EnemyBulletsHurtThePlayerThroughTheirHitboxAndAtNoHealthALifeIsTakenAndHealthRestored()
    {
        PlayerShooter shooter = Player(Gun());
        Statisctic.weapon = 0;
        var health = shooter.GetComponent<Health>();
        var lives = shooter.GetComponent<PlayerHealth>();
        Host.Frame();
        // Normal difficulty gives 30 health; the player and the Manager both start with 16 lives.
        Assert.Equal((30, 16, 16), (health.health, lives.lives, Manager.lives));

        EnemyShot();
        Assert.Equal(20, health.health);
        EnemyShot();
        EnemyShot();
        // Two more hits take health from 20 to 0, which costs one life and refills health to 30,
        // and the level does not reload.
        Assert.Equal((30, 15, 15, 1), (health.health, lives.lives, Manager.lives, Statisctic.livesLost));
        Assert.Equal("Level_Forest", Host.Scene);
    }

    [Fact]
    public void AHitboxSetToZeroTakesNoDamageAndLosingTheLastLifeLoadsGameOver()
    {
        PlayerShooter shooter = Player(Gun());
        Statisctic.weapon = 0;
        // Difficulty is set after Player but before the first frame, and Health still takes the
        // Easy value of 10.
        Manager.difficulty = 0;
        Manager.lives = 2;
        var health = shooter.GetComponent<Health>();
        var hitbox = shooter.GetComponent<HealthChild>();
        Host.Frame();
        Assert.Equal((10, 2), (health.health, shooter.GetComponent<PlayerHealth>().lives));

        // A multiplier of 0 on the HealthChild cancels the whole 10-damage hit.
        hitbox.SetMultiplier(0);
        EnemyShot();
        Assert.Equal(10, health.health);
        hitbox.SetMultiplier(1);
        EnemyShot();
        // One hit empties the 10 health, so a life is lost and health goes back to 10.
        Assert.Equal((10, 1), (health.health, Manager.lives));
        EnemyShot();
        // Losing the last life leaves zero lives, two counted as lost, and loads the GameOver
        // scene.
        Assert.Equal((0, 2), (Manager.lives, Statisctic.livesLost));
        Assert.Equal("GameOver", Host.Scene);
    }
}
