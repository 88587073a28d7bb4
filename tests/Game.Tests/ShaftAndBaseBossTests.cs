/*
 * Integration tests for the shaft miniboss, the shaft boss, saws and the base level's midboss and
 * boss. Each test boots the shaft level through Start, which places a kinematic, Player-tagged
 * hitbox and a main camera that follows it, and then builds one fight's objects in code, setting
 * their inspector fields before Awake. Prefabs come from Host.Prefab; those the test must count
 * carry Spawned, and their clones are found by name through Spawned.Of and Spawned.Count. Methods
 * that animation events would call are invoked by name through Clip, and Until runs frames for
 * steps that take no fixed number of frames. Each test's assertions follow its fight phase by
 * phase, so the frame counts between them depend on the timing fields its builder sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ShaftAndBaseBossTests
{
    // An object of the boss's level, its inspector fields set before Awake, under a parent when given.
    static T Make<T>(string name, Transform parent = null, Vector3 at = default, Action<T> inspector = null) where T : Component
    {
        // Parent and position are set inside Scene.Make's callback, while the object is still
        // inactive, so they are in place before Awake. The caller's own inspector runs after them
        // and can read the final transform.
        return Scene.Make<T>(name, c => { c.transform.parent = parent; c.transform.position = at; inspector?.Invoke(c); });
    }

    static GameObject Obj(string name, Transform parent = null, Vector3 at = default, bool active = true)
    {
        var go = new GameObject(name);
        // An object made inactive here runs none of its scripts' Awake until it is switched on.
        // Hidden relies on this, and it is how phases and parts wait for the fight to reach them.
        go.SetActive(active);
        go.transform.parent = parent;
        go.transform.position = at;
        return go;
    }

    // A prefab holding T, set up as the asset is.
    static T Prefab<T>(string name, Action<T> inspector = null) where T : Component
    {
        // The component goes straight onto the prefab object, so every clone the scripts make
        // carries the same settings.
        T c = Host.Prefab(name).AddComponent<T>();
        inspector?.Invoke(c);
        return c;
    }

    // A method that an animation clip's event calls by name, at the point the clip would.
    static void Clip(Component c, string method)
    {
        // Public and non-public instance flags let private event handlers be reached. If no method
        // has that name, GetMethod returns null and the Invoke throws a NullReferenceException.
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(c, null);
    }

    // Frames run until the scripts have done what is awaited, as long as a fight's step lasts at most.
    static void Until(Func<bool> done)
    {
        // At most 300 frames run. The assertion after the loop fails the test if the condition
        // still does not hold, so a stalled phase ends as a failure rather than a hang.
        for (int i = 0; i < 300 && !done(); i++) Host.Frame();
        Assert.True(done());
    }

    /// <summary>
    /// A bare prefab that only carries Spawned, so each clone registers on Awake and can be counted
    /// by name.
    /// </summary>
    static GameObject Marked(string name) { return Prefab<Spawned>(name).gameObject; }

    // The level as the boss's fight starts: the player's "Player"-tagged hitbox (Health + HealthChild) and the main camera following it.
    static Health Start(Vector3 player, out ChasePlayerCamera cam)
    {
        Scene.Level("Level_Shaft");
        Manager.difficulty = 1;
        Manager.NullPoints();
        // Spawned.all is static, and test parallelisation is disabled, so the list is emptied here
        // to keep one test's clones out of the next test's counts.
        Spawned.all.Clear();
        var hitbox = Obj("Player", null, player);
        hitbox.tag = "Player";
        hitbox.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        // Kinematic, so the hitbox stays where Start places it instead of falling, while its 1 by
        // 2 box still meets triggers, saws and bullets.
        hitbox.AddComponent<Rigidbody2D>().isKinematic = true;
        var health = hitbox.AddComponent<Health>();
        health.customNormalHealth = 1000;
        hitbox.AddComponent<HealthChild>();
        // Set by hand because no PlayerController exists here. The base boss test compares its
        // tail attack's x with this object's x.
        Manager.player = hitbox;
        var target = hitbox.transform;
        // The camera starts on the player's x and y, at z -10.
        cam = Make<ChasePlayerCamera>("Main Camera", null, new Vector3(player.x, player.y, -10f), c =>
        {
            c.gameObject.tag = "MainCamera";
            c.gameObject.AddComponent<Camera>();
            c.target = target;
            // yFreeze starts true. The miniboss's death is expected to clear it, and the base boss
            // test clears it itself.
            c.yFreeze = true;
        });
        return health;
    }

    /// <summary>
    /// Inactive, unparented and at the origin, so the fights can switch it on when they reach it.
    /// </summary>
    static GameObject Hidden(string name) { return Obj(name, null, default, false); }

    static Transform At(string name, float x, float y) { return Obj(name, null, new Vector3(x, y, 0f)).transform; }

    /// <summary>
    /// length * 100 samples at 100 Hz give a clip of that many seconds. For example, Sound("Boss",
    /// 1f) has 100 samples, which is one second.
    /// </summary>
    static AudioClip Sound(string name, float length) { return AudioClip.Create(name, (int)(length * 100), 1, 100, false); }

    /// <summary>
    /// A sound prefab: SelfDestroySound with the AudioSource it plays through.
    /// </summary>
    static GameObject Sound(string name)
    {
        var sound = Prefab<SelfDestroySound>(name);
        sound.gameObject.AddComponent<AudioSource>();
        return sound.gameObject;
    }

    static ParticleSystem Particles(string name, Transform parent = null) { return Obj(name, parent).AddComponent<ParticleSystem>(); }

    /// <summary>
    /// make is called once for each index from 0 to n-1. Many(5, i =&gt; redLaser) therefore holds
    /// five references to the same prefab.
    /// </summary>
    static T[] Many<T>(int n, Func<int, T> make) { return Enumerable.Range(0, n).Select(make).ToArray(); }

    static ShaftMinibossLaser MinibossLaser(int i, Transform parent)
    {
        // The three lasers stand 4 apart, at x -4, 0 and 4. Their parent, the boss, is inactive,
        // so the activation in Scene.Make does not wake them. Each laser is then switched off
        // itself, leaving the miniboss to choose which lasers run.
        var laser = Make<ShaftMinibossLaser>("Laser" + i, parent, new Vector3(-4f + 4f * i, 0f, 0f), l =>
        {
            // The hit zone starts inactive at the laser's own position. The first test expects the
            // warmed-up lasers to show it.
            l.hitZone = Obj("HitZone", l.transform, l.transform.position, false);
            l.particles = l.gameObject.AddComponent<ParticleSystem>();
            l.spRenderer = l.gameObject.AddComponent<SpriteRenderer>();
        });
        laser.gameObject.SetActive(false);
        return laser;
    }

    // A ball spawner of the miniboss's level: balls and, every plasmaBallNumber-th, a plasma ball, left to right under the destroyable parent.
    static ShaftMinibossBallSpawner BallSpawner(string name, Transform parent, GameObject destroyable, GameObject explosion, bool active)
    {
        // Gravity 0, so a ball moves only by its own speed. Health 1 lets a single hit end it.
        var ball = Prefab<Rigidbody2D>("Ball", b => b.gravityScale = 0f).gameObject;
        ball.AddComponent<Health>().customNormalHealth = 1;
        ball.AddComponent<ShaftMinibossBall>().speed = 50f;
        ball.AddComponent<ShaftMinibossDestroyByCommand>().explosion = explosion;
        var plasma = Prefab<ShaftMinibossPlasmaBall>("PlasmaBall", p => p.speed = 2f);
        plasma.gameObject.AddComponent<ShaftMinibossDestroyByCommand>().explosion = explosion;
        var child = Obj("Plasma", plasma.transform, new Vector3(0f, 0f, 0f)).AddComponent<ShaftMinibossPlasmaBallChild>();
        (child.up, child.yPos, child.time) = (true, 1f, 0.5f);
        plasma.childrens = new List<ShaftMinibossPlasmaBallChild> { child };
        var spawner = Make<ShaftMinibossBallSpawner>(name, parent, new Vector3(-6f, -3f, 0f), s =>
        {
            (s.ballPrefab, s.plasmaBallPrefab, s.destroyableParent) = (ball, plasma.gameObject, destroyable);
            (s.dirX, s.plasmaBallNumber, s.spawnDelayMaxNormal) = (1, 2, 0.5f);
            s.startPosX = Obj("Start", s.transform, new Vector3(-4f, -3f, 0f)).transform;
            s.finishPosX = Obj("Finish", s.transform, new Vector3(4f, -3f, 0f)).transform;
            s.destroyPosX = Obj("Destroy", s.transform, new Vector3(8f, -3f, 0f)).transform;
        });
        // The phase-2 spawner is passed as active, but its parent phase2 is hidden, so it waits
        // for phase2. The three spare spawners are passed as inactive for the miniboss to switch
        // on in phase 4.
        spawner.gameObject.SetActive(active);
        return spawner;
    }

    // The shaft miniboss's logic as its level holds it, inactive until its trigger lets it in; its hitbox hurts it through HealthChild.
    static ShaftMiniboss Miniboss(GameObject destroyable, GameObject explosion, out HealthChild hurt)
    {
        // Made inactive. In the first test the boss trigger switches it on, and the other two
        // miniboss tests switch it on themselves.
        var boss = Obj("ShaftMiniboss", null, new Vector3(0f, 4f, 0f), false);
        var health = boss.AddComponent<Health>();
        health.customNormalHealth = 100;
        // The hitbox is a separate, inactive object, not a child of the boss. Damage to it reaches
        // the boss's Health through HealthChild.health.
        var hitBox = Obj("HitBox", null, boss.transform.position, false);
        hurt = hitBox.AddComponent<HealthChild>();
        hurt.health = health;
        // The stage thresholds set below apply to 100 health. The threshold test expects phase 1
        // to hand over at 80, phase 2 at 60, phase 3 at 40 and phase 4 at 0.
        var mb = boss.AddComponent<ShaftMiniboss>();
        (mb.health, mb.healthChild, mb.parentOfDestroyable, mb.explosion, mb.corpses) = (health, hurt, destroyable, explosion, Marked("Corpses"));
        (mb.phase0Max, mb.phaseDelay, mb.phase1Sub1DelayNormal, mb.phase1Sub2DelayNormal) = (1f, 1f, 3f, 4f);
        (mb.healthStage1_1, mb.healthStage1, mb.healthStage2, mb.healthStage3, mb.healthStage4) = (90, 80, 60, 40, 0);
        mb.ironCurtain = Obj("IronCurtain").AddComponent<Animator>();
        // Three platforms, all inactive, but only the first two get animators. The death
        // assertions expect all three to be switched on and those two to have Move set.
        mb.movingPlatform = Many(3, i => Obj("Platform" + i, null, default, false));
        mb.platformAnim = Many(2, i => mb.movingPlatform[i].AddComponent<Animator>());
        mb.spRenderer = boss.AddComponent<SpriteRenderer>();
        // One empty sprite per stage. The first test expects spritesStages[1] to be shown after
        // phase 1 ends.
        mb.spritesStages = Many(5, i => new Sprite());
        (mb.floorByTrigger, mb.floorToHidden) = (Hidden("FloorByTrigger"), Obj("FloorToHidden"));
        mb.lasers = Many(3, i => MinibossLaser(i, boss.transform));
        // Bullet damage 5 is what lets the first test check that the player's lost health is a
        // multiple of 5.
        var bullet = Prefab<ShaftMiniBossBullet>("Bullet", b => (b.speedNormal, b.damage, b.stopDistance, b.maxLifeTime, b.layerMask) = (10f, 5, 0.3f, 5f, 1));
        bullet.gameObject.AddComponent<ShaftMinibossDestroyByCommand>().explosion = explosion;
        mb.bulletPrefab = bullet.gameObject;
        // Six start points and six middle points at x -2.5 + i: i = 0 gives -2.5 and i = 5 gives
        // 2.5. They sit at world y 4 and 2 under the boss, one per bullet in the six-bullet volley
        // the first test counts.
        mb.bulletStart = Many(6, i => Obj("BulletStart" + i, boss.transform, new Vector3(-2.5f + i, 4f, 0f)).transform);
        mb.bulletMiddle = Many(6, i => Obj("BulletMiddle" + i, boss.transform, new Vector3(-2.5f + i, 2f, 0f)).transform);
        mb.phase2 = Hidden("Phase2");
        BallSpawner("BallSpawner", mb.phase2.transform, destroyable, explosion, true);
        // FireHole's Animator is the only Animator under phase2, so the first test's
        // GetComponentInChildren reads its Open flag.
        Obj("FireHole", mb.phase2.transform).AddComponent<Animator>().gameObject.AddComponent<ShaftMinibossFireHole>();
        // The bazooker shoots from its own transform.
        var bazooker = Prefab<Shaft_Miniboss_SuperBazooker>("Bazooker", z => (z.shootPos, z.shootingDelayMaxNormal) = (z.transform, 0.5f)).gameObject;
        bazooker.AddComponent<Health>();
        bazooker.AddComponent<Animator>();
        // The runner is what the right door spawns. Shaft_Miniboss_Runner_To carries the bazooker
        // as newEnemy, and the first test expects the runner to be replaced by a bazooker once it
        // stops.
        var runner = Prefab<Rigidbody2D>("Runner", r => r.gravityScale = 0f).gameObject;
        runner.AddComponent<Health>();
        (runner.AddComponent<Shaft_Miniboss_Runner_To>().newEnemy, runner.GetComponent<Shaft_Miniboss_Runner_To>().speed) = (bazooker, 250f);
        // The right door spawns at its own x of 7, stops its runner at x 4 and uses dirX -1. The
        // left door gets only an animator, whose Open flag phase 3 is expected to set.
        mb.rightDoor = Make<ShaftMinibossRoborSpawner>("RightDoor", null, new Vector3(7f, -4f, 0f), d => (d.anim, d.enemyPrefab, d.destroyableParent, d.spawnPos, d.stopPos, d.dirX) =
            (d.gameObject.AddComponent<Animator>(), runner, destroyable, d.transform, At("Stop", 4f, -4f), -1f));
        mb.leftDoor = Make<ShaftMinibossRoborSpawner>("LeftDoor", null, new Vector3(-7f, -4f, 0f), d => d.anim = d.gameObject.AddComponent<Animator>());
        (mb.phase3turret1, mb.phase3turret2, mb.phase3fake) = (Hidden("Turret1"), Hidden("Turret2"), Obj("FakeTurrets"));
        // The turrets are destroyed by command when their phase ends. Phase 4 expects turret1 to
        // be gone.
        mb.phase3turret1.AddComponent<ShaftMinibossDestroyByCommand>().explosion = explosion;
        mb.phase3turret2.AddComponent<ShaftMinibossDestroyByCommand>().explosion = explosion;
        mb.phase3Laser = Hidden("Phase3Laser");
        // The permanent laser sits under the hidden phase3Laser and warms up for 1 second before
        // its hit zone is expected on.
        Make<ShaftMinibossLaserForever>("LaserForever", mb.phase3Laser.transform, default, l =>
        {
            (l.hitZone, l.warmingTime) = (Obj("HitZone", l.transform, default, false), 1f);
            (l.particles, l.spRenderer) = (l.gameObject.AddComponent<ParticleSystem>(), l.gameObject.AddComponent<SpriteRenderer>());
        });
        mb.phase4 = Hidden("Phase4");
        var redLaser = Prefab<ShaftMinibossRedLaser>("RedLaser", r => r.speed = 5f).gameObject;
        // Red lasers carry Spawned so that phase 4's falling lasers can be counted.
        redLaser.AddComponent<Spawned>();
        // Spawned at y 5, so the test counts a red laser below y 5 as one that has started
        // falling. The lasers array holds the same prefab five times.
        Make<ShaftMinibossRedLaserSPawner>("RedLasers", mb.phase4.transform, new Vector3(0f, 5f, 0f), r =>
            (r.spawnPos, r.delayMax, r.lasers) = (r.transform, 0.5f, Many(5, i => redLaser)));
        // Spare ball spawners, unparented and inactive. Phase 4 is expected to run exactly one of
        // them at a time.
        mb.ballSpawner1 = BallSpawner("BallSpawner1", null, destroyable, explosion, false).gameObject;
        mb.ballSpawner2 = BallSpawner("BallSpawner2", null, destroyable, explosion, false).gameObject;
        mb.ballSpawner3 = BallSpawner("BallSpawner3", null, destroyable, explosion, false).gameObject;

        return mb;
    }

    // J32: the fire trigger lights the fire; the boss trigger puts it out, speaks, and lets the miniboss in; the miniboss runs its
    // phases (lasers and bullets; balls; doors, turrets and a laser; red lasers and balls), each to its health threshold, and dies.
    [Fact]
    public void ShaftMinibossFightFromItsTriggerThroughItsPhasesToItsDeath()
    {
        // The player stands at (0, -4). The fire trigger is placed on that spot so that it
        // overlaps the hitbox from the first frame.
        Health player = Start(new Vector3(0f, -4f, 0f), out ChasePlayerCamera cam);
        // ChangeScreenSize is added now for the step after the fight, where ShaftAfterMidboss is
        // expected to shrink the view.
        cam.gameObject.AddComponent<ChangeScreenSize>().maxTime = 1f;
        GameObject explosion = Marked("Explosion");
        // Bullets, balls and robots are spawned under this parent. Each hand-over is expected to
        // empty it, which the test checks through childCount and GetComponentsInChildren.
        var destroyable = Obj("Destroyable");
        ShaftMiniboss mb = Miniboss(destroyable, explosion, out HealthChild hurt);
        GameObject boss = mb.gameObject, hitBox = hurt.gameObject;

        // the start: the fire trigger where the player stands, and the boss trigger with its effect, smoke, floors, walls and phrase
        var effect = Make<BossShaftStartEffect>("StartEffect", null, default, e =>
        {
            (e.particles, e.sparks, e.smokeParticles, e.fakeAftersmoke) = (Particles("Fire"), Particles("Sparks"), Particles("Smoke"), Particles("Aftersmoke"));
            (e.fireParticles, e.smokeMaterial) = (e.particles.gameObject, new Material());
            // The renderer is added so the test can see the effect swap smokeMaterial in when the
            // fire goes out.
            e.particleRenderer = e.particles.gameObject.AddComponent<ParticleSystemRenderer>();
        });
        // A trigger collider placed on the player's hitbox, so contact on the first frame starts
        // the fire.
        Make<ShaftBossFireTrigger>("FireTrigger", null, player.transform.position, t =>
        {
            t.particles = effect;
            t.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        });
        // The music controller holds the boss clip, and the boss trigger is expected to switch its
        // source to that clip.
        var music = Make<MusicController>("Music", null, default, m => (m.source, m.bossMusic) = (m.gameObject.AddComponent<AudioSource>(), Sound("Boss", 1f)));
        // Each of the trigger's three timers is 0.5 seconds. The frame steps after it are sized to
        // pass them in turn: fire out and smoke playing, then the phrase shown, then the boss let
        // in.
        var trigger = Make<Shaft_boss_trigger>("BossTrigger", null, default, t =>
        {
            (t.particles, t.bossLogic, t.hitBox, t.tempHitBox, t.music) = (effect, boss, hitBox, Obj("TempHitBox"), music);
            (t.timeFireOffMax, t.timeAfterFireMax, t.timeAfterPhraseMax, t.smokeDissaperSpeed) = (0.5f, 0.5f, 0.5f, 1f);
            (t.somkeSR, t.helpPhrase) = (Obj("Smoke").AddComponent<SpriteRenderer>(), Hidden("Phrase"));
            (t.jumpableFloor, t.solidFloor, t.leftWall, t.rightWall) = (Obj("JumpableFloor"), Hidden("SolidFloor"), Obj("LeftWall"), Obj("RightWall"));
        });
        Host.Frame();
        Assert.True(effect.particles.isPlaying && effect.sparks.isPlaying);
        Assert.True(trigger.solidFloor.activeSelf && !trigger.jumpableFloor.activeSelf && !trigger.leftWall.activeSelf);
        Host.Frame(27);
        Assert.True(effect.particles.isStopped && effect.smokeParticles.isPlaying && !effect.fireParticles.activeSelf);
        Assert.Same(effect.smokeMaterial, effect.particleRenderer.material);
        Host.Frame(26);
        Assert.True(trigger.helpPhrase.activeSelf && !boss.activeSelf);
        Host.Frame(26);
        // The trigger is expected to be destroyed once the boss is in, so it compares equal to
        // null.
        Assert.True(boss.activeSelf && hitBox.activeSelf && !trigger.tempHitBox.activeSelf && !trigger.helpPhrase.activeSelf && trigger == null);
        Assert.Same(music.bossMusic, music.source.clip);
        Assert.True(mb.floorByTrigger.activeSelf && !mb.floorToHidden.activeSelf);

        // phase 0 waits behind the iron curtain; phase 1: two of the three lasers warm up as the six bullets fly out, wait, and hit the player
        Host.Frame(52);
        Assert.Equal(1, mb.currentPhase);
        Assert.True(mb.ironCurtain.GetBool("Open"));
        Assert.Equal(2, mb.lasers.Count(l => l.gameObject.activeSelf && l.particles.isPlaying));
        Assert.Equal(6, destroyable.GetComponentsInChildren<ShaftMiniBossBullet>().Length);
        Host.Frame(110);
        Assert.Equal(2, mb.lasers.Count(l => l.hitZone.activeSelf && l.spRenderer.enabled && l.particles.isStopped));
        Host.Frame(100);
        // Each bullet does 5 damage, so however many bullets hit, the health lost from 1000 is a
        // multiple of 5.
        Assert.True(player.health < 1000 && (1000 - player.health) % 5 == 0);

        // at its threshold phase 1 hands over: what it spawned is destroyed, the lasers go off, the explosion; phase 2's balls after the pause
        hurt.Damage(20);
        Host.Frame();
        Assert.Equal((2, 0), (mb.currentPhase, destroyable.transform.childCount));
        Assert.True(mb.lasers.All(l => !l.gameObject.activeSelf) && Spawned.Count("Explosion") >= 7);
        Host.Frame(52);
        Assert.Same(mb.spritesStages[1], mb.spRenderer.sprite);
        Host.Frame(100);
        Assert.True(mb.phase2.activeSelf && mb.phase2.GetComponentInChildren<Animator>().GetBool("Open"));
        var ball = destroyable.GetComponentInChildren<ShaftMinibossBall>();
        var plasma = destroyable.GetComponentInChildren<ShaftMinibossPlasmaBall>();
        // Both balls are past the spawner's own x of -6, which shows they were spawned and are
        // moving rather than left at the spawner.
        Assert.True(ball.transform.position.x > -6f && plasma.transform.position.x > -6f);

        // phase 3: the doors open (a robot runs out at the clip's event and stops as a bazooker), the turrets come out, the laser stays on
        hurt.Damage(20);
        Host.Frame(53);
        Assert.Equal(3, mb.currentPhase);
        Assert.True(!mb.phase2.activeSelf && destroyable.GetComponentInChildren<ShaftMinibossBall>() == null);
        Assert.True(mb.rightDoor.anim.GetBool("Open") && mb.leftDoor.anim.GetBool("Open") && !mb.phase3fake.activeSelf);
        Assert.Same(destroyable.transform, mb.phase3turret1.transform.parent);
        // The door's animation clip would call Spawn. Until follows because the runner's trip from
        // x 7 to its stop at 4 is not a fixed number of frames.
        Clip(mb.rightDoor, "Spawn");
        Until(() => destroyable.GetComponentInChildren<Shaft_Miniboss_SuperBazooker>() != null);
        var robot = destroyable.GetComponentInChildren<Shaft_Miniboss_SuperBazooker>();
        Host.Frame();
        // The bazooker stands at or left of the stop point. Its x scale of -1 matches the door's
        // dirX of -1, and no runner is left.
        Assert.True(robot.transform.position.x <= 4f && robot.transform.localScale.x == -1f && destroyable.GetComponentInChildren<Shaft_Miniboss_Runner_To>() == null);
        Host.Frame(52);
        // After the laser's 1-second warm-up, its hit zone is on and its warm-up particles have
        // stopped.
        var forever = mb.phase3Laser.GetComponentInChildren<ShaftMinibossLaserForever>();
        Assert.True(forever.hitZone.activeSelf && forever.particles.isStopped);

        // phase 4: red lasers fall, a ball spawner and two lasers at a time
        hurt.Damage(20);
        Host.Frame(53);
        Assert.Equal(4, mb.currentPhase);
        Assert.True(!mb.phase3Laser.activeSelf && mb.phase3turret1 == null);
        Host.Frame(60);
        Assert.True(mb.phase4.activeSelf && Spawned.Of("RedLaser").Count(r => r.transform.position.y < 5f) >= 2);
        Host.Frame(100);
        // Assert.Single requires exactly one of the three spare spawners to be active.
        Assert.Single(new[] { mb.ballSpawner1, mb.ballSpawner2, mb.ballSpawner3 }, s => s.activeSelf);
        Assert.Equal(2, mb.lasers.Count(l => l.gameObject.activeSelf));

        // its death: points, the camera free in y, the platforms move, its corpses
        hurt.Damage(40);
        Host.Frame(53);
        Assert.True(boss == null);
        Assert.Equal(10000, Manager.GetPoints());
        Assert.False(cam.yFreeze);
        Assert.True(mb.movingPlatform.All(p => p.activeSelf) && mb.platformAnim[0].GetBool("Move") && mb.platformAnim[1].GetBool("Move"));
        Assert.Equal(1, Spawned.Count("Corpses"));

        // on after it, the player's way shrinks the view and closes behind
        var after = Make<ShaftAfterMidboss>("AfterMidboss", null, player.transform.position, a =>
        {
            a.block = Hidden("Block");
            a.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        });
        Host.Frame();
        var size = cam.GetComponent<ChangeScreenSize>();
        // after compares equal to null because it destroyed itself, yet its block field can still
        // be read, and it is expected to be active.
        Assert.True(after == null && after.block.activeSelf && size.changing && !size.bigSizeIsActive);

        // the cleaner comes down, and its guns fire both ways at their bullet speed
        var shot = Prefab<EnemyBulletSelfAngled>("Shot", b => (b.normalSpeed, b.maxLifeTime) = (1f, 5f));
        shot.gameObject.AddComponent<Spawned>();
        // The cleaner starts at y 8 and comes down at speed 10. It is expected to end exactly at
        // yImpactPos 2, not past it.
        var cleaner = Make<ShaftBossCleaner>("Cleaner", null, new Vector3(0f, 8f, 0f), c => (c.speed, c.yImpactPos, c.laserLeft, c.laserRight) =
            (10f, 2f, Make<ShaftBossCleanerGun>("Left", c.transform, new Vector3(0f, 8f, 0f), g => (g.bulletGO, g.bulletSpeed, g.shotDelayMax) = (shot.gameObject, 6f, 0.5f)),
             Make<ShaftBossCleanerGun>("Right", c.transform, new Vector3(0f, 8f, 0f), g => (g.right, g.bulletGO, g.bulletSpeed, g.shotDelayMax) = (true, shot.gameObject, 6f, 0.5f))));
        Host.Frame(35);
        Assert.Equal(2f, cleaner.transform.position.y);
        Host.Frame(51);
        var shots = Spawned.Of("Shot").Select(x => x.transform.position.x).ToArray();
        Assert.True(shots.Min() < -3f && shots.Max() > 3f);
    }

    static BossShaftDangerFlash Danger(string name)
    {
        // A danger flash with a stripes child and three separate sprite renderers, whose alpha the
        // shaft boss test checks.
        return Make<BossShaftDangerFlash>(name, null, default, d =>
        {
            (d.stripes, d.flashSpeed) = (Obj("Stripes", d.transform), 2f);
            (d.spRen, d.spRen1, d.spRen2) = (Obj("0").AddComponent<SpriteRenderer>(), Obj("1").AddComponent<SpriteRenderer>(), Obj("2").AddComponent<SpriteRenderer>());
        });
    }

    // The miniboss takes no damage while its HealthChild's multiplier is 0, in the pause between its phases, and again after it.
    [Fact]
    public void ShaftMinibossTakesNoDamageWhileItsMultiplierIsZero()
    {
        // The camera is not needed here and is discarded.
        Start(new Vector3(0f, -4f, 0f), out _);
        ShaftMiniboss mb = Miniboss(Obj("Destroyable"), Marked("Explosion"), out HealthChild hurt);
        // phase0Max 0 lets phase 1 begin within the first frames, so damage counts from the start.
        mb.phase0Max = 0f;
        mb.gameObject.SetActive(true);
        Host.Frame(2);
        // Worked case: 20 damage takes 100 to 80, phase 1's threshold. The 30 two frames later and
        // the 30 after 45 more frames both land in the pause, so health stays at 80 with phase 2
        // begun. After 10 more frames the multiplier is back, and 5 damage leaves 75.
        hurt.Damage(20);
        Host.Frame(2);
        hurt.Damage(30);
        Host.Frame(45);
        hurt.Damage(30);
        Assert.Equal((80, 2), (mb.health.health, mb.currentPhase));
        Host.Frame(10);
        hurt.Damage(5);
        Assert.Equal(75, mb.health.health);
    }

    // A phase hands over at its health threshold, not a point above it.
    [Fact]
    public void ShaftMinibossPhaseHandsOverOnlyAtItsHealthThreshold()
    {
        Start(new Vector3(0f, -4f, 0f), out _);
        ShaftMiniboss mb = Miniboss(Obj("Destroyable"), Marked("Explosion"), out HealthChild hurt);
        mb.phase0Max = 0f;
        mb.gameObject.SetActive(true);
        Host.Frame(2);
        // Each pair is one health point above a threshold, with the phase expected there. 81 must
        // still be phase 1, and one more point, reaching 80, must hand over to phase 2. The last
        // pair ends at 0, which is expected to give phase 5.
        foreach (var (above, phase) in new[] { (81, 1), (61, 2), (41, 3), (1, 4) })
        {
            // This damage lands exactly on the value above the threshold. From 100 it is 100 - 81
            // = 19.
            hurt.Damage(mb.health.health - above);
            Host.Frame(5);
            Assert.Equal((above, phase), (mb.health.health, mb.currentPhase));
            hurt.Damage(1);
            // 60 frames leave the pause between phases behind, so the next loop's damage counts.
            Host.Frame(60);
            Assert.Equal(phase + 1, mb.currentPhase);
        }
    }

    // Saws: one a spawn delay, each runs from its spawn point to its start and falls from there, hurts the player it falls through,
    // and goes far below the camera; the spawner goes when the camera is yDistanceToDestroy above it.
    [Fact]
    public void SawSpawnerSawsFallFromTheirStartHurtThePlayerAndGoFarBelowTheCamera()
    {
        Health player = Start(new Vector3(0f, -4f, 0f), out ChasePlayerCamera cam);
        // Saw damage 7 makes the player's health go from 1000 to 993 after one hit.
        var saw = Prefab<Saw>("Saw", s => (s.speed, s.damage, s.yDistanceToDestroy) = (10f, 7, 12f));
        saw.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        saw.gameObject.AddComponent<Spawned>();
        var spawner = Make<SawSpawner>("SawSpawner", null, default, s => (s.saw, s.spawnDelayNormal, s.yDistanceToDestroy, s.spawnPos, s.startPos) =
            (saw.gameObject, 1f, 20f, At("SpawnPos", -3f, 2f), At("StartPos", 0f, 2f)));
        // After 70 frames, the first saw (spawned after the 1-second delay) has run from its spawn
        // point at (-3, 2) to its start at x 0 and begun falling below y 2.
        Host.Frame(70);
        var first = Spawned.all.Single();
        Assert.True(first.transform.position.x == 0f && first.transform.position.y < 2f);
        Assert.Equal(1000, player.health);
        Host.Frame(35);
        // Below y -5, the saw has fallen past the hitbox at y -4, which it was expected to hit
        // exactly once.
        Assert.True(first.transform.position.y < -5f);
        Assert.Equal(993, player.health);
        Host.Frame(40);
        // The saw is gone once far below the camera, which is still at y -4. The spawner remains
        // while the camera is not high enough above it.
        Assert.True(first == null && spawner != null);
        // The camera moved to y 20 stands 20 above the spawner at y 0, reaching its
        // yDistanceToDestroy of 20.
        cam.Teleport(new Vector3(0f, 20f, -10f));
        Host.Frame(2);
        Assert.True(spawner == null);
    }

    // J33: phase 1 chases the player and lays two floor fires, docks and fires the two rotating bullets, clears up; phase 2 throws its
    // jumping balls; phase 3 sweeps and fires its big lasers; phase 4 drops roof bullets; then phase 1 again; the damage shows;
    // at its death the phases stop, the enemies on screen die, and the level ends to "Start".
    [Fact]
    public void ShaftBossFightThroughItsPhasesToItsDeathAndTheLevelsEnd()
    {
        Start(new Vector3(0f, -4f, 0f), out _);
        // rollOffSpeed 1 lets the test see the music volume drop below 1 after the boss's death.
        var music = Make<MusicController>("Music", null, default, m => (m.source, m.rollOffSpeed) = (m.gameObject.AddComponent<AudioSource>(), 1f));
        var spark = Marked("Spark");
        // Made inactive so that every phase reference below is in place before BossShaft wakes.
        var boss = Obj("BossShaft", null, new Vector3(0f, 5f, 0f), false);
        var health = boss.AddComponent<Health>();
        health.customNormalHealth = 100;
        var hurt = Obj("HitBox", boss.transform).AddComponent<HealthChild>();
        hurt.health = health;
        // The fields set below place the phrase thresholds at 75, 50 and 25 on 100 health.
        // bs.layerMask is ~0, so no layer is masked out.
        var bs = boss.AddComponent<BossShaft>();
        (bs.health, bs.hitBox, bs.destroyedHitBox, bs.mysteryShadow, bs.explosion) = (health, hurt.gameObject, Hidden("Destroyed"), Obj("Shadow"), Hidden("Explosion"));
        (bs.phrase1HP, bs.phrase2HP, bs.phrase3HP, bs.phaseDelay, bs.startEndLabelMax, bs.startScreenTimeMax) = (75f, 50f, 25f, 0.5f, 1f, 2f);
        (bs.phrase1GO, bs.phrase2GO, bs.phrase3GO) = (Hidden("Phrase1"), Hidden("Phrase2"), Hidden("Phrase3"));
        (bs.damageRenderer, bs.damage1, bs.damage2, bs.damage3) = (Obj("Damage").AddComponent<SpriteRenderer>(), new Sprite(), new Sprite(), new Sprite());
        (bs.levelEndLabel, bs.music, bs.layerMask) = (Hidden("LevelEnd"), music, ~0);

        // Floor fires fall at speed 10 to yImpactPos -5. The test expects the two fires to sit
        // exactly at -5.
        var fire = Prefab<ShaftBossFloorFire>("FloorFire", f => (f.speed, f.yImpactPos, f.damageGO) = (10f, -5f, Obj("Damage", f.transform)));
        fire.particles = Obj("Particles", fire.transform).AddComponent<ParticleSystem>();
        fire.particles.gameObject.AddComponent<ParticleSystemRenderer>();
        fire.gameObject.AddComponent<Spawned>();
        // A rotating bullet is expected to end at y -4. Its go is the Spark prefab, whose clones
        // the test counts.
        var rot = Prefab<ShaftBossBulletRot>("RotBullet", r => (r.starting, r.startSpeed, r.ySpeed, r.xSpeed, r.minXDelta, r.yDestroyPos, r.go) = (true, 10f, 10f, 1f, 0.2f, -4f, spark));
        rot.health = rot.gameObject.AddComponent<Health>();
        // The rotating arm child, with its own Health and EnemyHealth, turns around the bullet.
        var arm = Obj("Arm", rot.transform, new Vector3(0f, 0f, 0f)).AddComponent<ShaftBossBulletRotChild>();
        (arm.parentGO, arm.speed, arm.lenght, arm.startTime) = (rot.gameObject, 90f, 1f, 0.5f);
        arm.gameObject.AddComponent<Health>();
        arm.enemyHealth = arm.gameObject.AddComponent<EnemyHealth>();
        arm.gameObject.AddComponent<SpriteRenderer>();
        var p1 = Make<ShaftBossPhase1>("Phase1", null, default, p =>
        {
            (p.bossShaft, p.gun1, p.gun1Cover, p.gun2, p.gun2Cover) = (bs, Obj("Gun1").AddComponent<Animator>(), Obj("Cover1").AddComponent<Animator>(), Obj("Gun2").AddComponent<Animator>(), Obj("Cover2").AddComponent<Animator>());
            // The gun holder starts at (5, 4), on the docking position, with both fire points
            // there. fireCounterMaxNormal 2 matches the two floor fires the test counts.
            p.gunHolder = Obj("GunHolder", null, new Vector3(5f, 4f, 0f));
            (p.firePos1, p.firePos2) = (Obj("FirePos1", p.gunHolder.transform, new Vector3(5f, 4f, 0f)).transform, Obj("FirePos2", p.gunHolder.transform, new Vector3(5f, 4f, 0f)).transform);
            (p.bulletPrefab, p.complexBulletPrefab, p.fireSound, p.audioClip1, p.audioClip2) = (fire.gameObject, rot.gameObject, Sound("FireSound"), Sound("1", 1f), Sound("2", 1f));
            (p.speedChase, p.speedDocking, p.minDeltaToFire, p.firingPauseTimeMax, p.fireCounterMaxNormal, p.gun2XCorrection) = (10f, 10f, 0.1f, 0.5f, 2, 2f);
            p.dockingPos = At("Dock", 5f, 4f);
            (p.bigGunFirePosLeft, p.bigGunFirePosRight) = (At("BigLeft", -3f, 3f), At("BigRight", 3f, 3f));
            (p.bigGunFirePosExitLeft, p.bigGunFirePosExitRight) = (At("ExitLeft", -3f, 5f), At("ExitRight", 3f, 5f));
        });
        // Jumping balls are counted through Spawned. The boss's death is expected to leave none.
        var ball = Prefab<BossShaftJumpingBullet>("JumpingBall", b => (b.startPos, b.speed, b.startSpeed, b.height, b.deltaX, b.minDeltaToStartPos) = (new Vector2(6f, -2f), 2f, 10f, 2f, 1f, 0.2f));
        (ball.health, ball.particles, ball.sound, ball.audioClip, ball.explosion) = (ball.gameObject.AddComponent<Health>(), ball.gameObject.AddComponent<ParticleSystem>(), Sound("BallSound"), Sound("3", 1f), spark);
        // Tagged DamageToPlayer, with a collider, so the ball can hurt the player.
        ball.gameObject.tag = "DamageToPlayer";
        ball.gameObject.AddComponent<CircleCollider2D>();
        ball.gameObject.AddComponent<Spawned>();
        var p2 = Make<ShaftBossPhase2>("Phase2", null, default, p =>
        {
            (p.bossShaft, p.ballGO, p.ballDelayMax, p.ballDelayMaxNormal, p.spiderDelayMaxControl, p.phaseActiveTimeMax) = (bs, ball.gameObject, 1f, 1f, 100f, 1f);
            (p.spawnPose2, p.spawnPose3) = (At("Spawn2", 8f, -2f), Obj("Spawn3").transform);
        });
        // A big laser whose damage collider starts hidden. Phase 3 is expected to turn the left
        // one on before the right one.
        ShaftBossBigLaser Big(string name) => Make<ShaftBossBigLaser>(name, null, default, l => (l.source, l.particles, l.sparks, l.smokeParticles, l.particleRenderer, l.damageCollider, l.smokeMaterial) =
            (l.gameObject.AddComponent<AudioSource>(), Particles("Laser"), Particles("Sparks"), Particles("Smoke"), l.gameObject.AddComponent<ParticleSystemRenderer>(), Hidden("Damage"), new Material()));
        // The autodocker sits on phase 1's gun holder and leaves three smokes per docking. The six
        // DockSmoke clones expected in phase 3 are two dockings of three.
        var docker = p1.gunHolder.AddComponent<ShaftBossAutodocker>();
        (docker.dockPosRight, docker.firePosLight, docker.firePosDark, docker.floorLight, docker.floorDark, docker.speed, docker.minXDelta, docker.smoke, docker.numberOfSmokes) =
            (p1.dockingPos, p1.firePos1, p1.firePos2, bs.phrase1GO.transform, bs.phrase2GO.transform, 20f, 0.1f, Marked("DockSmoke"), 3);
        var p3 = Make<ShaftBossPhase3>("Phase3", null, default, p =>
        {
            (p.bossShaft, p.source, p.dangerLeft, p.dangerRight, p.docker, p.gunHolder, p.gunHolderTargetingLaser) = (bs, p.gameObject.AddComponent<AudioSource>(), Danger("DangerLeft"), Danger("DangerRight"), docker, p1.gunHolder, Hidden("Targeting"));
            (p.dockingPos, p.endFirePos, p.bigLaserWarmingUpLeft, p.bigLaserWarmingUpRight, p.bigLaserFireLeft, p.bigLaserFireRight) = (At("Dock3", -6f, 4f), At("End3", 6f, 4f), Particles("WarmLeft"), Particles("WarmRight"), Big("BigLeft"), Big("BigRight"));
            (p.speedDocking, p.speed, p.minDeltaToTarget, p.dangerShowMax, p.bigLaserWarminUpMax, p.bigLaserFireMax, p.fasterLeftBigGunFire) = (20f, 10f, 0.1f, 0.2f, 0.2f, 0.2f, 0.1f);
        });
        // Roof bullets are expected to end at y -4. The return to phase 1 is checked only after
        // none remain.
        var roof = Prefab<BossShaftBulletRotRoof>("RoofBullet", r => (r.ySpeed, r.startSpeed, r.startY, r.minDeltaToStart, r.yDestroyPos, r.go, r.starting) = (10f, 10f, 1f, 0.1f, -4f, spark, true));
        roof.health = roof.gameObject.AddComponent<Health>();
        roof.gameObject.AddComponent<Spawned>();
        // Phase 4 reuses phase 1's gun, cover, holder and first fire point. Its five bullet marks,
        // at y 4, 2, 0, -2 and -4, match the five roof bullets expected.
        var p4 = Make<ShaftBossPhase4>("Phase4", null, default, p =>
        {
            (p.bossShaft, p.gun1, p.gun1Cover, p.gunHolder, p.bulletPrefabNormal, p.firePos1, p.dockingPos) = (bs, p1.gun1, p1.gun1Cover, p1.gunHolder, roof.gameObject, p1.firePos1, At("Dock4", -6f, 4f));
            (p.minDeltaToFire, p.speed, p.firingPauseTimeMax, p.bulletPos1, p.bulletPos2, p.bulletPos3, p.bulletPos4, p.bulletPos5) = (0.1f, 20f, 0.1f, 4f, 2f, 0f, -2f, -4f);
        });
        // Scene.Make woke each phase at top level, so each is switched off here for BossShaft to
        // run them one at a time.
        foreach (var phase in new MonoBehaviour[] { p1, p2, p3, p4 }) phase.gameObject.SetActive(false);
        (bs.phase1, bs.phase2, bs.phase3, bs.phase4) = (p1, p2, p3, p4);
        // A plain Enemy-tagged object with a collider and Health. The boss's death is expected to
        // take its health to 0.
        var enemy = Obj("Enemy", null, new Vector3(2f, 0f, 0f));
        enemy.tag = "Enemy";
        enemy.AddComponent<BoxCollider2D>();
        var enemyHealth = enemy.AddComponent<Health>();
        // Activated last, so that BossShaft's Awake sees every phase, prefab and renderer already
        // set.
        boss.SetActive(true);

        Host.Frame(2);
        Assert.True(p1.gameObject.activeSelf);
        Host.Frame(35);
        Assert.True(p1.gun1.GetBool("Fire") && !p1.gun2.GetBool("Fire") && Spawned.Count("FloorFire") == 1);
        Host.Frame(60);
        Assert.True(p1.gun2.GetBool("Fire") && Spawned.Count("FloorFire") == 2);
        Host.Frame(50);
        Assert.Equal(2, Spawned.Of("FloorFire").Count(x => x.transform.position.y == -5f));
        Host.Frame(30);
        Assert.True(Spawned.Count("Spark") >= 4);
        Host.Frame(20);
        // currentPhase still reads 1 while phase 1's object is already off: this is the pause
        // before phase 2.
        Assert.Equal((1, false), (bs.currentPhase, p1.gameObject.activeSelf));
        Assert.True(Spawned.Of("FloorFire").All(f => f.GetComponent<ShaftBossFloorFire>().particles.isStopped));
        Host.Frame(30);
        Assert.True(p2.gameObject.activeSelf && Spawned.Count("JumpingBall") == 1);

        // phase 3: danger shown, the gun docks and sweeps with its targeting laser, docks back in smoke; the big lasers fire left, then right
        Until(() => p3.gameObject.activeSelf);
        Host.Frame(2);
        Assert.True(p3.dangerLeft.stripes.activeSelf && !p3.gunHolderTargetingLaser.activeSelf);
        Until(() => p3.gunHolderTargetingLaser.activeSelf);
        Until(() => p3.bigLaserFireLeft.damageCollider.activeSelf);
        // By the time the left big laser hurts, the gun has docked twice (six smokes) and put away
        // its targeting laser, and the right laser is still off.
        Assert.True(Spawned.Count("DockSmoke") == 6 && !p3.gunHolderTargetingLaser.activeSelf && p3.bigLaserFireLeft.particles.isPlaying && !p3.bigLaserFireRight.damageCollider.activeSelf);
        Until(() => p3.bigLaserFireRight.damageCollider.activeSelf);
        Assert.True(!p3.bigLaserFireLeft.damageCollider.activeSelf && p3.bigLaserFireLeft.smokeParticles.isPlaying);

        // phase 4: the gun runs back, firing a roof bullet at each mark; when they have all fallen, phase 1 again
        Until(() => p4.gameObject.activeSelf);
        Assert.True(!p3.gameObject.activeSelf && !p3.bigLaserFireRight.damageCollider.activeSelf);
        Until(() => Spawned.Count("RoofBullet") == 5);
        Until(() => p1.gameObject.activeSelf);
        Assert.Equal(0, Spawned.Count("RoofBullet"));
        Assert.True(p3.dangerLeft.spRen.color.a == 0f && p3.dangerRight.spRen.color.a == 0f); // stopped while fading in, they stay off

        // 30 damage takes 100 to 70, below 75 but above 50, so only phrase 1 and the first damage
        // sprite are expected.
        hurt.Damage(30);
        Host.Frame();
        Assert.True(bs.phrase1GO.activeSelf && !bs.phrase2GO.activeSelf);
        Assert.Same(bs.damage1, bs.damageRenderer.sprite);
        // The remaining 70 damage takes health to 0. Two frames later the boss is expected to be
        // in its destroyed state, with every on-screen enemy and jumping ball gone.
        hurt.Damage(70);
        Host.Frame(2);
        Assert.True(bs.phrase3GO.activeSelf && bs.explosion.activeSelf && bs.destroyedHitBox.activeSelf && !bs.hitBox.activeSelf && !bs.mysteryShadow.activeSelf);
        Assert.Equal(0, enemyHealth.health);
        Assert.Equal(0, Spawned.Count("JumpingBall"));
        Host.Frame(52);
        Assert.True(bs.levelEndLabel.activeSelf && music.source.volume < 1f);
        Host.Frame(50);
        // The level is expected to end by loading LevelTransition with "Start" as the next level.
        Assert.Equal(("LevelTransition", "Start"), (Host.Scene, Statisctic.nextLevelName));
    }

    static SpriteRenderer Sprite(Transform parent) { return Obj("Sprite", parent).AddComponent<SpriteRenderer>(); }

    /// <summary>
    /// A collider that starts disabled. The lasers are expected to enable it when they go live, as
    /// the test checks for the first simple laser.
    /// </summary>
    static Collider2D Off(Transform parent) { var c = Obj("Collider", parent).AddComponent<BoxCollider2D>(); c.enabled = false; return c; }

    // A laser prefab of the base midboss, fading in with its sprites and its colliders off.
    static T MidbossLaser<T>(string name, Action<T> set) where T : Component
    {
        // Midboss lasers carry Spawned so that each phase's output can be counted by prefab name.
        T laser = Prefab<T>(name, set);
        laser.gameObject.AddComponent<Spawned>();
        return laser;
    }

    /// <summary>
    /// Markers at x 8, one for each given y, under the parent when one is given.
    /// </summary>
    static Transform[] Places(Transform parent, params float[] ys) { return ys.Select(y => Obj("Place", parent, new Vector3(8f, y, 0f)).transform).ToArray(); }

    // J34: the midboss fires its simple lasers, then phase 2 its falling lasers, phase 3 its complex lasers, phase 4 its simple lasers,
    // and phase 1 again; its head dies: explosion, the cleaner, the laser block fades and frees the camera; the stopper pushes on.
    [Fact]
    public void BaseMidbossRunsItsPhasesInTurnUntilItsHeadDies()
    {
        Start(new Vector3(0f, -4f, 0f), out ChasePlayerCamera cam);
        // xFreeze is set so that the laser block fading out can be seen clearing it.
        cam.xFreeze = true;
        // ownSpeed sets doNotUseDifficultySettings. The pusher later uses true, and the boss's
        // lasers use false.
        BaseMidBossLaser Simple(string name, bool ownSpeed) => MidbossLaser<BaseMidBossLaser>(name, l =>
            (l.spRenderer, l.spRendererStar0, l.spRendererStar1, l.coll, l.speedNormal, l.startTimeMax, l.fadingTimeMax, l.destroyAfterX, l.doNotUseDifficultySettings) = (Sprite(l.transform), Sprite(l.transform), Sprite(l.transform), Off(l.transform), 5f, 0.1f, 0.1f, 100f, ownSpeed));
        var simple = Simple("SimpleLaser", false);
        var falling = MidbossLaser<BaseMidBossLaserUp>("FallingLaser", l =>
            (l.spRenderer, l.spRendererStar0, l.spRendererStar1, l.spRendererStar2, l.coll, l.speedNormal, l.startTimeMax, l.fadingTimeMax, l.fadingEndTimeMax, l.destroyAfterY) = (Sprite(l.transform), Sprite(l.transform), Sprite(l.transform), Sprite(l.transform), Off(l.transform), 5f, 0.1f, 0.1f, 0.1f, -8f));
        var low = MidbossLaser<ComplexLaser>("ComplexLaser", l =>
            (l.upLaser, l.topLaser, l.lowLaser, l.spRenderers, l.coll1, l.coll2, l.coll3, l.coll4, l.speedNormal, l.startTimeMax, l.fadingTimeMax, l.timeToShowMax, l.showingSpeed) =
            (Obj("Up", l.transform).transform, Obj("Top", l.transform).transform, Obj("Low", l.transform, new Vector3(0f, -2f, 0f)).transform, new[] { Sprite(l.transform) }, Off(l.transform), Off(l.transform), Off(l.transform), Off(l.transform), 2f, 0.1f, 0.1f, 0.2f, 10f));
        var up = MidbossLaser<ComplexMovingLaser>("MovingLaser", l =>
            (l.up, l.upLaser, l.topLaser, l.lowLaser, l.upPos, l.topPos, l.lowPos, l.spRenderers, l.coll1, l.coll2, l.coll3, l.coll4, l.speedNormal, l.startTimeMax, l.fadingTimeMax, l.timeToShowMax, l.showingSpeed, l.waitingToAttackMax) =
            (true, Obj("Up", l.transform).transform, Obj("Top", l.transform).transform, Obj("Low", l.transform).transform, Obj("UpPos", l.transform, new Vector3(0f, 2f, 0f)).transform, Obj("TopPos", l.transform, new Vector3(0f, 4f, 0f)).transform, Obj("LowPos", l.transform).transform,
             new[] { Sprite(l.transform) }, Off(l.transform), Off(l.transform), Off(l.transform), Off(l.transform), 2f, 0.1f, 0.1f, 0.2f, 10f, 0.1f));

        // All four phases share one hidden object. BaseMidBoss, phase 1, is added last, after the
        // others it hands over to.
        var boss = Hidden("BaseMidBoss");
        var p2 = boss.AddComponent<BaseMidBossPhase2>();
        var p3 = boss.AddComponent<BaseMidBossPhase3>();
        var p4 = boss.AddComponent<BaseMidBossPhase4>();
        var p1 = boss.AddComponent<BaseMidBoss>();
        // Phases 2 to 4 start stopped, so only phase 1 runs at first. Each phase holds the next (1
        // to 2 to 3 to 4, then back to 1), and the test follows that cycle through the stopped
        // flags.
        p2.stopped = p3.stopped = p4.stopped = true;
        // Four places at x 8 and y -6, -4, -2 and 0, shared as low, mid, top and end-top by phases
        // 1, 3 and 4.
        Transform[] at = Places(boss.transform, -6f, -4f, -2f, 0f);
        (p1.phase2, p1.simpleLaser, p1.lowPos, p1.midPos, p1.topPos, p1.endTopPos, p1.phaseDelayMaxNormal, p1.phaseStartWaitngMax) = (p2, simple.gameObject, at[0], at[1], at[2], at[3], 0.2f, 0.2f);
        (p2.phase3, p2.goLaser, p2.delayMaxNormal, p2.phaseStartWaitngMax) = (p3, falling.gameObject, 0.2f, 0.2f);
        // Reflection fills the public fields pos0 to pos9 with x = -8 + 1.6 * i: i = 0 gives -8
        // and i = 9 gives 6.4, all at y 1. A field missing by that name makes GetField return null
        // and SetValue throw.
        for (int i = 0; i < 10; i++) typeof(BaseMidBossPhase2).GetField("pos" + i).SetValue(p2, Obj("Pos" + i, boss.transform, new Vector3(-8f + 1.6f * i, 1f, 0f)).transform);
        (p3.phase4, p3.goLow, p3.goUp, p3.lowPos, p3.midPos, p3.topPos, p3.endTopPos, p3.delayMax, p3.phaseStartWaitngMax) = (p4, low.gameObject, up.gameObject, at[0], at[1], at[2], at[3], 0.2f, 0.2f);
        (p4.phase1, p4.simpleLaser, p4.lowPos, p4.midPos, p4.topPos, p4.endTopPos, p4.phaseDelayMax, p4.phaseStartWaitngMax) = (p1, simple.gameObject, at[0], at[1], at[2], at[3], 0.2f, 0.2f);
        var block = Make<BaseLaserBlock>("LaserBlock", null, default, b => (b.laserBlock, b.speedFade, b.delayBeforeStartFadingMax) = (Sprite(b.transform), 2f, 0.2f));
        var cleaner = Prefab<BaseMidbossCleaner>("Cleaner", c => (c.spRenderer, c.coll, c.speedNormal, c.fadingTimeMax, c.startTimeMax, c.destroyAfterX) = (new[] { Sprite(c.transform) }, Off(c.transform), 5f, 0.1f, 0.1f, 100f));
        cleaner.gameObject.AddComponent<Spawned>();
        // The head is a child of the boss at (8, -3), with 50 health, so one Damage(50) kills it.
        var head = Make<BaseMidBossHead>("Head", boss.transform, new Vector3(8f, -3f, 0f), h =>
        {
            (h.health, h.baseLaserBlock, h.explosion, h.laserCleaner, h.explosionPos, h.cleanerPos) = (h.gameObject.AddComponent<Health>(), block, Marked("Explosion"), cleaner.gameObject, h.transform, h.transform);
            (h.psGuts, h.psBlood, h.triggerSpawner1, h.triggerSpawner2) = (Particles("Guts"), Particles("Blood"), Hidden("Spawner1"), Hidden("Spawner2"));
            (h.coverSpriteRenderer, h.coverSprite, h.health.customNormalHealth) = (Obj("Cover").AddComponent<SpriteRenderer>(), new Sprite(), 50);
        });
        boss.SetActive(true);

        Host.Frame(58);
        Assert.Equal((12, 0, true, false), (Spawned.Count("SimpleLaser"), Spawned.Count("FallingLaser"), p1.stopped, p2.stopped));
        var first = Spawned.Of("SimpleLaser").First().GetComponent<BaseMidBossLaser>();
        Assert.True(first.coll.enabled && first.transform.position.x < 8f);
        Host.Frame(68);
        Assert.Equal((43, true, false), (Spawned.Count("FallingLaser"), p2.stopped, p3.stopped));
        Host.Frame(68);
        Assert.Equal((3, 2, true, false), (Spawned.Count("ComplexLaser"), Spawned.Count("MovingLaser"), p3.stopped, p4.stopped));
        Host.Frame(68);
        // 24 counts phase 1's simple lasers together with phase 4's, since both phases fire the
        // same simpleLaser prefab.
        Assert.Equal((24, true, false), (Spawned.Count("SimpleLaser"), p4.stopped, p1.stopped));

        // 50 damage is the head's whole health. The whole boss object is then expected to be
        // destroyed along with it.
        head.health.Damage(50);
        Host.Frame();
        Assert.True(boss == null && head.triggerSpawner1.activeSelf && head.triggerSpawner2.activeSelf && head.psGuts.isPlaying && head.psBlood.isPlaying);
        Assert.Equal((1, 1), (Spawned.Count("Explosion"), Spawned.Count("Cleaner")));
        Assert.Same(head.coverSprite, head.coverSpriteRenderer.sprite);
        Host.Frame(40);
        // After 40 frames the laser block has faded and destroyed itself, and the camera's xFreeze
        // is expected to be clear.
        Assert.True(block == null && !cam.xFreeze);

        var stopper = Make<BaseMidBossStopper>("Stopper", null, default, s =>
        {
            (s.goPusher, s.pusherSpeed, s.timeToSpawnKillerMax, s.waitTillStopMax, s.speed, s.spriteRenderer) = (Simple("Pusher", true).gameObject, -5f, 0.2f, 0.5f, 2f, Sprite(s.transform));
            Transform[] back = Places(null, -6f, -4f, -2f, 0f);
            (s.lowPosBack, s.midPosBack, s.topPosBack, s.endTopPosBack) = (back[0], back[1], back[2], back[3]);
            (s.ivisibleSpawnerUp, s.invisibleSpawnerDown) = (Hidden("SpawnerUp"), Hidden("SpawnerDown"));
        });
        // xFreeze is set again so that StopBoss clearing it can be seen. The assertions right
        // after the call run before any frame.
        cam.xFreeze = true;
        stopper.StopBoss();
        Assert.True(!cam.xFreeze && cam.yFreeze && cam.yHeading == 1f && !cam.ySpawnMoveUp);
        Host.Frame(12);
        Assert.True(stopper.ivisibleSpawnerUp.activeSelf && stopper.invisibleSpawnerDown.activeSelf);
        Assert.Equal(4, Spawned.Count("Pusher"));
        Host.Frame(50);
        Assert.True(stopper == null);
    }

    // J35: the camera reaching the boss's floor lets it in; it walks in rumbling, spits acid (step and acid at the clip's events, with
    // debris and shaking) and walks on to its tail phases, and back; at its death (and the clip's explosions) its corpses fall, bleed,
    // and end the level to "Start".
    [Fact]
    public void BaseBossFightFromTheCameraTriggerThroughItsPhasesToItsDeathAndTheLevelsEnd()
    {
        // The player stands at y -33, on the boss's floor.
        Start(new Vector3(0f, -33f, 0f), out ChasePlayerCamera cam);
        // yFreeze is cleared so that the boss camera trigger can move the camera to its yPos.
        cam.yFreeze = false;
        var music = Make<MusicController>("Music", null, default, m => (m.source, m.bossMusic) = (m.gameObject.AddComponent<AudioSource>(), Sound("Boss", 1f)));
        // The boss starts inactive at x 12. b0 is expected to walk it in to its stopPosX of 8, at
        // which point bb's phase takes over.
        var boss = Obj("BaseBoss", null, new Vector3(12f, -33f, 0f), false);
        var health = boss.AddComponent<Health>();
        health.customNormalHealth = 100;
        var anim = boss.AddComponent<Animator>();
        var b0 = boss.AddComponent<BaseBoss0>();
        var bb = boss.AddComponent<BaseBoss>();
        var b05 = boss.AddComponent<BaseBoss05>();
        var bh = boss.AddComponent<BaseBossHealth>();
        (b0.phaseIsActive, b0.phase, b0.speed, b0.stopPosX, b0.rumblingTimeMax, b0.audioSource, b0.music) = (true, bb, 10f, 8f, 0.5f, boss.AddComponent<AudioSource>(), music);
        // Debris falls at a fixed speed of 1 from debrisSpawnPos at y -25. The test expects both
        // pieces below -25 after the shaking.
        var debris = Prefab<BaseBossFalling>("Debris", d => (d.speedMin, d.speedMax, d.lifeTime) = (1f, 1f, 5f)).gameObject;
        debris.AddComponent<Spawned>();
        var acid = Prefab<BaseBossVomit>("Acid", v => (v.lifeTime, v.speed) = (5f, 5f)).gameObject;
        acid.AddComponent<Spawned>();
        (bb.health, bb.phase05, bb.anim, bb.cam, bb.acid, bb.acidSpawnPos, bb.numberOfShotsMax) = (health, b05, anim, cam.transform, acid, boss.transform, 2);
        (bb.audioSourceHeavyStep, bb.audioSourceVomit, bb.shakingTimeMax, bb.oneShakeTimeMax, bb.shakeRange) = (boss.AddComponent<AudioSource>(), boss.AddComponent<AudioSource>(), 0.2f, 0.02f, 0.5f);
        (bb.debrisBig, bb.debrisMedium, bb.debrisSmall, bb.numberOfBigDebris, bb.debrisSpawnPos) = (new[] { debris }, new GameObject[0], new GameObject[0], 2, At("DebrisPos", 0f, -25f));
        (bb.forwardLeftDust, bb.forwardRightDust, bb.backwardLeftDust, bb.backwardRightDust) = (Particles("Dust1"), Particles("Dust2"), Particles("Dust3"), Particles("Dust4"));
        (b05.health, b05.cameraMain, b05.anim, b05.phase0, b05.walkTimeMax, b05.bossWalkSpeed, b05.cameraSpeedMax, b05.cameraSpeedMin, b05.maxDistanceToCamera, b05.normalDistanceToCamera) = (health, cam.gameObject, anim, bb, 0.2f, 5f, 5f, 2.5f, 10f, 9f);
        var b1 = boss.AddComponent<BaseBoss1>();
        var b2 = boss.AddComponent<BaseBoss2>();
        (b05.phase1, b05.phase2, b05.snapValue) = (b1, b2, 0.0625f);
        // Chunk carries ExplosionParticles and Spawned. The tail attack bursts two per strike,
        // matching the at-least-two check.
        var chunk = Marked("Chunk");
        chunk.AddComponent<ExplosionParticles>();
        // The tail attack rises from heightMin -38 toward heightMax -33. The test expects the
        // strike to stop exactly at -33.
        var tailAttack = Prefab<BaseBossTailAttack>("TailAttack", t => (t.rumblingSound, t.strikeSound, t.posOfParticles, t.particles, t.numberOfParticlesInBurst) = (t.gameObject.AddComponent<AudioSource>(), t.gameObject.AddComponent<AudioSource>(), t.transform, new List<GameObject> { chunk }, 2));
        (tailAttack.speed, tailAttack.waitTillAttackMax, tailAttack.heightMin, tailAttack.heightMax, tailAttack.waitToHideMax, tailAttack.particlesDelayMax) = (20f, 0.1f, -38f, -33f, 0.1f, 0.05f);
        tailAttack.gameObject.AddComponent<Spawned>();
        (b1.health, b1.anim, b1.phase, b1.baseBoss, b1.tailAttack, b1.bullet, b1.tailSpawnY, b1.numberOfTailAttackMax) = (health, anim, b05, bb, tailAttack.gameObject, Marked("Bullet"), -38f, 1);
        (b1.tailFullMovingSpeed, b1.timeBetweenAttacksMax, b1.shootDelayMax, b1.startDelayMax, b1.tailFull) = (20f, 0.2f, 1f, 0.1f, Hidden("TailFull"));
        (b1.startPos, b1.endPos, b1.bulletPos1, b1.bulletPos2) = (At("TailStart", 14f, -36f), At("TailEnd", 20f, -36f), boss.transform, boss.transform);
        // The tail starts inactive at (6, -34). Phase 2 is expected to switch it on and off again.
        var tail = Obj("Tail", null, new Vector3(6f, -34f, 0f), false);
        var tailHead = Make<BaseBossTailHead>("TailHead", tail.transform, tail.transform.position, h => h.BaseBoss2 = b2);
        // The floor below is a box of height 1 centred at y -40, spanning -40.5 to -39.5. Its top
        // at -39.5 is where the fire particles are expected, and layerMask ~0 leaves no layer out.
        var fireParticles = Make<BaseBossTailFireParticles>("FireParticles", tailHead.transform, tail.transform.position, f => (f.particles, f.layerMask) = (Obj("Sparks").transform, ~0));
        // The sparkles follow the tail head. The test expects their rotation to match the head's.
        var sparkles = Make<BaseBossSparklsRotator>("Sparkles", null, default, r => (r.parentTransform, r.changePos) = (tailHead.transform, true));
        Obj("Floor", null, new Vector3(0f, -40f, 0f)).AddComponent<BoxCollider2D>().size = new Vector2(100f, 1f);
        (b2.health, b2.phase, b2.anim, b2.tail, b2.tailHead, b2.tailAnim, b2.fire, b2.gutsSound) = (health, b05, anim, tail, tailHead.transform, tail.AddComponent<Animator>(), Hidden("Fire"), tail.AddComponent<AudioSource>());
        (b2.impactParticles, b2.sparks, b2.guts, b2.bigGutsParticles, b2.impactBloodParticles) = (Particles("Impact"), Particles("Sparks"), Particles("Guts"), Particles("BigGuts"), Particles("Blood"));
        (b2.delayFireMax, b2.rotationSpeed, b2.maxAttackAngle, b2.waitingInMiddleOfAttackMax, b2.waitingToFinishMax) = (0.1f, 200f, 300f, 0.1f, 0.1f);
        // Corpses fall at speed 10 and are expected to stop exactly at stopY -36. Both the
        // level-end label and the blood are marked prefabs so they can be counted.
        var corpses = Prefab<BaseBossCorpses>("Corpses", c => (c.stopY, c.speed, c.startEndLabelMax, c.startScreenTimeMax, c.levelEndLabel, c.bloodGO) = (-36f, 10f, 0.5f, 1f, Marked("LevelEnd"), Marked("Blood")));
        corpses.explPos = Obj("Expl", corpses.transform).transform;
        corpses.explPosBack = Obj("ExplBack", corpses.transform).transform;
        // Three explosion points in all, one under explPos and two under explPosBack, matching the
        // three Blood clones expected after the explosions.
        Obj("1", corpses.explPos);
        Obj("2", corpses.explPosBack);
        Obj("3", corpses.explPosBack);
        corpses.gameObject.AddComponent<Spawned>();
        // The explosion sound is a child of the boss. After the boss is destroyed, it is expected
        // to stand unparented and be told to stop.
        var sound = Make<SoundOfManyExplosions>("ExplosionSound", boss.transform, default, e => (e.audioSource, e.soundTimerMax) = (e.gameObject.AddComponent<AudioSource>(), 0.1f));
        (bh.health, bh.music, bh.corpsesPos, bh.explosionTimeMax, bh.explosionGO, bh.corpses, bh.explosionSound) = (health, music, boss.transform, 0.5f, Hidden("Explosions"), corpses.gameObject, sound.gameObject);
        // The parallax is expected to sit at the boss camera's real position plus temp, (0, 1,
        // 10).
        var parallax = Make<BaseBossParallax>("Parallax", null, default, p => (p.baseBoss05, p.temp) = (b05, new Vector3(0f, 1f, 10f)));
        // The boss camera trigger, which is expected to hold the camera at y -31.75, switch the
        // boss on and destroy itself.
        var trigger = Make<BaseBossCamera>("BossCamera", null, default, c => (c.parallax, c.boss, c.cameraMain, c.yPos) = (parallax.gameObject, boss, cam, -31.75f));

        Host.Frame(2);
        Assert.True(boss.activeSelf && cam.blocked && parallax.isFollowingCamera && trigger == null);
        Assert.Equal(-31.75f, cam.transform.position.y);
        Host.Frame(26);
        Assert.Same(music.bossMusic, music.source.clip);
        Host.Frame(22);
        Assert.True(boss.transform.position.x == 8f && !b0.phaseIsActive && bb.phaseIsActive && anim.GetBool("Phase1"));
        Assert.Equal(b05.RealCameraPos() + parallax.temp, parallax.transform.position);

        // The walk clip would call this event. It should start the shaking and spawn
        // numberOfBigDebris, which is 2 debris.
        Clip(bb, "PlayStepSound");
        Host.Frame();
        Assert.True(bb.isShaking && cam.transform.position != b05.RealCameraPos());
        Assert.Equal(2, Spawned.Count("Debris"));
        Host.Frame(15);
        Assert.True(!bb.isShaking && Spawned.Of("Debris").All(d => d.transform.position.y < -25f));
        // numberOfShotsMax is 2, so the first acid leaves the phase active and the second hands
        // over to the walk, with Walk set.
        bb.SpawnAcid();
        Host.Frame(10);
        Assert.True(Spawned.Of("Acid").Single().transform.position.x < 8f && bb.phaseIsActive);
        bb.SpawnAcid();
        Host.Frame();
        Assert.True(!bb.phaseIsActive && b05.phaseIsActive && anim.GetBool("Walk"));
        // CanMoveCam is the clip event that lets the boss and camera move. After 20 frames both
        // have moved left, and the camera rests at its real position.
        b05.CanMoveCam();
        Host.Frame(20);
        Assert.True(boss.transform.position.x < 8f && b05.RealCameraPos().x < 0f);
        Assert.Equal(b05.RealCameraPos(), cam.transform.position);

        // phase 1: its tail comes out behind it (clip events), it shoots, its tail strikes up under the player and hides, the tail goes back
        b05.FullStop();
        Assert.True(b1.phaseIsActive && !b05.phaseIsActive && anim.GetBool("Phase2") && b1.tailFull.activeSelf);
        b1.HideTail();
        Host.Frame(36);
        Assert.Equal(1, Spawned.Count("Bullet"));
        var strike = Spawned.Of("TailAttack").Single();
        // The tail strike rises under the player's x, which is 0, set through Manager.player in
        // Start.
        Assert.Equal(Manager.player.transform.position.x, strike.transform.position.x);
        Host.Frame(15);
        Assert.True(Spawned.Count("Chunk") >= 2 && strike.transform.position.y == -33f);
        Host.Frame(50);
        // Once the strike is gone, the full tail is back at its start x of 14.
        Assert.True(strike == null && b1.tailFull.transform.position.x == 14f);
        b1.ShowTail();
        // Ending phase 1 is expected to return to the walk with nextPhase 2.
        b1.HideTailPhase1();
        Assert.True(!b1.phaseIsActive && b05.phaseIsActive && b05.nextPhase == 2);

        // walking on to phase 2: its tail opens, fires down to the floor, sweeps and comes back; at the clip's end it walks on to the acid again
        b05.CanMoveCam();
        Host.Frame(15);
        b05.FullStop();
        Assert.True(b2.phaseIsActive && tail.activeSelf && b2.tailAnim.GetBool("Open"));
        // TailIsOpen is the tail clip's event. After it, the fire reaches the floor top at y
        // -39.5.
        tailHead.TailIsOpen();
        Host.Frame(8);
        Assert.True(b2.fire.activeSelf && b2.guts.isPlaying && fireParticles.particles.position.y == -39.5f);
        Host.Frame(15);
        Assert.True(b2.waitingInMiddleOfAttack && sparkles.transform.eulerAngles == tailHead.transform.eulerAngles);
        // The tail head turns to maxAttackAngle 300, checked to three decimal places.
        Assert.Equal(300f, tailHead.transform.rotation.eulerAngles.z, 3);
        Host.Frame(25);
        Assert.True(!b2.fire.activeSelf && b2.tailAnim.GetBool("Close"));
        tailHead.FinishPhase();
        Host.Frame(6);
        // FinishPhase ends phase 2, and the walk resumes with nextPhase 0, which leads back to the
        // acid phase.
        Assert.True(!tail.activeSelf && b05.phaseIsActive && b05.nextPhase == 0);
        b05.CanMoveCam();
        Host.Frame(15);
        b05.FullStop();
        Assert.True(bb.phaseIsActive);
        // 100 damage is the boss's whole health, so IsDead is set and its phase stops.
        health.Damage(100);
        Host.Frame();
        Assert.True(anim.GetBool("IsDead") && !bb.phaseIsActive);
        // StartExplosions is the death clip's event. After it the explosions show, the boss object
        // goes and its corpses are spawned.
        bh.StartExplosions();
        Host.Frame(26);
        Assert.True(bh.explosionGO.activeSelf && boss == null && sound.stop && sound.transform.parent == null);
        var fallen = Spawned.Of("Corpses").Single();
        Assert.Equal(3, Spawned.Count("Blood"));
        Host.Frame(26);
        // The corpses stop at -36, and exactly one level-end label is spawned before the level
        // ends to "Start".
        Assert.Equal((-36f, 1), (fallen.transform.position.y, Spawned.Count("LevelEnd")));
        Host.Frame(26);
        Assert.Equal(("LevelTransition", "Start"), (Host.Scene, Statisctic.nextLevelName));
    }
}
