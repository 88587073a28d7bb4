/*
 * Three tests of level decoration scripts, each on HazardScene's Level. The first checks
 * WireGenerator's maze, built from prefabs registered by resource name before the generator is
 * made. The second checks blinking lamps, glows, electric arcs, scrolling sprites, a fading wall
 * and LevelScript's tilemap tints. The third checks rain, rail sparks and rising smoke. Objects
 * made from prefabs are found through Spawned.all, and times come from counted frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;
using static HazardScene;

public class DecorationTests
{
    [Fact]
    public void TheWireGeneratorLaysAFrameOfCornersAroundAMazeOfPiecesThatJoinTheirNeighbours()
    {
        Level();
        // Each mask 0-15 names a piece by the sides whose bit is set, bit 0 for U up to bit 3 for
        // L: 0 gives "_", 5 gives "_UD", 15 gives "_URDL".
        var pieces = Enumerable.Range(0, 16).Select(m => "_" + string.Concat("URDL".Where((c, i) => (m >> i & 1) == 1)));
        foreach (string name in pieces.Concat(new[] { "_F_0", "_F_1", "Corner_L", "Corner_R", "Corner_U", "Corner_D", "Empty" }))
            Host.Resource("SpritePrefabs/" + name, Prefab(name));
        Scene.Make<WireGenerator>("WireGenerator");
        Host.Frame();
        // Keys cells by half-unit steps with y counted downwards, so a piece at (3.5, -2) lands in
        // cell (7, 4); the "(Clone)" suffix is stripped to compare names.
        var at = Spawned.all.ToDictionary(p => ((int)Math.Round(p.transform.position.x * 2f), (int)Math.Round(p.transform.position.y * -2f)), p => p.name.Replace("(Clone)", ""));
        // 400 is a 20 x 20 grid of cells, 0 to 19 on each axis.
        Assert.Equal(400, Spawned.all.Count);
        Assert.Equal(new[] { "Empty", "Corner_U", "Corner_L", "Corner_R", "Corner_D", "Empty" }, new[] { at[(0, 0)], at[(7, 0)], at[(0, 7)], at[(19, 7)], at[(7, 19)], at[(19, 19)] });
        bool Full(int x, int y) => at[(x, y)].StartsWith("_F_");
        // Cells on the border and full pieces count as open on every side; any other piece is open
        // only on the sides in its name.
        bool Open(int x, int y, char side) => x == 0 || y == 0 || x == 19 || y == 19 || Full(x, y) || at[(x, y)].Contains(side);
        for (int x = 0; x < 19; x++)
            for (int y = 0; y < 19; y++)
            {
                // Every inner piece is either full or has at least two sides ("_" plus two
                // letters), so the maze has no dead ends.
                if (x > 0 && y > 0) Assert.True(Full(x, y) || at[(x, y)].Length >= 3);
                // Neighbours must agree across their shared edge, unless either one is full; the
                // loops stop at 18 so x + 1 and y + 1 stay in the grid.
                if (y > 0 && !Full(x, y) && !Full(x + 1, y)) Assert.Equal(Open(x, y, 'R'), Open(x + 1, y, 'L'));
                if (x > 0 && !Full(x, y) && !Full(x, y + 1)) Assert.Equal(Open(x, y, 'D'), Open(x, y + 1, 'U'));
            }
    }

    [Fact]
    public void LampsBlinkWhileSeenGlowsPulseArcsZigzagLayersTintAndAWallFadesWhileThePlayerIsNear()
    {
        Camera cam = Level();
        PlayerController player = Scene.Player();
        // Fixed on and off times (0.5 and 0.3) make the blink phase the same on every run.
        var lamp = Scene.Make<Lamp_blinking>("Lamp", l => { l.spRenderer = Sprite(l); (l.onTimeMin, l.onTimeMax, l.offTimeMin, l.offTimeMax) = (0.5f, 0.5f, 0.3f, 0.3f); });
        var glow = Scene.Make<Glow>("Glow", g => { Sprite(g).color = new Color(1f, 0.5f, 0f, 1f); g.glowSpeed = 2f; });
        var arc = Scene.Make<Electric>("Electric", e =>
        {
            (e.lineRenderer, e.endPoint) = (e.gameObject.AddComponent<LineRenderer>(), Child(e, "End", 4f).transform);
            (e.numberOfSteps, e.minMaxX, e.minMaxY, e.sparkTimeMax) = (5, 0.1f, 0.5f, 0.1f);
            e.gameObject.AddComponent<Animator>();
            e.gameObject.AddComponent<ElectricAnimOffset>().stateName = "Arc2";
        });
        var scroll = Scene.Make<ScrollSprite>("Scroll", s => { Sprite(s).sharedMaterial = new Material(); s.autoScrollX = 0.5f; });
        var wall = Scene.Make<FadeWall>("FadeWall", w =>
        {
            (w.spRenderer, w.cover, w.bulletCollider) = (Sprite(w, 5f), Child(w, "Cover").AddComponent<SpriteRenderer>(), Child(w, "BulletCollider"));
            (w.lenghtToCamera, w.fadeSpeed) = (3f, 3f);
        });
        Host.Frame(20);
        Assert.Equal(Color.white, lamp.spRenderer.material.color);
        Assert.True(arc.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Arc2"));
        Host.Frame(10);
        Color glowing = glow.GetComponent<SpriteRenderer>().color;
        // Thirty frames later the lamp is off, and the glow's speed has flipped to -2 while its
        // colour keeps the set red, green and blue.
        Assert.Equal((0f, -2f, new Color(1f, 0.5f, 0f, glowing.a)), (lamp.spRenderer.material.color.a, glow.glowSpeed, glowing));
        Assert.Equal(0.8f, glowing.a, 3);
        Assert.Equal(0.3f, scroll.GetComponent<SpriteRenderer>().sharedMaterial.mainTextureOffset.x, 3);
        Vector3[] line = Enumerable.Range(0, 5).Select(arc.lineRenderer.GetPosition).ToArray();
        // The arc's ends stay at the object and at End, 4 units along x.
        Assert.Equal((Vector3.zero, new Vector3(4f, 0f, 0f)), (line[0], line[4]));
        for (int i = 1; i < 4; i++)
            Assert.True(Mathf.Abs(line[i].x - i) <= 0.1f && Mathf.Abs(line[i].y) <= 0.5f && line[i].y * line[i + 1].y <= 0f);
        scroll.enabled = false;
        // Disabling the scroller puts the material's offset back to zero.
        Assert.Equal((Vector2.zero, 1f), (scroll.GetComponent<SpriteRenderer>().sharedMaterial.mainTextureOffset, wall.spRenderer.color.a));

        player.transform.position = new Vector3(3f, 0f, 0f);
        Host.Frame(20);
        // With the player at x 3, the wall and its cover have faded out and the bullet collider is
        // off.
        Assert.Equal((0f, 0f, false, 1f), (wall.spRenderer.color.a, wall.cover.color.a, wall.bulletCollider.activeSelf, lamp.spRenderer.material.color.a));
        player.transform.position = Vector3.zero;
        Host.Frame(20);
        // Back at x 0, both fade in again, but the bullet collider stays off.
        Assert.Equal((1f, 1f, false), (wall.spRenderer.color.a, wall.cover.color.a, wall.bulletCollider.activeSelf));
        cam.transform.position = new Vector3(40f, 0f, -10f);
        Host.Frame();
        // Once the camera is 40 units away, the lamp removes itself.
        Assert.True(lamp == null);

        var maps = new Tilemap[6];
        Color[] tints = { new Color(1f, 0f, 0f, 1f), new Color(0f, 1f, 0f, 1f), new Color(0f, 0f, 1f, 1f) };
        var level = Scene.Make<LevelScript>("LevelScript", l =>
        {
            for (int i = 0; i < 6; i++) maps[i] = Child(l, "Map" + i).AddComponent<Tilemap>();
            (l.foreground, l.foregroundBushes, l.middle, l.middleBushes, l.background, l.backgroundBushes) = (maps[0], maps[1], maps[2], maps[3], maps[4], maps[5]);
            (l.foregroundColor, l.middleColor, l.backgroundColor) = (tints[0], tints[1], tints[2]);
        });
        level.SetColors();
        // The first SetColors gives each layer's tint to both its map and its bushes map.
        Assert.Equal(tints.SelectMany(t => new[] { t, t }), maps.Select(m => m.color));
        level.SetColors();
        // A second call sets every map back to white.
        Assert.All(maps, m => Assert.Equal(Color.white, m.color));
    }

    [Fact]
    public void RainFallsThickerNearTheLevelsStartAndSplashesRailsSparkAsTheSparkPassesAndSmokeAndSparksRise()
    {
        Level(-80f);
        // Static flag reset before the spark spawner is made.
        SparkeSpawner.activeNow = false;
        Floor(-80f, 0f, 40f);
        GameObject drop = Prefab("RainDrop", typeof(LineRenderer));
        RainDrop rainDrop = drop.AddComponent<RainDrop>();
        (rainDrop.lineRenderer, rainDrop.isDetectingSurface, rainDrop.layerMask, rainDrop.addY, rainDrop.impactDefault) = (drop.GetComponent<LineRenderer>(), true, 1 << Ground, 0.1f, Prefab("Impact"));
        rainDrop.lineRenderer.positionCount = 6;
        var controller = Scene.Make<RainController>("RainController", c => c.multiplyer = 1f);
        var rain = Scene.Make<Rain>("Rain", r =>
        {
            (r.rainController, r.rainDrop, r.leftPos, r.rightPos, r.spawnYPos) = (controller, drop, Child(r, "Left", -81f).transform, Child(r, "Right", -79f).transform, 5f);
            (r.spawnDelay, r.spawnDelayMax, r.randomSpeedyMin, r.randomSpeedyMax, r.randomWidthMin, r.randomWidthMax) = (0.1f, 0.1f, -20f, -20f, 0.05f, 0.05f);
        });
        Scene.Make<SparkeSpawner>("SparkSpawner", s => (s.minDelay, s.maxDelay, s.speed) = (0.5f, 0.5f, 20f));
        var rail = Scene.Make<RailSparks>("Rail", r =>
        {
            Sprite(r, -80f);
            (r.particlesGO1, r.particlesGO2) = (Child(r, "Sparks1").AddComponent<ParticleSystem>(), Child(r, "Sparks2").AddComponent<ParticleSystem>());
            (r.pos1, r.pos2, r.lights) = (Child(r, "Pos1", 2f).transform, Child(r, "Pos2", -2f).transform, Child(r, "Lights"));
            (r.upSize, r.upTimeMax, r.lightTimeMax) = (0.5f, 0.1f, 0.2f);
        });
        var smoke = Scene.Make<SmokeMoveUp>("Smoke", s => (s.speedMinX, s.speedMaxX, s.speedMinY, s.speedMaxY) = (0.5f, 0.5f, 1f, 1f));
        var slow = Scene.Make<SlowUp>("SlowUp", s => (s.speed, s.minus) = (2f, 1f));
        Host.Frame(8);
        LineRenderer trail = Spawned.all[0].GetComponent<RainDrop>().lineRenderer;
        // After 8 frames the rain's delay reads 0.2, not the 0.1 set. The trail is 0.05 wide, and
        // its last point is at the drop itself.
        Assert.Equal((0.2f, 0.05f, Spawned.all[0].transform.position), (rain.spawnDelay, trail.startWidth, trail.GetPosition(5)));
        Assert.Equal(0.4f, trail.GetPosition(4).y - trail.GetPosition(5).y, 3);
        Host.Frame(32);
        Assert.False(rail.lights.activeSelf || rail.particlesGO1.isPlaying);
        Transform splash = Spawned.all.First(m => m.name == "Impact(Clone)").transform;
        // The first drop has been destroyed and replaced by a splash within a unit of x -80.
        Assert.True(Spawned.all[0] == null && Mathf.Abs(splash.position.x + 80f) <= 1f);
        // The splash's y of 0.1 matches addY.
        Assert.Equal(0.1f, splash.position.y, 3);

        Host.Frame(6);
        // When the spark passes, the rail shows its lights, plays the first particles and rises by
        // upSize.
        Assert.True(rail.lights.activeSelf && rail.particlesGO1.isPlaying && !rail.particlesGO2.isPlaying && rail.transform.position.y == 0.5f);
        Host.Frame(14);
        // Fourteen frames on, the lights are off, the second particles play and the rail is back
        // at y 0.
        Assert.True(!rail.lights.activeSelf && rail.particlesGO2.isPlaying && rail.transform.position.y == 0f);
        Assert.Equal(0.6f, smoke.transform.position.x, 3);
        Assert.Equal(1.2f, smoke.transform.position.y, 3);
        // SlowUp's speed has dropped from 2 to 0.8 while it rose.
        Assert.Equal(0.8f, slow.speed, 3);
        Assert.InRange(slow.transform.position.y, 1.6f, 1.7f);
    }
}
