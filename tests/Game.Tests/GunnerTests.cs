/*
 * Ground and turret enemy tests in an Arena level: a robot gunner, hell hounds, a skull on spines
 * and a tiger crusher. Each test builds its enemy through Scene.Make with fields set in the
 * inspector callback. It then steps frames and checks animator bools, positions, the player's
 * health (10000 before any hit) and live counts of what the enemy fires or leaves.
 */
using UnityEngine;
using Xunit;

public class GunnerTests
{
    /// <summary>
    /// Bullet prefab for the gunner: speed 10, a 5 second life, the given damage, hitting
    /// Arena.Mask.
    /// </summary>
    static GameObject Shot(int damage)
    {
        return Arena.Prefab<EnemyBulletDestroyable>("Shot", b => { b.speed = 10f; b.maxLifeTime = 5f; b.damage = damage; b.layerMask = Arena.Mask; });
    }

    [Fact]
    public void ARobotGunnerTurnsToThePlayerAsItsClipEndsAndShootsAtItUntilItIsDead()
    {
        Health player = Arena.Player(new Vector3(-4f, 2f, 0f));
        var gunner = Scene.Make<AI_RobotGunner>("Gunner", g =>
        {
            g.gameObject.AddComponent<Animator>();
            g.gameObject.AddComponent<AI_basic>().aggred = true;
            Arena.Mortal(g.gameObject, 30);
            g.enemyHealth = g.GetComponent<EnemyHealth>();
            g.enemyHealth.saveGameObject = true;
            g.transform.position = new Vector3(3f, -1f, 0f);
            g.shootingPos = Arena.Child(g, "Muzzle", 0f, 1f);
            g.goBullet = Shot(10);
            g.shootingDelayMax = 0.5f;
        });
        // With the player to the left, the first frame starts a turn. The scale stays 1 until
        // EndRotateTowardsPlayer clears Turning and flips it to -1.
        Host.Frame();
        var anim = gunner.GetComponent<Animator>();
        Assert.True(anim.GetBool("Turning"));
        Assert.Equal(1f, gunner.transform.localScale.x);
        gunner.EndRotateTowardsPlayer();
        Assert.Equal((false, -1f), (anim.GetBool("Turning"), gunner.transform.localScale.x));

        Arena.FrameUntil(() => Arena.Live("Shot").Count > 0);
        // From the muzzle at (3, -1) + (0, 1) = (3, 0) toward the player at (-4, 2), Atan2(2, -7)
        // is about 164 degrees.
        Assert.Equal(Mathf.Atan2(2f, -7f) * Mathf.Rad2Deg, Arena.Live("Shot")[0].transform.eulerAngles.z, 2);
        Arena.FrameUntil(() => player.health < 10000);
        // One hit takes the bullet's 10 damage off 10000.
        Assert.Equal(9990, player.health);

        // Moving the player behind the gunner starts another turn.
        Manager.player.transform.position = new Vector3(6f, -1f, 0f);
        Host.Frame();
        Assert.True(anim.GetBool("Turning"));
        // 30 damage kills it; its saved object stays, but the player's health holds at 9990 over
        // 60 more frames.
        gunner.GetComponent<Health>().Damage(30);
        Host.Frame();
        Host.Frame(60);
        Assert.Equal(9990, player.health);
    }

    [Fact]
    public void AHellHoundSeesThePlayerRunsAtItAndItsJumpBitesItOnce()
    {
        Health player = Arena.Player(new Vector3(-4f, -1f, 0f));
        AudioClip sound = Arena.Sfx();
        HellHoundAI Hound(float x) => Scene.Make<HellHoundAI>("HellHound", h =>
        {
            h.gameObject.AddComponent<SpriteRenderer>();
            h.gameObject.AddComponent<AudioSource>();
            h.gameObject.AddComponent<Health>().customNormalHealth = 30;
            h.gameObject.AddComponent<AI_basic>();
            h.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            h.gameObject.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(new AnimationClip("Hell_Hound_Jump", 0.5f));
            h.transform.position = new Vector3(x, -1f, 0f);
            h.breatheSounds = h.sniffingSounds = new[] { sound };
            h.attackSound = sound;
            h.layerPlayerObstacles = Arena.Mask;
            h.layerObstacles = 1 << Arena.GroundLayer;
            h.runSpeed = 4f; h.walkSpeed = 1f; h.jumpDistance = 2f; h.afterJumpRunTimeMax = 0.5f; h.idleTimeMax = 1f;
        });
        // The hound at x 5 aggroes on the first frame; the one at x 30 does not.
        HellHoundAI hound = Hound(5f), far = Hound(30f);
        Host.Frame();
        Assert.True(hound.aiBasic.aggred);
        Assert.False(far.aiBasic.aggred);
        var anim = hound.GetComponent<Animator>();
        Arena.FrameUntil(() => anim.GetBool("Attacking"));
        // It runs to about jumpDistance 2 short of the player at -4, so its x is near -2 when
        // Attacking turns on, and no bite has landed yet.
        Assert.InRange(hound.transform.position.x, -2.3f, -1.9f);
        Assert.Equal(1f, hound.transform.localScale.x);
        Assert.Equal(10000, player.health);

        // StartAttack is called directly. The bite takes 10 once, the hound runs on past the
        // player, and 20 more frames bring no second bite.
        hound.StartAttack();
        Arena.FrameUntil(() => !anim.GetBool("Attacking"));
        Assert.Equal(9990, player.health);
        Assert.True(hound.afterJumpRun);
        Host.Frame(20);
        Assert.True(hound.transform.position.x < -4.5f);
        Assert.Equal(9990, player.health);

        // One out of sight is aggroed only when hurt.
        Assert.False(far.aiBasic.aggred);
        // Five points out of its 30 are enough.
        far.GetComponent<Health>().Damage(5);
        Host.Frame();
        Assert.True(far.aiBasic.aggred);
    }

    [Fact]
    public void ASkullRisesOnItsSwayingSpinesShootsAfterItsTelegraphAndDiesOfTheirDamage()
    {
        Arena.Player(new Vector3(-4f, -1f, 0f));
        GameObject spine = Arena.Prefab<Spine>("Spine", s => s.speed = 3f);
        spine.AddComponent<HealthChild>();
        spine.AddComponent<ColorDamageDetector>().lerpSpeed = 5f;
        spine.AddComponent<Animator>();
        GameObject explosion = Arena.Prefab<Transform>("Explosion");
        var skull = Scene.Make<Skull>("Skull", s =>
        {
            s.gameObject.AddComponent<Health>().customNormalHealth = 30;
            s.transform.position = new Vector3(0f, -3f, 0f);
            // The head starts at y -3 - 1 = -4 and halts exactly at Stop, y -3 + 4 = 1.
            s.skull = Arena.Child(s, "Head", 0f, -1f);
            s.skull.gameObject.AddComponent<Spine>().speed = 3f;
            s.skullStop = Arena.Child(s, "Stop", 0f, 4f);
            s.spineStartPos = Arena.Child(s, "SpineStart", 0f, -2f);
            s.corpsesPos = Arena.Child(s, "CorpsesPos");
            s.shootPos = Arena.Child(s.skull, "Mouth");
            s.numberOfSpines = 3; s.spine = spine; s.skullSpeed = 4f; s.moveSize = 3f; s.startPosStep = 0.5f;
            s.spines = new System.Collections.Generic.List<GameObject>();
            s.corpses = Arena.Prefab<Transform>("Corpses");
            s.explosion = explosion; s.soundOfExplosion = Arena.Sound(); s.audioClip = Arena.Sfx();
            s.anim = s.gameObject.AddComponent<Animator>();
            s.bullet = Arena.Prefab<Transform>("Bullet");
            s.shootDelayNormal = 1f; s.telegraphDelay = 0.3f;
        });
        Host.Frame();
        // Three spines are spawned as children of the skull, and once the head is up the third
        // sits above the second.
        Assert.Equal(3, skull.spines.Count);
        Assert.True(skull.spines.TrueForAll(s => s.transform.parent == skull.transform));
        Arena.FrameUntil(() => skull.skull.position.y >= 1f);
        Assert.Equal(1f, skull.skull.position.y);
        Assert.True(skull.spines[2].transform.position.y > skull.spines[1].transform.position.y);

        // Over 140 frames the first spine never moves in x while the third sways between -2 and 2.
        // At frame 40 Shoot is on with no bullet yet, and two bullets exist by the end.
        float min = 0f, max = 0f, still = skull.spines[0].transform.position.x;
        for (int i = 0; i < 140; i++)
        {
            Host.Frame();
            min = Mathf.Min(min, skull.spines[2].transform.position.x);
            max = Mathf.Max(max, skull.spines[2].transform.position.x);
            Assert.Equal(still, skull.spines[0].transform.position.x);
            if (i == 40) Assert.True(skull.anim.GetBool("Shoot") && Arena.Live("Bullet").Count == 0);
        }
        Assert.Equal((-2f, 2f), (min, max));
        Assert.Equal(2, Arena.Live("Bullet").Count);

        // 10 damage on each of the three spines adds up to the skull's 30 health; it dies within a
        // frame, leaving four explosions and one corpses.
        foreach (GameObject s in skull.spines) s.GetComponent<HealthChild>().Damage(10, s.transform.position);
        Host.Frame();
        Assert.True(skull == null);
        Assert.Equal(4, Arena.Live("Explosion").Count);
        Assert.Single(Arena.Live("Corpses"));
    }

    [Fact]
    public void ATigerCrusherShellsUntilItsGunStopperLeavesTheScreenRollsOnceAggroedAndDiesFreeingTheCamera()
    {
        Arena.Player(new Vector3(-4f, -1f, 0f));
        // The camera starts frozen in x and blocked; the tiger's death is expected to clear
        // xFreeze.
        var chase = Camera.main.gameObject.AddComponent<ChasePlayerCamera>();
        chase.xFreeze = chase.blocked = true;
        var wheels = Scene.Make<AI_Tiger_Wheel_Master>("Wheels", w => w.anim0 = w.anim1 = w.anim2 = w.anim3 = w.anim4 = w.anim5 = w.gameObject.AddComponent<Animator>());
        GameObject ball = Arena.Prefab<Rigidbody2D>("Ball");
        var tiger = Scene.Make<AI_Tiger_Crusher>("Tiger", t =>
        {
            t.gameObject.AddComponent<AI_basic>();
            t.gameObject.AddComponent<Health>().customNormalHealth = 30;
            t.transform.position = new Vector3(6f, -1f, 0f);
            t.anim = t.gameObject.AddComponent<Animator>();
            t.bullet = ball;
            t.gun = Arena.Child(t, "Gun", -1f, 1f);
            t.gunFirePos = Arena.Child(t.gun, "FirePos", -1f, 0f);
            t.mainspRenderer = Arena.Child(t, "Body").gameObject.AddComponent<SpriteRenderer>();
            t.wheels = wheels;
            t.speedNormal = 2f; t.waitingTimeMax = 0.5f; t.movingUpTimeMax = 0.3f; t.upDownMovingDelta = 0.2f; t.shootDelayMax = 0.5f;
        });
        var stopper = Scene.Make<ForestTigerCrusherGunStopper>("Stopper", s => { s.gameObject.AddComponent<SpriteRenderer>(); s.tiger = tiger; });
        // While not aggroed, the tiger stays at x 6 for 30 frames but shells, its first ball
        // moving at -7 in x.
        Host.Frame(30);
        Assert.Equal(6f, tiger.transform.position.x);
        Assert.Equal(-7f, Arena.Live("Ball")[0].GetComponent<Rigidbody2D>().velocity.x, 3);

        tiger.GetComponent<AI_basic>().aggred = true;
        // After aggro the wheels stay still for 24 frames, then spin as the tiger rolls left.
        Host.Frame(24);
        Assert.False(wheels.anim0.GetBool("Moving"));
        float low = 0f;
        // The body's lowest y of -1.2 is its start of -1 less upDownMovingDelta 0.2.
        for (int i = 0; i < 20; i++) { Host.Frame(); low = Mathf.Min(low, tiger.mainspRenderer.transform.position.y); }
        Assert.True(wheels.anim0.GetBool("Moving") && tiger.transform.position.x < 6f);
        Assert.Equal(-1.2f, low, 3);

        // Moving the stopper out to x 30 stops the shelling: no new balls over 30 frames.
        stopper.transform.position = new Vector3(30f, 0f, 0f);
        Host.Frame();
        int balls = Arena.Live("Ball").Count;
        Host.Frame(30);
        Assert.Equal(balls, Arena.Live("Ball").Count);

        tiger.GetComponent<Health>().Damage(30);
        Host.Frame();
        Assert.True(tiger.dead && !wheels.anim0.GetBool("Moving") && !chase.xFreeze);
    }
}
