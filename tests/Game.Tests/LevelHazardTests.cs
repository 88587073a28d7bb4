/*
 * Runs level hazards frame by frame against a level camera and a player hitbox from HazardScene,
 * with spawned prefabs counted through Spawned.all. The acid fall warns with particles, plays its
 * sound, drops three layered acid drops that splash and hurt the player, and is destroyed once out
 * of view. The acid rain keeps dropping until its holder is gone. The slicer's animator flags and
 * clip events are stepped by hand next to a fire that burns only while seen, and a mined bridge
 * drops its plates one by one, with only the plate that meets the player blowing up. The last test
 * checks that the base bridge moves the camera, then places explosions along its length.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static HazardScene;

public class LevelHazardTests
{
    /// <summary>
    /// A counted acid prefab that falls at speed 10 for a height of 3 and shows the given splash.
    /// </summary>
    static GameObject Acid(string name, GameObject splash)
    {
        GameObject acid = Prefab(name, typeof(SpriteRenderer));
        FallinLiquid liquid = acid.AddComponent<FallinLiquid>();
        (liquid.speed, liquid.height, liquid.goSplash) = (10f, 3f, splash);
        Box(acid, 0.2f, 0.2f);
        return acid;
    }

    [Fact]
    public void AcidFallWarnsThenDropsLayeredAcidThatHurtsThePlayerAndAcidRainSplashesUntilItsLastDrop()
    {
        Camera cam = Level();
        Health player = Hitbox(new Vector3(0f, -2f, 0f), 1000);
        var splash = new GameObject("Splash");
        splash.SetActive(false);
        var fall = Scene.Make<AcidFall>("AcidFall", a =>
        {
            a.audioSource = Sprite(a).gameObject.AddComponent<AudioSource>();
            (a.audioSource.clip, a.particles) = (Clip(1f), a.gameObject.AddComponent<ParticleSystem>());
            (a.acid, a.firePos, a.layerOfAcidSprite) = (Acid("Acid", splash), a.transform, 10);
            (a.delayWaitingMax, a.timeParticlesMax, a.delayFiringMax, a.delaySubFiringMax) = (1f, 0.5f, 0.4f, 0.11f); // normal: waits 1.5 s
        });
        Host.Frame(60);
        // After about a second only the warning particles run: no sound yet and no acid spawned.
        Assert.True(fall.particles.isPlaying && !fall.audioSource.isPlaying && Spawned.all.Count == 0);
        Host.Frame(20);
        Assert.True(fall.audioSource.isPlaying);
        Host.Frame(40);
        // All drops have already been destroyed on impact, which showed the splash, and the
        // particles have stopped.
        Assert.True(!fall.particles.isPlaying && splash.activeSelf && Spawned.all.All(d => d == null));
        // Each drop sorts one above the last, counting up from layerOfAcidSprite 10.
        Assert.Equal(new[] { 11, 12, 13 }, Spawned.all.Select(d => d.GetComponent<SpriteRenderer>().sortingOrder));
        // The three drops took 300 of the player's 1000 health.
        Assert.Equal(700, player.health);
        cam.transform.position = new Vector3(20f, 0f, -10f);
        Host.Frame();
        // With the camera 20 units away, the acid fall destroys itself.
        Assert.True(fall == null);

        // Cleared so that only the rain's drops are counted from here on.
        Spawned.all.Clear();
        splash.SetActive(false);
        var rain = Scene.Make<AcidRain>("AcidRain", r =>
        {
            (r.transform.parent, r.acidPrefab, r.splash) = (new GameObject("Pipe").transform, Acid("AcidDrop", null), splash);
            (r.delayBetweenSpawnMax, r.spawnTimeMax, r.delayBetweenParticlesMax) = (1f, 0.3f, 0.1f);
        });
        Host.Frame(72);
        Assert.True(splash.activeSelf);
        Host.Frame(12);
        Assert.False(splash.activeSelf);
        int drops = Spawned.all.Count;
        rain.transform.parent = null; // its holder is gone
        Host.Frame(160);
        // After its holder is gone the rain drops once more and then goes, along with its splash
        // object.
        Assert.True(drops >= 3 && splash == null);
        Assert.Equal(drops + 1, Spawned.all.Count);
    }

    [Fact]
    public void ASlicerOpensAndClosesItsKillerFireBurnsWhileSeenAndAMinedBridgeDropsItsPlatesWhoseMinesBlowUpOnlyOnThePlayer()
    {
        Camera cam = Level();
        var slicer = Scene.Make<Slicer>("Slicer", s =>
        {
            (s.anim, s.particles) = (Sprite(s).gameObject.AddComponent<Animator>(), s.gameObject.AddComponent<ParticleSystem>());
            (s.killer, s.blocker) = (Child(s, "Killer"), Child(s, "Blocker"));
            s.killer.SetActive(false);
            (s.closeTimeMax, s.openTimeMax, s.preCloseTimeMax) = (1f, 1f, 0.5f);
        });
        var fire = Scene.Make<BaseFire>("BaseFire", f => { Sprite(f, 20f); (f.go1, f.go2) = (Child(f, "Fire1"), Child(f, "Fire2")); });
        Host.Frame(45);
        // Before its close time ends the slicer is not yet open, and the fire at x 20 is off while
        // out of view.
        Assert.False(slicer.anim.GetBool("Open") || fire.go1.activeSelf || fire.go2.activeSelf);
        Host.Frame(10);
        Assert.True(slicer.anim.GetBool("Open"));
        slicer.OpenTheGate(); // the opening clip's events
        slicer.EnableKiller();
        Assert.True(slicer.killer.activeSelf && !slicer.blocker.activeSelf);
        Host.Frame(50);
        // After the open time it sets PreClose first, and Close only preClose time later.
        Assert.True(slicer.anim.GetBool("PreClose") && !slicer.anim.GetBool("Close"));
        Host.Frame(25);
        Assert.True(slicer.anim.GetBool("Close"));
        slicer.SpawnParticles(); // the closing clip's event
        Assert.True(slicer.particles.isPlaying && slicer.blocker.activeSelf && !slicer.killer.activeSelf);
        cam.transform.position = new Vector3(20f, 0f, -10f);
        Host.Frame();
        // Moving the camera to x 20 destroys the slicer and lights the fire, which is now in view.
        Assert.True(slicer == null && fire.go1.activeSelf && fire.go2.activeSelf);
        cam.transform.position = new Vector3(40f, 0f, -10f);
        Host.Frame();
        // At x 40 the fire is out of view again and is destroyed.
        Assert.True(fire == null);

        Health player = Hitbox(new Vector3(30f, 0f, 0f));
        // Ground from x 41 to 48 with its top at -2.5, under plates 1 to 4 but not under plate 0
        // at x 40.
        Floor(44.5f, -2.5f, 7f);
        MinedPlatform[] plates = Enumerable.Range(0, 5).Select(i => Scene.Make<MinedPlatform>("Plate" + i, p =>
        {
            // Plates at x 40, 41.5, 43, 44.5 and 46, held still until the bridge releases them.
            p.transform.position = new Vector3(40f + 1.5f * i, 0f, 0f);
            p.rgBody = p.gameObject.AddComponent<Rigidbody2D>();
            p.rgBody.simulated = false;
            (p.boxCollider2D, p.layerMask, p.explosion) = (Box(p.gameObject), 1 << PlayerLayer, Prefab("Explosion"));
        })).ToArray();
        var bridge = Scene.Make<MinedBridge>("MinedBridge", b =>
        {
            // The bridge's trigger sits at x 38; the player stepping into it starts the drop and
            // destroys the bridge.
            Box(b.gameObject, 1f, 3f).transform.position = new Vector3(38f, 0f, 0f);
            (b.plate0, b.plate1, b.plate2, b.plate3, b.plate4) = (plates[0], plates[1], plates[2], plates[3], plates[4]);
            (b.timer1, b.timer2, b.timer3, b.timer4) = (0.2f, 0.4f, 0.6f, 0.8f);
        });
        Host.Frame(5);
        Assert.DoesNotContain(plates, p => p.rgBody.simulated);
        player.transform.position = new Vector3(38f, 0f, 0f);
        Host.Frame(2);
        Assert.True(bridge == null && plates[0].rgBody.simulated && !plates[1].rgBody.simulated);
        // The player moves under plate 0, so only that plate lands on the player's layer.
        player.transform.position = new Vector3(40f, -3f, 0f);
        Host.Frame(15);
        // Plate 1 is released once its timer has passed.
        Assert.True(plates[1].rgBody.simulated && !plates[2].rgBody.simulated);
        Host.Frame(40);
        // Plate 0 blew up on the player and is gone, while plate 1 fell past the floor's top
        // without exploding.
        Assert.True(plates[0] == null && plates[1] != null && plates[1].transform.position.y < -2.5f);
        Assert.Equal(40f, Assert.Single(Spawned.all).transform.position.x);
        // By now every plate still present has been released.
        Assert.DoesNotContain(plates, p => p != null && !p.rgBody.simulated);
    }

    [Fact]
    public void TheBaseBridgeTurnsTheCameraThenBlowsUpAlongItsLengthAndIsGone()
    {
        Camera cam = Level();
        var chase = cam.gameObject.AddComponent<ChasePlayerCamera>();
        (chase.target, chase.smooth) = (Scene.Player().transform, 5f);
        GameObject[] parts = new[] { "Cover", "Bridge", "Floor", "BorderLeft", "BorderRight", "Mirror" }.Select(n => new GameObject(n)).ToArray();
        parts[0].SetActive(false);
        var blast = Scene.Make<BaseBridgeExplosion>("BridgeExplosion", b =>
        {
            (b.audioSource, b.chaseCam, b.explosionGO) = (b.gameObject.AddComponent<AudioSource>(), chase, Prefab("Explosion"));
            (b.audioSource.clip, b.audioSource.playOnAwake) = (Clip(1f), false);
            (b.cover, b.bridge, b.floor, b.cameraBorderLeft, b.cameraBorderRight, b.cameraMirror) = (parts[0], parts[1], parts[2], parts[3], parts[4], parts[5]);
            (b.pos, b.pos2, b.step, b.yRandom, b.numberOfSteps) = (new Vector2(2f, -1f), new Vector2(6f, -3f), 1.5f, 0.5f, 4);
            (b.changeCameraAfterDelayMax, b.waitMax) = (0.5f, 1f);
        });
        Host.Frame(30);
        Assert.True(chase.changingPosition && !parts[0].activeSelf && !blast.audioSource.isPlaying);
        // Before anything blows up, the camera is sent towards pos2, here (6, -3).
        Assert.Equal((6f, -3f), (chase.lastPosX, chase.lastPosY));
        Host.Frame(25);
        // The blast sounds, the cover appears and every other bridge part is hidden.
        Assert.True(blast.audioSource.isPlaying && parts[0].activeSelf && parts.Skip(1).All(p => !p.activeSelf));
        Assert.Equal(new[] { 2f, 3.5f, 5f, 6.5f }, Spawned.all.Select(e => e.transform.position.x));
        Assert.All(Spawned.all, e => Assert.InRange(e.transform.position.y, -1.5f, -0.5f));
        // The camera's x is frozen while y stays free and heads down.
        Assert.True(chase.xFreeze && !chase.yFreeze && chase.yHeading == -1f);
        Host.Frame(260);
        // After its wait the explosion object destroys itself.
        Assert.True(blast == null);
    }
}
