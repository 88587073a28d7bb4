/*
 * Tests enemy projectiles against an Arena player whose Health starts at 10000. Each bullet type
 * flies, damages the player once and is destroyed with an impact, or vanishes once it leaves the
 * screen. Homing missiles turn onto the player, and shells burst into smaller bullets. The last
 * test also checks the billboard components that pick a sprite from their parent's rotation.
 * Prefabs come from Arena.Prefab or Arena.Flying with a setup lambda and are masked to the player
 * by Arena.Mask; Fire places copies of them.
 */
using UnityEngine;
using Xunit;

public class ProjectileTests
{
    /// <summary>
    /// Instantiates the prefab at (x, y), turned about z by angle degrees; at 0 the bullets here
    /// fly towards +x.
    /// </summary>
    static GameObject Fire(GameObject prefab, float x, float y, float angle = 0f)
    {
        return Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.Euler(0f, 0f, angle));
    }

    [Fact]
    public void ABulletThatHitsThePlayerDamagesItOnceAndIsGone()
    {
        Health player = Arena.Player(new Vector3(3f, 0f, 0f));
        GameObject impact = Arena.Prefab<Transform>("Impact");
        GameObject line = Arena.Prefab<Bullet>("Bullet", b => { b.speed = 10f; b.layerMask = Arena.Mask; b.impactDefault = impact; });
        line.AddComponent<LineRenderer>();
        GameObject[] bullets =
        {
            Fire(line, -3f, 0f),
            Fire(Arena.Prefab<EnemyBulletDestroyable>("Destroyable", b => { b.speed = 10f; b.maxLifeTime = 5f; b.damage = 20; b.layerMask = Arena.Mask; b.impactDefault = impact; }), -3f, 0.5f),
            Fire(Arena.Prefab<EnemyBulletSelfAngled>("SelfAngled", b => { b.normalSpeed = 10f; b.maxLifeTime = 5f; b.damage = 40; b.layerMask = Arena.Mask; b.selfGuidedAtSpawn = true; b.impactDefault = impact; }), -3f, 4f),
            Fire(Arena.Prefab<EnemyBulletThick>("Thick", b => { b.normalSpeed = 10f; b.maxLifeTime = 5f; b.damage = 80; b.layerMask = Arena.Mask; b.sizeOfRaycastingShape = new Vector2(0.3f, 0.3f); b.impactDefault = impact; }), -3f, -0.5f),
            Fire(Arena.Prefab<EnemyBulletOrbital>("Orbital", b => { b.speed = 10f; b.lifeTime = 5f; b.gravity = 1f; b.layerMask = Arena.Mask; b.impactDefault = impact; }), -3f, 0.2f),
            Fire(Arena.Flying<BulletBallistic>("Ballistic", b => { b.damage = 160; b.layerMask = Arena.Mask; b.impactDefault = impact; }), -3f, -0.2f),
            Fire(Arena.Flying<Bomb>("Bomb", b => { b.startSpeedX = -10f; b.maxLifeTime = 5f; b.explosion = impact; b.soundObj = Arena.Sound(); b.sound = Arena.Sfx(); }), -3f, 0.8f),
        };
        // The ballistic bullet's start velocity is set directly, 10 units per second towards the
        // player.
        bullets[5].GetComponent<Rigidbody2D>().velocity = new Vector2(10f, 0f);
        Host.Frame(10);
        // Ten frames in, every projectile is still alive and left of x 0, and none has hit yet.
        Assert.All(bullets, b => Assert.True(b != null && b.transform.position.x < 0f));
        Assert.Equal(10000, player.health);

        Host.Frame(40);
        Assert.All(bullets, b => Assert.True(b == null));
        // 10 + 20 + 40 + 80 from the first four, 160 from the ballistic one, and 1000 each from
        // the orbital bullet and the bomb, which are given no damage: 2310 in all.
        Assert.Equal(10000 - 10 - 20 - 40 - 80 - 1000 - 160 - 1000, player.health);
        Assert.Equal(7, Arena.Live("Impact").Count);
        // All seven impacts land between x 2.3 and 2.7, at the near side of the player standing at
        // x 3.
        Assert.All(Arena.Live("Impact"), i => Assert.InRange(i.transform.position.x, 2.3f, 2.7f));
        Host.Frame(50);
        // Fifty more frames change nothing, so each projectile damaged the player only once.
        Assert.Equal(10000 - 2310, player.health);

        // A line bullet's range is the same at any frame time: at half the frame time it flies twice the frames.
        Time.timeScale = 0.5f;
        GameObject far = Fire(line, -3f, 0f, 180f);
        Host.Frame(160);
        Assert.True(far != null);
        Host.Frame(10);
        Assert.True(far == null);
    }

    [Fact]
    public void ABulletThatLeavesTheScreenIsGone()
    {
        Health player = Arena.Player(new Vector3(3f, 0f, 0f));
        // Each bullet is aimed away from the player or starts below the screen, so none can hit.
        GameObject[] bullets =
        {
            Fire(Arena.Prefab<EnemyBulletDestroyable>("Destroyable", b => { b.speed = 10f; b.maxLifeTime = 10f; b.layerMask = Arena.Mask; }), -7f, 0f, 180f),
            Fire(Arena.Prefab<EnemyBulletSelfAngled>("SelfAngled", b => { b.normalSpeed = 10f; b.maxLifeTime = 10f; b.layerMask = Arena.Mask; }), -7f, 1f, 180f),
            Fire(Arena.Prefab<EnemyBulletThick>("Thick", b => { b.normalSpeed = 10f; b.maxLifeTime = 10f; b.layerMask = Arena.Mask; }), -7f, 2f, 180f),
            Fire(Arena.Flying<BulletBallistic>("Ballistic", b => b.layerMask = Arena.Mask), -7f, -1f),
            Fire(Arena.Prefab<ShittingMissleBullet>("Dropping", b => b.speed = 10f), 0f, -3.5f),
        };
        // The ballistic bullet is pushed towards -x, away from the player.
        bullets[3].GetComponent<Rigidbody2D>().velocity = new Vector2(-10f, 0f);
        Host.Frame(5);
        Assert.All(bullets, b => Assert.True(b != null));
        Host.Frame(10);
        // Between frames 5 and 15 every one of them is destroyed, and the player's health is
        // untouched.
        Assert.All(bullets, b => Assert.True(b == null));
        Assert.Equal(10000, player.health);
    }

    [Fact]
    public void AHomingMissileTurnsTowardsThePlayerAndHitsIt()
    {
        Health player = Arena.Player(new Vector3(-4f, -1f, 0f));
        GameObject homing = Arena.Flying<HomingMissle>("Homing", m => { m.speed = 5f; m.rotateSpeed = 200f; m.maxHeight = 3f; });
        homing.GetComponent<HomingMissle>().partSystem = Arena.Child(homing.transform, "Smoke");
        homing.GetComponent<HomingMissle>().partSystem.gameObject.AddComponent<ParticleSystem>();
        GameObject missile = Fire(homing, 5f, -1f);
        GameObject simple = Fire(Arena.Flying<HomingMissleSimple>("Simple", m => { m.speed = 4f; m.rotateSpeed = 200f; }), 6f, 2f);
        // The simple missile is sent to (0, 2) with -1; at frame 50 it is within 0.2 of (2, 2).
        simple.GetComponent<HomingMissleSimple>().SetMeUp(new Vector2(0f, 2f), -1);

        float highest = -1f;
        for (int i = 0; i < 100; i++)
        {
            Host.Frame();
            highest = Mathf.Max(highest, missile.transform.position.y);
            if (i == 50) Assert.Equal(new Vector2(2f, 2f), (Vector2)simple.transform.position, new Arena.Near(0.2f));
        }
        // The homing missile climbs to about its maxHeight of 3 before it turns down and crosses x
        // -2 towards the player.
        Assert.InRange(highest, 2.5f, 3.5f);
        Assert.True(missile.transform.position.x < -2f);

        Arena.FrameUntil(() => missile == null && simple == null, 300);
        Assert.True(missile == null && simple == null);
        // Each missile hits once for 1000: 10000 - 2000.
        Assert.Equal(10000 - 2000, player.health);
    }

    [Fact]
    public void ShellsBurstIntoBulletsAndBillboardsTurnTheirSprites()
    {
        Health player = Arena.Player(new Vector3(2f, -3f, 0f));
        GameObject bullet = Arena.Prefab<EnemyBulletSelfAngled>("Splinter", b => { b.normalSpeed = 5f; b.maxLifeTime = 3f; b.damage = 10; b.layerMask = Arena.Mask; });
        GameObject aimed = Arena.Prefab<EnemyBulletSelfAngled>("Aimed", b => { b.normalSpeed = 5f; b.maxLifeTime = 3f; b.damage = 10; b.layerMask = Arena.Mask; b.selfGuidedAtSpawn = true; });
        // The shrapnel spawns one splinter for each entry in angles, at exactly those z rotations.
        Fire(Arena.Prefab<Shrapnel>("Shrapnel", s => { s.angles = new[] { 0f, 90f, 200f }; s.bulletPrefab = bullet; }), -3f, 0f, 45f);
        // The shell falls under gravity from (2, 3), bursts at height -1, and its bullet turns to
        // the player below.
        GameObject shell = Fire(Arena.Flying<CollisionDetonatingBullet>("Shell", s => { s.particles = Arena.Child(s, "Smoke").gameObject.AddComponent<ParticleSystem>(); s.bulletPrefab = aimed; s.heightOfDetonating = -1f; }), 2f, 3f);
        shell.GetComponent<Rigidbody2D>().gravityScale = 1f;
        Host.Frame();
        Assert.Equal(new[] { 0f, 90f, 200f }, Arena.Live("Splinter").ConvertAll(b => Mathf.Round(b.transform.eulerAngles.z)));
        Arena.FrameUntil(() => shell == null, 100);
        Transform splinter = Arena.Live("Aimed")[0].transform;
        // The aimed splinter starts where the shell burst, at (2, -1), pointing at 270 degrees,
        // straight down at the player at y -3.
        Assert.Equal((2f, -1f, 270f), (splinter.position.x, splinter.position.y, Mathf.Round(splinter.eulerAngles.z)));
        Arena.FrameUntil(() => player.health < 10000, 100);
        Assert.Equal(9990, player.health);

        var sprites = new Sprite[8];
        for (int i = 0; i < 8; i++) sprites[i] = new Sprite();
        var rocket = new GameObject("Rocket").transform;
        var board = Scene.Make<BillboardRocketRotator>("RocketSprite", r =>
        {
            r.transform.parent = rocket;
            r.gameObject.AddComponent<SpriteRenderer>();
            (r.sprite0, r.sprite45, r.sprite90, r.sprite135, r.sprite180, r.sprite225, r.sprite270, r.sprite315) = (sprites[0], sprites[1], sprites[2], sprites[3], sprites[4], sprites[5], sprites[6], sprites[7]);
            (r.particles0, r.particles45, r.particles90, r.particles135) = (Arena.Child(r, "0"), Arena.Child(r, "45", 1f, 1f), Arena.Child(r, "90"), Arena.Child(r, "135"));
            (r.particles180, r.particles225, r.particles270, r.particles315) = (Arena.Child(r, "180"), Arena.Child(r, "225"), Arena.Child(r, "270"), Arena.Child(r, "315"));
            r.trackedTransform = rocket;
            r.particlesPos = Arena.Child(r, "Flame");
        });
        var upright = Scene.Make<Billboard>("Upright", b => b.transform.parent = rocket);
        rocket.rotation = Quaternion.Euler(0f, 0f, 50f);
        Host.Frame();
        Assert.Equal(0f, upright.transform.eulerAngles.z);
        // A rocket rotated 50 degrees shows sprite45 and turns on only the 45 particles.
        Assert.Same(sprites[1], board.GetComponent<SpriteRenderer>().sprite);
        Assert.True(board.particles45.gameObject.activeSelf && !board.particles90.gameObject.activeSelf);
        Assert.Equal((Vector2)board.particles45.position, (Vector2)board.particlesPos.position, new Arena.Near(0.001f));

        var second = Scene.Make<HomingMissleSecondAtack>("SecondAttack", m => m.transform.parent = rocket);
        Host.Frame();
        // After one frame the second-attack missile has left its parent.
        Assert.True(second.transform.parent == null);
    }
}
