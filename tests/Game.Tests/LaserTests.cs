using UnityEngine;
using Xunit;
using static HazardScene;

public class LaserTests
{
    [Fact]
    public void ALaserHolderTurnsItsBeamOnWhenSeenTheBeamKillsThePlayerOnlyWhileOnAndTheHolderGoesWithItsEndOutOfSight()
    {
        Camera cam = Level();
        Health player = Hitbox(new Vector3(30f, 0f, 0f));
        var holder = Scene.Make<LaserHolder>("LaserHolder", h =>
        {
            h.transform.position = new Vector3(30f, 0f, 0f);
            h.gameObject.AddComponent<SpriteRenderer>();
            GameObject beam = Child(h, "Beam");
            beam.AddComponent<LaserBeam>();
            Box(beam, 0.5f, 10f);
            h.childs = new[] { beam };
            GameObject end = Child(h, "End");
            end.AddComponent<SpriteRenderer>();
            end.AddComponent<LaserHolderDestroyer>();
        });
        Host.Frame(5);
        Assert.False(holder.childs[0].activeSelf);
        Assert.Equal(300, player.health);

        cam.transform.position = new Vector3(30f, 0f, -10f);
        Host.Frame(3);
        Assert.True(holder.childs[0].activeSelf);
        Assert.Equal(0, player.health);

        cam.transform.position = new Vector3(0f, 0f, -10f);
        Host.Frame(2);
        Assert.True(holder == null);
    }

    [Fact]
    public void AShaftLaserWaitsItsDifficultysTimeWarmsUpFiresAndStopsAndALaserLinerSweepsItsScrollingBeamToItsStop()
    {
        Level();
        Manager.difficulty = 0;
        var shaft = Scene.Make<ShaftOrdinaryLaser>("ShaftLaser", s =>
        {
            s.gameObject.AddComponent<SpriteRenderer>();
            s.particles = s.gameObject.AddComponent<ParticleSystem>();
            s.laser = Child(s, "Laser");
            s.laser.SetActive(false);
            s.holeLeft = Child(s, "HoleLeft").AddComponent<Animator>();
            s.holeRight = Child(s, "HoleRight").AddComponent<Animator>();
            s.timePassiveMax = 0.5f;
            s.timePassiveMaxEasy = 2f;
            s.timePassiveMaxNormal = 1f;
            s.warmingTimeMax = 0.5f;
            s.timeActiveMax = 1f;
        });
        var ground = new GameObject("Ground");
        ground.layer = Ground;
        ground.transform.position = new Vector3(0f, -0.5f, 0f);
        Box(ground, 40f, 1f, false);
        var liner = Scene.Make<LaserLiner>("LaserLiner", l =>
        {
            l.transform.position = new Vector3(0f, 5f, 0f);
            l.laserBeam = Child(l, "Beam").transform;
            l.laserBeam.gameObject.AddComponent<SpriteRenderer>();
            LaerScroll scroll = l.laserBeam.gameObject.AddComponent<LaerScroll>();
            scroll.speed = 0.6f;
            scroll.speedX = 0.1f;
            l.fire = Child(l, "Fire").transform;
            l.stopPos = new GameObject("Stop").transform;
            l.stopPos.position = new Vector3(2f, 5f, 0f);
            l.deactivatedLaserLiner = Prefab("LaserLinerOff");
            l.layerMask = 1 << Ground;
            l.dirX = 1f;
            l.speed = 1f;
            l.firePosX = 0.25f;
        });
        Host.Frame(10);
        Assert.Equal(0f, liner.transform.position.x);
        Assert.False(liner.fire.gameObject.activeSelf);

        liner.ActivateLaser(); // the boss's clip event
        Host.Frame();
        Assert.True(liner.fire.gameObject.activeSelf);
        Assert.Equal(80f, liner.laserBeam.localScale.y, 3);
        Assert.Equal(0.27f, liner.fire.position.x, 3);
        Assert.Equal(0f, liner.fire.position.y, 3);

        Host.Frame(79);
        Assert.False(shaft.particles.isPlaying);
        Vector2 offset = liner.laserBeam.GetComponent<SpriteRenderer>().material.mainTextureOffset;
        Assert.Equal(0.18f, offset.x, 3);
        Assert.Equal(0.08f, offset.y, 3);

        Host.Frame(15);
        Assert.True(shaft.particles.isPlaying && shaft.holeLeft.GetBool("Fire") && shaft.holeRight.GetBool("Fire"));
        Assert.False(shaft.laser.activeSelf);

        Host.Frame(20);
        Assert.True(liner == null);
        Assert.Single(Made.all);
        Assert.Equal(2f, Made.all[0].transform.position.x, 1);

        Host.Frame(10);
        Assert.True(shaft.laser.activeSelf);
        Host.Frame(55);
        Assert.False(shaft.laser.activeSelf || shaft.particles.isPlaying);
        Assert.True(shaft.holeLeft.GetBool("Close") && shaft.holeRight.GetBool("Close"));
    }
}
