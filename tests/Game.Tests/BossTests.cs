using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests
{
    static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, float x = 0f, float y = 0f) where T : Component
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>
    /// SetActive(false) returns the object so it can be used inline.
    /// </summary>
    static GameObject Off(GameObject go) { go.SetActive(false); return go; }

    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    static Health Life(GameObject go, int health)
    {
        Health h = go.AddComponent<Health>();
        h.healthMax = h.customNormalHealth = health;
        return h;
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.AddComponent<Spawned>();
        foreach (Type t in components) prefab.AddComponent(t);
        return prefab;
    }

    static List<GameObject> Made(string prefab) { return Spawned.all.Where(g => g.name == prefab + "(Clone)").ToList(); }

    /// <summary>
    /// Unlike Arena.FrameUntil, this fails the test if the condition is still false after the
    /// frames.
    /// </summary>
    static void Until(Func<bool> condition, int frames = 1500)
    {
        for (int i = 0; i < frames && !condition(); i++) Host.Frame();
        Assert.True(condition());
    }

    // The boss's level: the player at x 6 on the floor with its "Player" hitbox (Health + HealthChild), Camera.main
    // with ChasePlayerCamera held at camX. Returns the player's Health.
    static Health Level(out PlayerController player, out ChasePlayerCamera cam, float camX)
    {
        Scene.Level("Level_Forest");
        Manager.difficulty = 1;
        // The static flag and Spawned.all outlive a test, so they are reset here.
        ChasePlayerCamera.inAction = false;
        Spawned.all.Clear();
        // The floor is solid, 1 high at y -1, so its top is at y -0.5.
        Box(Obj("Floor", null, 0f, -1f), 400f, 1f, false);
        PlayerController p = player = Scene.Player();
        p.transform.position = new Vector3(6f, 0f, 0f);
        GameObject hitbox = Obj("Hitbox", p.transform, 6f, 0f);
        hitbox.tag = "Player";
        // A trigger reports contacts only with a Rigidbody2D on one side; a kinematic one keeps
        // the hitbox from falling.
        hitbox.AddComponent<Rigidbody2D>().isKinematic = true;
        // A box 2 high with offset 0.5 spans y -0.5 to 1.5 and stands on the floor top.
        Box(hitbox, 1f, 2f, true).offset = new Vector2(0f, 0.5f);
        // 100000 is far above any damage here; the asserts count down from it.
        hitbox.AddComponent<HealthChild>().health = Life(hitbox, 100000);
        // With both freezes on, the camera stays put until a script frees it.
        cam = Scene.Make<ChasePlayerCamera>("Main Camera", c => { c.tag = "MainCamera"; c.gameObject.AddComponent<Camera>(); c.target = p.transform; c.xFreeze = c.yFreeze = true; });
        cam.Teleport(new Vector3(camX, 0f, -10f));
        return hitbox.GetComponent<Health>();
    }

    [Fact]
    public void Boss1ShowsWhenTheCameraArrivesThenItsGunsLaserAndBoxDropperAttackUntilItsHealthIsGone()
    {
        Level(out PlayerController player, out ChasePlayerCamera cam, 0f);
        player.transform.position = new Vector3(3f, 0f, 0f);
        GameObject bullet = Prefab("Bullet", typeof(Rigidbody2D)), box = Prefab("Box", typeof(Rigidbody2D));
        Boss_1_gun_1 gun1 = null, gun2 = null;
        Boss_1_gun_2 laserGun = null;
        Boss_1_box_dropper dropper = null;
        var boss = Scene.Make<AI_BOSS_1>("Boss_1", b =>
        {
            b.transform.position = new Vector3(22f, 2f, 0f);
            // Every public GameObject field gets a child, so the faces and texts used below exist
            // without each being named.
            foreach (var f in typeof(AI_BOSS_1).GetFields().Where(f => f.FieldType == typeof(GameObject)))
                f.SetValue(b, Obj(f.Name, b.transform, 22f, 2f));
            b.animationTimeMax = 0.3f;
            Life(b.gameObject, 100);
            b.gameObject.AddComponent<HealthChild>();
            var death = b.gameObject.AddComponent<EnemyHealth>();
            death.notDestroyingObject = new GameObject[0];
            death.listOfTagsToChangeAfterDeath = new List<Transform>();
            Boss_1_gun_1 Gun(string name)
            {
                var g = Add<Boss_1_gun_1>(name, b.transform, 21f, 1f);
                g.gameObject.AddComponent<Animator>();
                g.bulletPrefab = bullet; g.shootingPos = g.transform; g.shootingDealyMax = 0.5f;
                g.minBulletForce = 5f; g.maxBulletForce = 6f; g.boss = b;
                return g;
            }
            gun1 = Gun("Gun1");
            gun2 = Gun("Gun2");
            var pointer = Add<BOSS_1_Gun_pointer>("GunPointer", b.transform, 12f, 0f);
            Box(pointer.gameObject, 4f, 4f, true);
            // Inside the pointer's zone the guns use forces 10 to 11 in place of 5 to 6.
            pointer.gun1 = gun1; pointer.gun2 = gun2; pointer.min = 10f; pointer.max = 11f;
            laserGun = Add<Boss_1_gun_2>("LaserGun", b.transform, 21f, 3f);
            laserGun.lights = Enumerable.Range(0, 6).Select(i => Obj("Light" + i, laserGun.transform)).ToArray();
            laserGun.heating = Off(Obj("Heating", laserGun.transform));
            laserGun.laserBeam = Off(Obj("LaserBeam", laserGun.transform));
            laserGun.maxAllowedLowAngle = 60f; laserGun.maxAllowedUpAngle = 300f; laserGun.speed = 2f; laserGun.aiming = true;
            laserGun.aimingTimeMax = 0.5f; laserGun.rechargingTimeMax = 0.6f; laserGun.fireTimeMax = 0.4f; laserGun.boss = b;
            dropper = Add<Boss_1_box_dropper>("BoxDropper", b.transform, 18f, 4f);
            Boss_1_box_Anim Wheels(string name)
            {
                var a = Add<Boss_1_box_Anim>(name, dropper.transform, 18f, 3f);
                // All three wheels share one transform, so one rotation check covers them.
                a.wheel1 = a.wheel2 = a.wheel3 = Obj("Wheel", a.transform).transform;
                a.isSpinning = true; a.spinningSpeed = 90f;
                return a;
            }
            dropper.anim1 = Wheels("Wheels1"); dropper.anim2 = Wheels("Wheels2");
            // A loaded box sits at reloadedPos (15, 4), as asserted below.
            dropper.box = box; dropper.spawnPos = new Vector2(15f, 7f); dropper.reloadedPos = new Vector2(15f, 4f);
            dropper.speed = 6f; dropper.minDistanceToPlayer = 0.3f; dropper.attackingTimeMax = 1f;
            dropper.reloadingPos = 15f; dropper.minDistanceToReloading = 0.2f; dropper.reloadingTimeMax = 0.5f;
            dropper.delayBetweenReloadingMax = 0.5f; dropper.boss = b;
        });
        var show = Add<Boss_1_ShowBoss>("ShowBoss");
        show.cam = cam; show.boss = boss.gameObject;
        // ShowBoss stays off until the camera dot turns on its triggerGO.
        Off(show.gameObject);
        Scene.Make<CameraDot>("CameraDot", d =>
        {
            d.transform.position = new Vector3(5f, 0f, 0f);
            d.gameObject.AddComponent<SpriteRenderer>();
            d.checkX = true; d.xZone = 6f; d.xFreeze = d.yFreeze = true;
            d.changePos = true; d.pos = new Vector3(15f, 2f, 0f); d.cameraSpeed = 20f; d.triggerGO = show.gameObject;
        });
        // At x 3 the player is short of the dot's zone, so for 30 frames nothing starts.
        Host.Frame(30);
        Assert.False(boss.activated);
        Assert.Empty(Made("Bullet"));

        // The player reaches the arena: the camera moves there and the boss shows once it has arrived.
        player.transform.position = new Vector3(8f, 0f, 0f);
        Host.Frame(3);
        Assert.True(cam.changingPosition && !boss.activated);
        // ShowBoss destroys itself when done; Unity's == then gives null.
        Until(() => show == null);
        Assert.True(boss.activated);
        Assert.Equal((15f, 2f), (cam.transform.position.x, cam.transform.position.y));

        // The box dropper drives to its reloading place and loads a box.
        Until(() => dropper.chasing);
        GameObject first = Made("Box").Single();
        Assert.Equal((15f, 4f), (first.transform.position.x, first.transform.position.y));

        // The laser gun aims at the player, charges its lights, fires and aims again.
        Until(() => laserGun.recharging);
        Vector3 toPlayer = (player.transform.position - laserGun.transform.position).normalized;
        // The gun faces along its negative x, so -right must point at the player.
        Assert.True(Vector3.Distance(-laserGun.transform.right, toPlayer) < 0.01f);
        Until(() => laserGun.lights[5].activeSelf);
        Until(() => laserGun.laserBeam.activeSelf);
        Assert.True(laserGun.heating.activeSelf && !laserGun.lights[0].activeSelf);
        Until(() => laserGun.aiming);
        Assert.False(laserGun.laserBeam.activeSelf || laserGun.heating.activeSelf);

        // The dropper drives over the player, wheels spinning, and drops its box, then loads again.
        Until(() => dropper.attacking);
        // The dropper stops within minDistanceToPlayer 0.3 of x 8 and unparents the box.
        Assert.True(Mathf.Abs(dropper.transform.position.x - 8f) < 0.3f && first.transform.parent == null);
        Assert.NotEqual(0f, dropper.anim1.wheel1.eulerAngles.z);
        Host.Frame(20);
        Assert.True(first.transform.position.y < 3.5f);
        Until(() => Made("Box").Count == 2);

        // The guns fire at the player, harder while the player is in their pointer's zone.
        Until(() => Made("Bullet").Count > 0);
        // Gun shots go left at speeds from minBulletForce to maxBulletForce, 5 to 6.
        Assert.All(Made("Bullet"), b => Assert.InRange(b.GetComponent<Rigidbody2D>().velocity.x, -6f, -5f));
        // x 12 is inside the pointer's 4x4 box centred at x 12.
        player.transform.position = new Vector3(12f, 0f, 0f);
        Host.Frame(2);
        int before = Made("Bullet").Count;
        Until(() => Made("Bullet").Count > before);
        Assert.All(Made("Bullet").Skip(before), b => Assert.InRange(b.GetComponent<Rigidbody2D>().velocity.x, -11f, -10f));
        player.transform.position = new Vector3(8f, 0f, 0f);
        Host.Frame(2);
        // After the player leaves the zone, the guns' forces are 5 and 6 again.
        Assert.Equal((5f, 6f), (gun1.minBulletForce, gun2.maxBulletForce));

        // A hit shows its pain, then the face of its health.
        boss.GetComponent<HealthChild>().Damage(30);
        Host.Frame();
        Assert.True(boss.pain.activeSelf && boss.redGlass.activeSelf && boss.redText.activeSelf);
        Until(() => !boss.pain.activeSelf);
        Assert.True(boss.smile80_60.activeSelf && boss.normalText.activeSelf && !boss.redGlass.activeSelf && !boss.smile100_80.activeSelf);

        // Its health gone, the boss and its guns are gone.
        boss.GetComponent<HealthChild>().Damage(1000);
        Host.Frame(2);
        Assert.True(boss == null && gun1 == null && laserGun == null && dropper == null);
    }

    [Fact]
    public void TankIsImmortalUntilItsCommanderHidesThenDrivesFiresItsGunLaserAndShrapnelAndAtItsDeathClearsTheScreen()
    {
        Health playerHealth = Level(out _, out ChasePlayerCamera cam, 10f);
        var smoke = Scene.Make<BOSS_TANK_smoke>("Smoke", s =>
        {
            s.part0 = s.gameObject.AddComponent<ParticleSystem>(); s.part1 = Add<ParticleSystem>("Smoke1", s.transform);
            s.emissionLowRate = 2f; s.emissionHightRate = 20f; s.speedLow = 1f; s.speedHight = 5f;
        });
        var music = Scene.Make<MusicController>("Music", m => m.source = m.gameObject.AddComponent<AudioSource>());
        GameObject defeat = Off(Obj("BossDefeatTrigger"));
        var find = Add<FindAllVisibleEnemies>("FindAllVisibleEnemies", null, 10f, 0f);
        // Mask 1 is bit 0, the default layer that new GameObjects get.
        find.layerMask = 1;
        GameObject detonator = Prefab("Detonator", typeof(Rigidbody2D), typeof(DetonatinBullet));
        detonator.GetComponent<DetonatinBullet>().bulletPrefab = Prefab("Shrapnel");
        detonator.GetComponent<DetonatinBullet>().particlesGO = Add<ParticleSystem>("Trail", detonator.transform).transform;
        GameObject hull = null;
        Boss_Tank_Human human = null;
        BOSS_TANK_LaserBeam laser = null;
        Animator body = null;
        var tank = Scene.Make<AI_BOSS_TANK>("Tank", t =>
        {
            t.transform.position = new Vector3(20f, 0f, 0f);
            Transform At(string name) { return Obj(name, t.transform, 19f, 1f).transform; }
            t.health = Life(t.gameObject, 100);
            t.health.immortal = true;
            hull = Obj("Hull", t.transform, 20f, 0.5f);
            hull.layer = 8;
            Box(hull, 4f, 2f, false);
            hull.AddComponent<HealthChild>().health = t.health;
            (t.rain = Add<Rain>("Rain")).spawnDelay = 1000f;
            t.speedForward = t.speedBackward = 10f;
            // Cover is at 20, fire at 16, the farthest point at 12; the laser stops at fireMidPos
            // 15.
            t.coverPositionX = 20f; t.firePositionX = 16f; t.coverMidPos = 19f; t.fireMidPos = 15f; t.maxPosX = 12f;
            t.startAnimation = t.startDelay = true; t.startAnimDelayMax = 0.2f;
            t.delayAfterPhase0 = t.delayAfterPhase11 = t.delayAfterPhase3 = t.delayAfterPhase4 = 0.2f;
            t.animLeftTrack = Add<Animator>("LeftTrack", t.transform); t.animRightTrack = Add<Animator>("RightTrack", t.transform);
            var bodyAnim = t.gameObject.AddComponent<BossTankBodyAnim>();
            bodyAnim.animTrack = t.animLeftTrack;
            body = bodyAnim.animBody = Add<Animator>("Body", t.transform);
            (t.gun = Add<Animator>("Gun", t.transform)).gameObject.AddComponent<Boss_Tank_Gun_Animator>();
            t.phase0ShootDelayMaxNormal = 0.1f; t.phase3ShootDelayMaxNormal = 0.3f;
            // Four shots in phase 0 come out as two shells and two blasts, as asserted below.
            t.phase0NumberOfShotsMax = 4; t.phase11StartLaserTime = 1; t.phase11TimeMax = 2; t.phase3NumberOfShotsMax = 2;
            t.phase0Bullet0 = Prefab("Shell"); t.phase0Bullet1 = Prefab("Blast"); t.phase3BulletPrefab = detonator;
            t.pointerGun = t.pointerCore = At("Core");
            t.pointerShrapnel0 = At("S0"); t.pointerShrapnel1 = At("S1"); t.pointerShrapnel2 = At("S2"); t.pointerShrapnel3 = At("S3");
            t.smokeParticles = smoke;
            t.audioTrucks = t.gameObject.AddComponent<AudioSource>(); t.audioGun = Add<AudioSource>("GunAudio", t.transform);
            t.soundBlaster = AudioClip.Create("Blaster", 22050, 1, 44100, false);
            t.musicController = music; t.findAllVisibleEnemies = find; t.bossDefeatTrigger = defeat; t.layerMask = 1;
            t.laserParticleSystem = Add<ParticleSystem>("LaserParticles", t.transform);
            t.startLaserParticleSystem = Add<ParticleSystem>("StartLaserParticles", t.transform);
            t.laserSmall = Off(Obj("LaserSmall", t.transform));
            laser = Add<BOSS_TANK_LaserBeam>("Laser", t.transform, 20f, 0.5f);
            laser.pointer = Obj("LaserPointer", laser.transform).transform;
            laser.partSys = laser.gameObject.AddComponent<ParticleSystem>(); laser.activeTimeMax = 0.5f;
            laser.spRenderer = Add<SpriteRenderer>("Beam", laser.transform, 10f, 0.5f);
            // A beam 20 wide centred at x 10 covers x 0 to 20, so the player at 6 is inside it.
            Box(laser.spRenderer.gameObject, 20f, 1f, true);
            laser.spRenderer.gameObject.AddComponent<BOSS_TANK_Laser_Killer>();
            t.laser = Off(laser.gameObject);
            human = Add<Boss_Tank_Human>("Commander", t.transform);
            human.health = t.health; human.boss = t; human.anim = human.gameObject.AddComponent<Animator>();
            t.human = Off(human.gameObject);
        });
        Scene.Make<BossTrigger>("BossTrigger", b =>
        {
            b.triggerGO = tank.gameObject; b.music = music; b.source = b.gameObject.AddComponent<AudioSource>();
            // These delays are short so the tank comes in within Until's frames.
            b.delayBeforeStartMax = 0.2f; b.lifeTimeMax = 0.3f;
        });
        Host.Frame();
        Assert.False(tank.gameObject.activeSelf);

        // The trigger brings the tank in, driving and smoking; while its commander shows, hits do nothing.
        Until(() => tank.gameObject.activeSelf);
        Host.Frame();
        // While moving, the smoke uses speedHight 5; once stopped, its rate is emissionLowRate 2.
        Assert.True(body.GetBool("Move") && smoke.part0.main.startSpeed.constant == 5f);
        // The tank is still immortal while its commander shows, so this does nothing.
        hull.GetComponent<HealthChild>().Damage(50);
        Assert.Equal(100, tank.health.health);
        Until(() => !tank.startAnimation);
        Host.Frame();
        Assert.Equal(16f, tank.transform.position.x);
        Assert.False(human.gameObject.activeSelf || tank.health.immortal || body.GetBool("Move"));
        Assert.Equal(2f, smoke.part1.emission.rateOverTime.constant);

        // Phase 0: shells from the gun (its Fire trigger, reset by the gun's clip) and blasts from the core.
        Until(() => Made("Blast").Count == 2);
        Assert.Equal(2, Made("Shell").Count);
        Assert.True(tank.gun.GetBool("Fire") && tank.audioGun.isPlaying && tank.audioGun.clip == tank.soundBlaster);
        // This is what the gun clip's event calls; no clip runs here.
        tank.gun.GetComponent<Boss_Tank_Gun_Animator>().SetFireFalse();
        Assert.False(tank.gun.GetBool("Fire"));

        // The laser: back to cover, forward to the laser place, the small laser, then the big one, which the
        // laser's clip aims and fires; its beam hurts the player through HealthChild.
        Until(() => tank.laserSmall.activeSelf);
        Assert.Equal(15f, tank.transform.position.x);
        Until(() => tank.laser.activeSelf);
        Host.Frame();
        Assert.True(!tank.laserSmall.activeSelf && tank.laserParticleSystem.isPlaying && !tank.startLaserParticleSystem.isPlaying);
        Assert.False(laser.spRenderer.gameObject.activeSelf);
        // No clip plays, so its events are called in the clip's order: pointer, then laser.
        laser.SetPointerActive();
        Assert.True(laser.pointer.gameObject.activeSelf);
        laser.SetLaserActive();
        Host.Frame(2);
        // The beam took 10000 off the player's 100000.
        Assert.Equal(90000, playerHealth.health);
        Until(() => !laser.spRenderer.gameObject.activeSelf);
        Until(() => !tank.laser.activeSelf);

        // Shrapnel shells from its fire place, four a volley, each bursting into five; then to its farthest point and back.
        Until(() => Made("Detonator").Count == 8);
        Assert.Equal(16f, tank.transform.position.x);
        Until(() => tank.transform.position.x == 12f);
        Until(() => tank.phaseCountAll == 0);
        Assert.Equal(16f, tank.transform.position.x);
        Until(() => Made("Shrapnel").Count == 40);

        // Its death: the enemies on screen are gone, the camera follows again, the defeat trigger is on.
        GameObject Foe(string name, string tag, float x) { GameObject go = Obj(name, null, x, 3f); go.tag = tag; Box(go, 1f, 1f, false); Life(go, 5); return go; }
        // Soldier at x 9 and shot at x 11 are on screen around the camera at 10; the foe at 40 is
        // off screen and must stay.
        GameObject soldier = Foe("Soldier", "Enemy", 9f), shot = Foe("Shot", "EnemyProjectile", 11f), far = Foe("FarSoldier", "Enemy", 40f);
        // One frame so their colliders exist before the tank dies.
        Host.Frame();
        // The earlier 50 was ignored while immortal, so 100 is all of its health.
        hull.GetComponent<HealthChild>().Damage(100);
        Host.Frame(2);
        Assert.True(soldier == null && shot == null && far != null);
        // Death frees only x; y stays frozen.
        Assert.True(defeat.activeSelf && !tank.rain.gameObject.activeSelf && !cam.xFreeze && cam.yFreeze);
        Assert.True(smoke.part0.isStopped && smoke.part1.isStopped && !tank.laser.activeSelf && !tank.laserSmall.activeSelf);
        int shots = Made("Shell").Count;
        Host.Frame(100);
        // No shell may come after death.
        Assert.Equal(shots, Made("Shell").Count);
    }

    [Fact]
    public void RocketLauncherFiresItsRocketsInTurnHuntsAndReloadsAndAtItsDeathFreesTheCameraButKeepsItsRocketsInFlight()
    {
        Health playerHealth = Level(out _, out ChasePlayerCamera cam, 10f);
        GameObject explosion = Prefab("Explosion");
        GameObject rocket = Prefab("Rocket", typeof(SpriteRenderer));
        Box(rocket, 1f, 1f, true);
        var flyer = rocket.AddComponent<RSZO_rocket>();
        flyer.speed = 10f; flyer.damage = 300; flyer.explosion = explosion;
        GameObject rain = Prefab("RainRocket");
        Obj("Warning", rain.transform);
        var falling = Add<RSZO_Rocket_Single>("Falling", rain.transform);
        falling.speed = 20f; falling.explosion = explosion;
        GameObject hunt = Prefab("Hunt", typeof(RSZO_attack), typeof(ForestRocketRain));
        hunt.GetComponent<RSZO_attack>().speed = 5f; hunt.GetComponent<RSZO_attack>().attackTimeMax = 4f;
        var rocketRain = hunt.GetComponent<ForestRocketRain>();
        rocketRain.ySpawnPos = 10f; rocketRain.shootDelayMax = 0.5f; rocketRain.destroyAfterWidth = 20f; rocketRain.go = rain;

        // Components on an inactive object do not wake until it is activated, so the fields are
        // set before any of them run.
        GameObject root = Off(Obj("RSZO", null, 16f, 1f));
        var collider = Box(root, 1f, 1f, false);
        Health health = Life(root, 50);
        // Immortal is set on purpose; after activation the assert shows the launcher has turned it
        // off.
        health.immortal = true;
        root.AddComponent<HealthChild>();
        var launcher = Add<Forest_RSZO>("Launcher", root.transform, 16f, 2f);
        launcher.health = health;
        launcher.anim = launcher.gameObject.AddComponent<Animator>(); launcher.source = launcher.gameObject.AddComponent<AudioSource>();
        // Turned 180 degrees, the points' right faces -x, toward the player.
        Transform At(string name, float y) { Transform t = Obj(name, root.transform, 15f, y).transform; t.rotation = Quaternion.Euler(0f, 0f, 180f); return t; }
        launcher.downLeft = At("DL", 0.2f); launcher.downRight = At("DR", 0.3f); launcher.upLeft = At("UL", 1f); launcher.upRight = At("UR", 1.1f);
        launcher.backFirePos = At("BackFirePos", 2f);
        launcher.background = Off(Obj("Background", root.transform));
        launcher.rocket = rocket; launcher.backFire = Prefab("BackFire"); launcher.huntForPlayer = hunt;
        Life(launcher.sniper = Obj("Sniper"), 5);
        launcher.delayBetweenShootMax = 0.3f; launcher.delayAfterShootingToAttackMax = 0.5f; launcher.delayAfterShootingMax = 1f;
        launcher.waitingInReloadMax = 0.5f; launcher.startDelayMax = 0.5f;
        root.SetActive(true);
        Host.Frame();
        Assert.False(health.immortal);

        // Its opening clip shows the launcher with its four rockets and fires them: one by one, UL, UR, DL, DR.
        launcher.ShowBackground();
        launcher.FireAll();
        Assert.True(launcher.background.activeSelf);
        RSZO_rocket[] r = Made("Rocket").Select(g => g.GetComponent<RSZO_rocket>()).ToArray();
        // Made lists spawn order DL, DR, UR, UL; this puts them in firing order UL, UR, DL, DR.
        r = new[] { r[3], r[2], r[0], r[1] };
        for (int i = 0; i < 4; i++)
        {
            // The lambda reads i inside Until, during this pass, so sharing the loop's one
            // variable does no harm.
            Until(() => r[i].flying);
            Assert.True(i == 3 || !r[i + 1].flying);
            Assert.Equal(i + 1, Made("BackFire").Count);
        }

        // Its hunt follows the player with a rain of rockets that detonate at heightOfDetonation; its rockets hit the player.
        Until(() => Made("Hunt").Count == 1);
        GameObject hunter = Made("Hunt")[0];
        Assert.Same(health, hunter.GetComponent<RSZO_attack>().bossHealth);
        Until(() => Made("RainRocket").Count == 1);
        GameObject drop = Made("RainRocket")[0];
        Until(() => drop == null);
        Assert.True(Made("Explosion").Last().transform.position.y <= 0f);
        // Four rockets at damage 300 take 1200: 100000 - 1200 = 98800.
        Assert.Equal(100000 - 4 * 300, playerHealth.health);

        // Then it closes and reloads: its clips hide the launcher and wait, then open it again to fire.
        Until(() => launcher.anim.GetBool("Close"));
        launcher.HideBackground();
        launcher.StartReloading();
        Assert.False(launcher.background.activeSelf);
        Until(() => launcher.anim.GetBool("GoToFire"));
        launcher.ShowBackground();
        launcher.FireAll();
        // The second load's four come after the first four in Spawned.all.
        r = Made("Rocket").Skip(4).Select(g => g.GetComponent<RSZO_rocket>()).ToArray();
        Until(() => r[3].flying);

        // Its death: the rocket in flight flies on, the others are removed, its hunt ends, its sniper dies, the camera goes free.
        Assert.True(hunter != null && hunter.transform.position.x < 16f);
        // 50 is all of the launcher's health.
        root.GetComponent<HealthChild>().Damage(50);
        Host.Frame(2);
        Assert.True(r[3] != null && r[0] == null && r[1] == null && r[2] == null && hunter == null);
        float x = r[3].transform.position.x;
        Host.Frame();
        Assert.True(r[3].transform.position.x < x);
        Assert.Equal(0, launcher.sniper.GetComponent<Health>().health);
        // Animator speed 0 freezes its clip where it is.
        Assert.True(!cam.xFreeze && cam.yFreeze && !collider.enabled && launcher.anim.speed == 0f);
    }

    [Fact]
    public void JeepEmulatorShootsFromBeyondTheScreenUntilTheCameraPassesItsEnd()
    {
        Level(out _, out ChasePlayerCamera cam, 10f);
        GameObject tiger = Off(Obj("Tiger"));
        var jeep = Scene.Make<ForestBridgeJeepEmulator>("JeepEmulator", j =>
        {
            j.shootDelayEasy = 1f; j.shootDelayNormal = 0.5f; j.ySpawnPos = 1f; j.destroyPos = 30f;
            j.bulletPrefab = Prefab("JeepShot"); j.tiger = tiger.AddComponent<AI_Tiger_Crusher>();
        });
        Until(() => Made("JeepShot").Count == 2);
        Assert.Equal((22.5f, 1f), (Made("JeepShot")[1].transform.position.x, Made("JeepShot")[1].transform.position.y));
        // At destroyPos 30 the camera has passed the end, so the emulator goes.
        cam.Teleport(new Vector3(30f, 0f, -10f));
        Host.Frame();
        Assert.True(jeep == null);
    }

    [Fact]
    public void CornetFiresShrapnelVolleysWhenSeenUntilItDiesAndTheTrainBossFloatsAndShoots()
    {
        Health playerHealth = Level(out _, out ChasePlayerCamera cam, 10f);
        GameObject detonator = Prefab("Detonator", typeof(Rigidbody2D), typeof(DetonatinBullet));
        detonator.GetComponent<DetonatinBullet>().bulletPrefab = Prefab("Shrapnel");
        detonator.GetComponent<DetonatinBullet>().particlesGO = Add<ParticleSystem>("Trail", detonator.transform).transform;
        GameObject root = Off(Obj("Cornet", null, 30f, 2f));
        var collider = Box(root, 1f, 1f, false);
        Health health = Life(root, 40);
        root.AddComponent<HealthChild>();
        var cornet = Add<AI_Cornet>("CornetBody", root.transform, 30f, 2f);
        cornet.gameObject.AddComponent<SpriteRenderer>();
        cornet.gameObject.AddComponent<AI_basic>().getAggroWhenVisible = true;
        cornet.parentTransform = root.transform; cornet.health = health; cornet.detonatingBulletPrefab = detonator;
        cornet.pointer = cornet.transform; cornet.shootingDelayPhase3 = 0.3f; cornet.delayAfterPhase3 = 1f;
        root.SetActive(true);
        // With the camera at 10 and the cornet at 30 it is unseen, and getAggroWhenVisible keeps
        // it idle.
        Host.Frame(30);
        Assert.Empty(Made("Detonator"));

        // Seen, it fires three volleys of four shells, each bursting into five downward pieces, then rests.
        cam.Teleport(new Vector3(25f, 0f, -10f));
        Until(() => Made("Detonator").Count == 12);
        Host.Frame(40);
        Assert.Equal(12, Made("Detonator").Count);
        // Five pieces 22.5 degrees apart, 225 to 315; rounding to one decimal absorbs float error
        // in eulerAngles.
        Assert.Equal(new[] { 225f, 247.5f, 270f, 292.5f, 315f }, Made("Shrapnel").Take(5).Select(s => (float)Math.Round(s.transform.eulerAngles.z, 1)));
        // The fourth volley comes after its rest of delayAfterPhase3.
        Until(() => Made("Detonator").Count == 16);

        // Its death frees the camera, turns off its colliders and stops its fire.
        root.GetComponent<HealthChild>().Damage(40);
        Host.Frame();
        Assert.True(!cam.xFreeze && cam.yFreeze && !collider.enabled);
        Host.Frame(100);
        Assert.Equal(16, Made("Detonator").Count);

        // A tank's shrapnel shell falls to its height of detonation and bursts; its pieces hit the player.
        GameObject piece = Prefab("Piece");
        var p = piece.AddComponent<EnemyBulletSelfAngled>();
        p.normalSpeed = 15f; p.maxLifeTime = 2f; p.damage = 100; p.layerMask = 1;
        var shell = Scene.Make<DetonatingBulletTank>("TankShell", s =>
        {
            s.transform.position = new Vector3(6f, 6f, 0f);
            s.speedY = 1f; s.heightOfDetonation = 3f; s.bulletPrefab = piece; s.angles = new[] { 225f, 270f };
            s.particlesGO = Add<ParticleSystem>("Trail", s.transform, 6f, 6f).transform;
        });
        Until(() => shell == null);
        Assert.Equal(2, Made("Piece").Count);
        Assert.All(Made("Piece"), g => Assert.Equal(9f, g.GetComponent<EnemyBulletSelfAngled>().speed));
        // Only one of the two pieces hits, for damage 100.
        Until(() => playerHealth.health == 100000 - 100);

        // The train boss, in a train above the origin: its guts float, its body rides on them until the wave stops; its bullet hits the player.
        Transform rig = new GameObject("Train").transform;
        rig.position = new Vector3(0f, 5f, 0f);
        // The position is set before the parent; Unity keeps the world position when parenting, so
        // guts stay at (14, 2) under the rig at y 5.
        var guts = Scene.Make<BossTrainGuts>("Guts", g => { g.transform.position = new Vector3(14f, 2f, 0f); g.transform.parent = rig; g.floatStrength = 0.5f; g.speed = 3f; });
        var train = Scene.Make<BossTrainBody>("TrainBody", b => { b.transform.position = new Vector3(14f, 3f, 0f); b.transform.parent = rig; b.guts = guts.transform; b.floatStrength = 0.2f; b.speed = 2f; });
        // With floatStrength 0.5 around y 2, the guts rise above 2.4 and then sink below 1.6.
        Until(() => guts.transform.position.y > 2.4f);
        Until(() => guts.transform.position.y < 1.6f);
        // The body rides about 1 above the guts, give or take 0.25.
        Assert.InRange(train.transform.position.y - guts.transform.position.y, 0.75f, 1.25f);
        Assert.NotEqual(3f, train.transform.position.y);
        train.StopWave();
        Host.Frame(10);
        // With the wave stopped, the body is back at its start y 3.
        Assert.Equal(3f, train.transform.position.y);
        var bullet = Scene.Make<BossTrainBullet>("TrainBullet", b =>
        {
            b.transform.position = new Vector3(12f, 1f, 0f);
            b.impactDefault = Prefab("Impact"); b.layerMask = 1;
            var body = b.gameObject.AddComponent<Rigidbody2D>();
            body.gravityScale = 0f; body.velocity = new Vector2(-20f, 0f);
        });
        Until(() => bullet == null);
        Assert.Equal(100000 - 200, playerHealth.health);
        // The player's hitbox at x 6 is 1 wide, so its right edge, where the bullet hits, is at
        // 6.5.
        Assert.Equal(6.5f, Made("Impact").Single().transform.position.x, 2);
    }
}
