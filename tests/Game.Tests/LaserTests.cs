/*
 * Runs two laser hazards frame by frame against a level camera and a player hitbox from
 * HazardScene. The first test moves the camera onto a laser holder at x 30 and away again, to
 * check that the beam only switches on once seen, kills the player only while on, and that the
 * holder is destroyed when its end child leaves the view. The second test runs a shaft laser on
 * easy difficulty through its wait, warm-up, firing and stop, beside a laser liner that is started
 * by hand, sweeps towards its stop point and is then replaced by its deactivated prefab.
 */
using UnityEngine;
using Xunit;
using static HazardScene;

public class LaserTests
{
    [Fact]
    public void ALaserHolderTurnsItsBeamOnWhenSeenTheBeamKillsThePlayerOnlyWhileOnAndTheHolderGoesWithItsEndOutOfSight()
    {
        // The camera starts at x 0, so the holder placed at x 30 is out of view.
        Camera cam = Level();
        Health player = Hitbox(new Vector3(30f, 0f, 0f));
        var holder = Scene.Make<LaserHolder>("LaserHolder", h =>
        {
            Sprite(h, 30f);
            h.childs = new[] { Child(h, "Beam") };
            h.childs[0].AddComponent<LaserBeam>();
            Box(h.childs[0], 0.5f, 10f);
            GameObject end = Child(h, "End");
            end.AddComponent<SpriteRenderer>();
            end.AddComponent<LaserHolderDestroyer>();
        });
        Host.Frame(5);
        // Out of sight, the beam stays off and the player keeps its full 300 health.
        Assert.Equal((false, 300), (holder.childs[0].activeSelf, player.health));
        cam.transform.position = new Vector3(30f, 0f, -10f);
        Host.Frame(3);
        // Seen, the beam switches on and its trigger takes all 300 health.
        Assert.Equal((true, 0), (holder.childs[0].activeSelf, player.health));
        cam.transform.position = new Vector3(0f, 0f, -10f);
        Host.Frame(2);
        // The end child is out of view again, so the whole holder has been destroyed and compares
        // equal to null.
        Assert.True(holder == null);
    }

    [Fact]
    public void AShaftLaserWaitsItsDifficultysTimeWarmsUpFiresAndStopsAndALaserLinerSweepsItsScrollingBeamToItsStop()
    {
        Level();
        // Difficulty 0 is easy, so the shaft laser waits its timePassiveMaxEasy of 2 s rather than
        // the normal 1 s.
        Manager.difficulty = 0;
        var shaft = Scene.Make<ShaftOrdinaryLaser>("ShaftLaser", s =>
        {
            (s.particles, s.laser) = (Sprite(s).gameObject.AddComponent<ParticleSystem>(), Child(s, "Laser"));
            s.laser.SetActive(false);
            (s.holeLeft, s.holeRight) = (Child(s, "HoleLeft").AddComponent<Animator>(), Child(s, "HoleRight").AddComponent<Animator>());
            (s.timePassiveMax, s.timePassiveMaxEasy, s.timePassiveMaxNormal, s.warmingTimeMax, s.timeActiveMax) = (0.5f, 2f, 1f, 0.5f, 1f);
        });
        Floor(0f, 0f, 40f);
        var liner = Scene.Make<LaserLiner>("LaserLiner", l =>
        {
            l.transform.position = new Vector3(0f, 5f, 0f);
            (l.laserBeam, l.fire, l.stopPos) = (Child(l, "Beam").transform, Child(l, "Fire").transform, Child(l, "Stop", 2f).transform);
            // Unparented so the stop point stays at x 2 while the liner moves.
            l.stopPos.parent = null;
            l.laserBeam.gameObject.AddComponent<SpriteRenderer>();
            LaerScroll scroll = l.laserBeam.gameObject.AddComponent<LaerScroll>();
            (scroll.speed, scroll.speedX) = (0.6f, 0.1f);
            (l.deactivatedLaserLiner, l.layerMask, l.dirX, l.speed, l.firePosX) = (Prefab("LaserLinerOff"), 1 << Ground, 1f, 1f, 0.25f);
        });
        Host.Frame(10);
        // Before ActivateLaser the liner neither moves nor shows its fire.
        Assert.False(liner.transform.position.x != 0f || liner.fire.gameObject.activeSelf);
        liner.ActivateLaser(); // the boss's clip event
        Host.Frame();
        Assert.True(liner.fire.gameObject.activeSelf);
        Assert.Equal(80f, liner.laserBeam.localScale.y, 3);
        Assert.Equal(0.27f, liner.fire.position.x, 3);
        Assert.Equal(0f, liner.fire.position.y, 3);

        Host.Frame(79);
        // Still within its passive wait, the shaft laser has not started its particles.
        Assert.False(shaft.particles.isPlaying);
        Vector2 offset = liner.laserBeam.GetComponent<SpriteRenderer>().material.mainTextureOffset;
        Assert.Equal(0.18f, offset.x, 3);
        Assert.Equal(0.08f, offset.y, 3);
        Host.Frame(15);
        // Warm-up: the particles play and both holes are set to fire, but the laser itself is not
        // on yet.
        Assert.True(shaft.particles.isPlaying && shaft.holeLeft.GetBool("Fire") && shaft.holeRight.GetBool("Fire") && !shaft.laser.activeSelf);
        Host.Frame(20);
        Assert.True(liner == null);
        // On reaching its stop, the liner is destroyed and exactly one LaserLinerOff is spawned
        // there, at x 2.
        Assert.Equal(2f, Assert.Single(Spawned.all).transform.position.x, 1);
        Host.Frame(10);
        Assert.True(shaft.laser.activeSelf);
        Host.Frame(55);
        Assert.False(shaft.laser.activeSelf || shaft.particles.isPlaying);
        // After its active time the laser goes off, the particles stop and both holes are set to
        // close.
        Assert.True(shaft.holeLeft.GetBool("Close") && shaft.holeRight.GetBool("Close"));
    }
}
