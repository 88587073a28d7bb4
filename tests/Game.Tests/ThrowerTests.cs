/*
 * Covers grenade throwers, bazookers, an unseen thrower group and vomiters in an Arena scene with
 * the player placed to one side. Each test builds prefabs and an enemy, advances frames until a
 * state appears, and fires clip events by hand with Arena.ClipEvent. It then checks each
 * projectile's launch velocity, its flight, the damage dealt and what it leaves behind. The
 * off-screen cases check that enemies are destroyed or stay idle. Bazooker builds both rocket
 * launchers with a shoot position 0.5 above them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ThrowerTests
{
    [Fact]
    public void AGrenadeThrowerWakesOnScreenTurnsToThePlayerAndItsGrenadeHurtsIt()
    {
        Health player = Arena.Player(new Vector3(3f, 0f, 0f));
        GameObject grenade = Arena.Prefab<GrenadeContact>("Grenade", g => { g.explosion = Arena.Prefab<Transform>("Explosion"); g.soundObj = Arena.Sound(); g.sound = Arena.Sfx(); g.lifeTime = 5f; });
        grenade.AddComponent<Rigidbody2D>();
        grenade.AddComponent<CircleCollider2D>().radius = 0.2f;
        var thrower = Scene.Make<AI_Grenade_Thrower>("Thrower", t =>
        {
            t.gameObject.AddComponent<SpriteRenderer>();
            t.gameObject.AddComponent<Animator>();
            t.transform.position = new Vector3(-3f, 0f, 0f);
            t.transform.localScale = new Vector3(-1f, 1f, 1f);
            t.shootingDelayMaxNormal = 0.5f;
            t.throwPoint = Arena.Child(t, "ThrowPoint");
            t.grenade = grenade;
            t.throwPower = 5f; t.gravityScale = 1f;
        });
        Host.Frame();
        Assert.True(thrower.enabled);
        var anim = thrower.GetComponent<Animator>();
        Arena.FrameUntil(() => anim.GetBool("Shooting"));
        // The thrower is placed at -3 facing left (scale -1) and turns right toward the player at
        // x 3.
        Assert.Equal(1f, thrower.transform.localScale.x);

        // Fires the shoot clip's event by hand, then ends the shot.
        Arena.ClipEvent(thrower, "Shoot");
        thrower.EndShoot();
        GameObject thrown = Arena.Live("Grenade")[0];
        // Facing right, the thrower puts throwPower 5 into both axes: (5, 5).
        Assert.Equal(new Vector2(5f, 5f), thrown.GetComponent<Rigidbody2D>().velocity);
        Arena.FrameUntil(() => thrown == null, 100);
        // The player starts at 10000 health, so the grenade took 1000.
        Assert.Equal(9000, player.health);
        Assert.Single(Arena.Live("Explosion"));
        Assert.True(Arena.Live("Sound")[0].GetComponent<AudioSource>().isPlaying);

        // Off the screen it is gone.
        thrower.transform.position = new Vector3(-20f, 0f, 0f);
        Host.Frame();
        Assert.True(thrower == null);
    }

    /// <summary>
    /// Builds a bazooker at (x, y) with ShootPos 0.5 above it; shitting sets shittingrocket, which
    /// the test pairs with a ShittingMissle rocket.
    /// </summary>
    static AI_Bazooker Bazooker(float x, float y, GameObject rocket, bool shitting)
    {
        return Scene.Make<AI_Bazooker>("Bazooker", b =>
        {
            b.gameObject.AddComponent<SpriteRenderer>();
            b.gameObject.AddComponent<Animator>();
            b.transform.position = new Vector3(x, y, 0f);
            b.shootPos = Arena.Child(b, "ShootPos", 0f, 0.5f);
            b.rocket = rocket;
            b.shootingDelayMax = 0.5f;
            b.shittingrocket = shitting;
        });
    }

    [Fact]
    public void ABazookerWaitsForItsHalfHomingMissileWhichArcsOverOntoThePlayerAndItsShittingMissileDropsBullets()
    {
        Health player = Arena.Player(new Vector3(-4f, -1f, 0f));
        GameObject impact = Arena.Prefab<Transform>("Impact");
        GameObject half = Arena.Prefab<HomingMissleHalf>("Half", m =>
        {
            m.layerMask = Arena.Mask; m.speed = 5f; m.rotationSpeed = 90f; m.rotationSpeedFast = 120f; m.angleMax = 5f; m.impactDefault = impact;
            m.spRotator = Arena.Child(m, "Sprite").gameObject.AddComponent<SpriteRotator>();
            m.particles = Arena.Child(m, "Smoke").gameObject;
            m.particles.AddComponent<ParticleSystem>().Play();
        });
        AI_Bazooker bazooker = Bazooker(4f, -1f, half, false);
        GameObject dropping = Arena.Prefab<ShittingMissleBullet>("Dropping", b => b.speed = 5f);
        AI_Bazooker shitter = Bazooker(6f, 3f, Arena.Prefab<ShittingMissle>("Shitting", m => { m.speed = 4f; m.lifeTimeMax = 2f; m.spawnTimeMaxNormal = 0.25f; m.bullet = dropping; m.explosion = Arena.Prefab<Transform>("Blast"); }), true);
        Host.Frame();
        // At x 4, with the player at x -4, the bazooker faces left.
        Assert.Equal(-1f, bazooker.transform.localScale.x);
        Arena.FrameUntil(() => Arena.Live("Half").Count > 0);
        GameObject missile = Arena.Live("Half")[0];
        GameObject shit = Arena.Live("Shitting")[0];
        GameObject smoke = missile.GetComponent<HomingMissleHalf>().particles;
        // The half-homing missile starts level, at angle 0.
        Assert.Equal(0f, missile.transform.eulerAngles.z);

        float highest = -1f;
        // Steps until the missile is gone or 200 frames pass. It tracks the missile's highest y
        // and checks that only one Half exists while it flies, so the bazooker does not fire again
        // in the meantime.
        for (int i = 0; i < 200 && missile != null; i++)
        {
            Host.Frame();
            if (missile != null) highest = Mathf.Max(highest, missile.transform.position.y);
            Assert.Equal(missile != null ? 1 : 0, Arena.Live("Half").Count);
        }
        Assert.True(missile == null);
        // The missile rose above y 2 from a shoot position at y -0.5 before coming down onto the
        // player.
        Assert.True(highest > 2f);
        Assert.Equal(9000, player.health);
        // The impact lands about 0.5 to the right of the player at x -4.
        Assert.InRange(Arena.Live("Impact")[0].transform.position.x, -3.6f, -3.4f);
        // The smoke outlives the missile: it is detached from it and its particles are stopped.
        Assert.True(smoke != null && smoke.transform.parent == null && smoke.GetComponent<ParticleSystem>().isStopped);

        // Once the missile is gone, a new one follows within 30 frames.
        Arena.FrameUntil(() => Arena.Live("Half").Count > 0, 30);
        Assert.Single(Arena.Live("Half"));

        // The shitting missile flew left, dropping bullets that fall, and exploded at its life's end.
        Assert.True(shit == null);
        // Starting from x 6 at speed 4 over its 2 s life, the shitting missile ends at 6 - 4 × 2 =
        // -2.
        Assert.InRange(Arena.Live("Blast")[0].transform.position.x, -2.1f, -1.9f);
        Assert.True(Arena.Live("Dropping").Count >= 3);
        // At least one dropping fell below y 0 and left of x 5.
        Assert.Contains(Arena.Live("Dropping"), d => d.transform.position.y < 0f && d.transform.position.x < 5f);
    }

    [Fact]
    public void AnUnseenThrowerWakesWithItsMarkerItsGrenadeBouncesTowardsThePlayerAndExplodesAndItGoesWithTheMarker()
    {
        Arena.Player(new Vector3(-4f, -1f, 0f));
        Scene.Block(0f, -2.5f, 40f, 1f, 0);
        GameObject grenade = Arena.Prefab<EnemyGrenade>("Grenade", g => { g.lifeTimeMax = 3f; g.forceAddedAtCollision = 5f; g.goExplosions = new[] { Arena.Prefab<Transform>("Explosion") }; g.soundsToPlay = new[] { Arena.Sfx() }; });
        grenade.AddComponent<Rigidbody2D>();
        grenade.AddComponent<CircleCollider2D>().radius = 0.2f;
        grenade.AddComponent<AudioSource>();
        var throwers = new GameObject("Throwers");
        // The throwers start inactive; the marker at x 12, which is given this group as its
        // holder, is what switches them on.
        throwers.SetActive(false);
        throwers.transform.position = new Vector3(8f, 0f, 0f);
        var t = throwers.AddComponent<GrenadeThrowerInvis>();
        t.attackDelayMax = 0.5f; t.grenade = grenade; t.throwPowerY = 4f; t.gravityScale = 1f; t.grenadeOrderInLayer = 5;
        Scene.Make<InvisGrenadeThrowerHolder>("Marker", h => { h.gameObject.AddComponent<SpriteRenderer>(); h.holder = throwers; h.gameObject.AddComponent<InvisGrenadeThrowerDestroyer>().go = throwers; h.transform.position = new Vector3(12f, 0f, 0f); });
        Host.Frame(5);
        // With the camera not yet moved, the group stays off.
        Assert.False(throwers.activeSelf);
        // Moving the camera to x 4 brings the marker near, which activates the group.
        Camera.main.transform.position = new Vector3(4f, 0f, -10f);
        Host.Frame();
        Assert.True(throwers.activeSelf);

        Arena.FrameUntil(() => Arena.Live("Grenade").Count > 0);
        GameObject first = Arena.Live("Grenade")[0];
        Rigidbody2D body = first.GetComponent<Rigidbody2D>();
        // At launch the velocity is -3 across and throwPowerY 4 up, and the sorting order comes
        // from grenadeOrderInLayer 5.
        Assert.Equal((-3f, 4f, 5), (body.velocity.x, body.velocity.y, first.GetComponent<SpriteRenderer>().sortingOrder));
        Arena.FrameUntil(() => first.GetComponent<AudioSource>().isPlaying);
        // When its sound starts, x is near -3 - 5 = -8, matching forceAddedAtCollision 5 added to
        // the left.
        Assert.InRange(body.velocity.x, -8.5f, -7.5f);
        Arena.FrameUntil(() => first == null);
        // The grenade ends in a single explosion.
        Assert.Single(Arena.Live("Explosion"));

        // With the camera far left, the InvisGrenadeThrowerDestroyer on the marker, whose go is
        // this group, leaves the throwers destroyed.
        Camera.main.transform.position = new Vector3(-10f, 0f, -10f);
        Host.Frame();
        Assert.True(throwers == null);
    }

    [Fact]
    public void VomitersThrowByTheirDelaysInTheirFlipsDirectionOnesSeenThrowThreeAndTheirVomitHurtsThePlayer()
    {
        Health player = Arena.Player(new Vector3(3f, 0f, 0f));
        GameObject vomit = Arena.Flying<BulletBallistic>("Vomit", b => { b.damage = 100; b.layerMask = Arena.Mask; });
        var womiter = Scene.Make<Womiter>("Womiter", w =>
        {
            w.animator = w.gameObject.AddComponent<Animator>();
            w.transform.position = new Vector3(0f, 0.5f, 0f);
            (w.delayMax, w.gravityScale, w.throwPower, w.sign, w.bullet, w.firePos) = (0.5f, 1f, 6f, 1f, vomit, Arena.Child(w, "FirePos"));
        });
        // With delayMax 0.5, the Fire flag is still off after 24 frames and on after the 25th.
        Host.Frame(24);
        Assert.False(womiter.animator.GetBool("Fire"));
        Host.Frame();
        Assert.True(womiter.animator.GetBool("Fire"));
        Arena.ClipEvent(womiter, "Fire");
        // The vomit leaves at (throwPower 6 × sign 1, 0).
        Assert.Equal(new Vector2(6f, 0f), Arena.Live("Vomit")[0].GetComponent<Rigidbody2D>().velocity);
        Arena.FrameUntil(() => player.health < 10000, 100);
        // Vomit damage 100 takes the player from 10000 to 9900.
        Assert.Equal(9900, player.health);

        // Unseen it waits; seen, it throws three at once, faster, slower and the main power between.
        var multiple = Scene.Make<WomiterMultiple>("WomiterMultiple", w =>
        {
            w.gameObject.AddComponent<SpriteRenderer>();
            w.animator = w.gameObject.AddComponent<Animator>();
            w.transform.position = new Vector3(30f, 0f, 0f);
            (w.numberOfBullets, w.delayMaxNormal, w.sign, w.bullet, w.firePos) = (3, 0.2f, -1f, vomit, Arena.Child(w, "FirePos"));
            (w.minThrowPower, w.maxThrowPower, w.minThrowPowerLeft, w.maxThrowPowerLeft, w.minThrowPowerRight, w.maxThrowPowerRight) = (4f, 4f, 1f, 1f, 2f, 2f);
            (w.leftY, w.midY, w.rightY) = (1f, 2f, 3f);
        });
        Host.Frame(20);
        Assert.False(multiple.enabled || multiple.animator.GetBool("Fire"));
        // Moved to x 6 it is seen, and by 12 frames it is firing.
        multiple.transform.position = new Vector3(6f, 0f, 0f);
        Host.Frame(12);
        Assert.True(multiple.animator.GetBool("Fire"));
        int before = Arena.Live("Vomit").Count;
        Arena.ClipEvent(multiple, "Fire");
        // With sign -1, the main throw is (-4, midY 2), the left one (-(4 - 1), leftY 1) and the
        // right one (-(4 + 2), rightY 3), read from the vomit made after the count was taken.
        Assert.Equal(new[] { new Vector2(-4f, 2f), new Vector2(-3f, 1f), new Vector2(-6f, 3f) },
            Arena.Live("Vomit").Skip(before).Select(v => v.GetComponent<Rigidbody2D>().velocity));

        // A flask breaks into its crawler.
        GameObject crawler = Arena.Prefab<Transform>("Crawler");
        var flask = Scene.Make<Flask>("Flask", f => { f.crawler = crawler; f.spawnPos = Arena.Child(f, "SpawnPos", 1f, 0f); });
        Host.Frame();
        Assert.True(flask == null);
        // One frame destroys the flask and leaves its crawler at the spawn position (1, 0, 0).
        Assert.Equal(new Vector3(1f, 0f, 0f), Arena.Live("Crawler")[0].transform.position);
    }
}
