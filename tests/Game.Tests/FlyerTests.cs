/*
 * Flying enemy tests in an Arena level with the player at a chosen point. The first covers a train
 * door, a flyer spawner and its flyers as they enter, chase and die. The second covers bots and
 * cars that cross the screen shooting and bombing. Each test builds its parts through Scene.Make
 * and Arena helpers, steps frames with Host.Frame or Arena.FrameUntil, and checks positions,
 * animator bools and live counts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FlyerTests
{
    [Fact]
    public void ATrainDoorOpensForTheSpawnerWhoseFlyerLeavesByTheExitAndFliesAtThePlayerAndTheDeadSpawnerDropsItsGate()
    {
        Arena.Player(new Vector3(-4f, -2f, 0f));
        // listOfSpRend gets the flyer's own SpriteRenderer, whose mask interaction the test
        // watches.
        GameObject flyer = Arena.Prefab<AI_FlyingBotCloser>("Flyer", f => { f.speedNormal = 20f; f.velocityMax = 4f; f.distToExitPos = 0.5f; });
        flyer.GetComponent<AI_FlyingBotCloser>().listOfSpRend = new List<SpriteRenderer> { flyer.GetComponent<SpriteRenderer>() };
        flyer.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Arena.Mortal(flyer, 10);
        GameObject gate = Arena.Prefab<Transform>("LowGate");
        GameObject corpses = Arena.Prefab<SpecialDeath>("Corpses");
        corpses.AddComponent<Spawner_Flyer_1_Destroyer>().lowGate = gate;
        var spawner = Scene.Make<Spawner_Flyer>("Spawner", s =>
        {
            s.gameObject.AddComponent<SpriteRenderer>();
            // The spawner is mortal with 50 health and the corpses prefab whose destroyer drops
            // the gate.
            Arena.Mortal(s.gameObject, 50, corpses);
            s.transform.position = new Vector3(4f, 2f, 0f);
            s.listOfEnemies = new[] { flyer };
            s.spawnPos = Arena.Child(s, "SpawnPos");
            s.exitPos = Arena.Child(s, "ExitPos", -1f, -1f);
            Arena.Child(s, "Gate", 0f, -2f);
            s.spawnDelayMaxNormal = 1f;
        });
        var door = Scene.Make<Door_train>("Door", d => { d.spawner_ = spawner; d.anim = d.gameObject.AddComponent<Animator>(); d.anim.Play("Closed", 0, 1f); d.preOpenTimeMax = 0.3f; d.openTimeMax = 3f; });
        // The door opens before the first spawn: the spawner's delay of 1, less about
        // preOpenTimeMax 0.3, stands at 0.7 to 0.75, and no flyer exists yet.
        Arena.FrameUntil(() => door.anim.GetBool("Open"));
        Assert.InRange(spawner.spawnDelayCurrent, 0.7f, 0.75f);
        Assert.Empty(Arena.Live("Flyer"));

        // A flyer starts at SpawnPos on the spawner, (4, 2), hidden outside the mask. On reaching
        // the awaited layer it is near ExitPos, (4, 2) + (-1, -1) = (3, 1), and no longer masked.
        Arena.FrameUntil(() => spawner.spawnedEnemy != null);
        GameObject first = spawner.spawnedEnemy;
        Assert.Equal(new Vector2(4f, 2f), (Vector2)first.transform.position, new Arena.Near(0.1f));
        Assert.Equal(SpriteMaskInteraction.VisibleOutsideMask, first.GetComponent<SpriteRenderer>().maskInteraction);
        Arena.FrameUntil(() => first.layer == 20);
        Assert.Equal(new Vector2(3f, 1f), (Vector2)first.transform.position, new Arena.Near(0.5f));
        Assert.Equal(SpriteMaskInteraction.None, first.GetComponent<SpriteRenderer>().maskInteraction);
        // Sixty frames later it has closed to within 3 of the player at (-4, -2).
        Host.Frame(60);
        Assert.True(Vector2.Distance(first.transform.position, new Vector2(-4f, -2f)) < 3f);
        Assert.Single(Arena.Live("Flyer"));

        // 10 damage matches its Mortal health of 10; once it is gone the door closes and the
        // spawner makes another.
        first.GetComponent<Health>().Damage(10);
        Host.Frame(2);
        Assert.True(first == null);
        Arena.FrameUntil(() => door.anim.GetBool("Close"));
        Arena.FrameUntil(() => spawner.spawnedEnemy != null);
        Assert.Single(Arena.Live("Flyer"));

        // Killing the spawner drops the gate at its Gate child, (4, 2) + (0, -2) = (4, 0).
        spawner.GetComponent<Health>().Damage(50);
        Host.Frame(2);
        Assert.True(spawner == null);
        Assert.Equal(new Vector2(4f, 0f), (Vector2)Arena.Live("LowGate")[0].transform.position, new Arena.Near(0.01f));
    }

    [Fact]
    public void ABotFliesAtThePlayerShootingAndCarsBombOnTheirWayAcrossTheScreenAndBack()
    {
        Arena.Player(new Vector3(-4f, -3f, 0f));
        GameObject shot = Arena.Prefab<Transform>("Shot");
        var bot = Scene.Make<AI_FlyingBot>("Bot", b => { b.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0f; b.gameObject.AddComponent<Animator>(); b.transform.position = new Vector3(5f, 3f, 0f); b.velocityMax = 3f; b.speed = 10f; b.shootingDelayMax = 0.5f; b.goBullet = shot; b.shootingPos = Arena.Child(b, "Gun"); });
        var car = Scene.Make<FlyingCar>("Car", c => { c.transform.position = new Vector3(-8f, 3f, 0f); c.bomb = Arena.Prefab<Transform>("Bomb"); c.shootingPos = Arena.Child(c, "Hatch"); });
        var sniper = Scene.Make<FlyingCarSniper>("Sniper", c => { c.transform.position = new Vector3(-8f, 2f, 0f); c.spriteLeft = Arena.Child(c, "Left").gameObject.AddComponent<SpriteRenderer>(); c.spriteDown = Arena.Child(c, "Down").gameObject.AddComponent<SpriteRenderer>(); c.anim = c.animDown = c.gameObject.AddComponent<Animator>(); c.bomb = shot; c.shootingPosDown = Arena.Child(c, "GunDown"); c.shootingPosLeft = Arena.Child(c, "GunLeft"); });
        // dynamic lets one loop set the same-named fields on both the car and the sniper.
        foreach (dynamic c in new object[] { car, sniper })
        {
            c.endScreenPos = new Vector2(1500f, 0f); c.startScreenPos = new Vector2(300f, 0f); c.speedX = 5f; c.waitingTimeMax = 0.5f; c.amplitude = 0.5f; c.period = 1f;
            c.bombingDelayMax = 1f; c.delayBetweenBombsMax = 0.1f; c.numberOfBombsMax = 3;
        }
        var straight = Scene.Make<FlyStraight>("FlyStraight", f => { f.gameObject.AddComponent<SpriteRenderer>(); f.transform.position = new Vector3(-7f, 0f, 0f); f.speedNormal = 5f; f.floatStrength = 0.5f; f.sinusSpeed = 3f; });
        // By frame 20 the sniper shows its down sprite and by frame 60 its left one. The bot has
        // come within 7 of the player with x scale -1, and FlyStraight has moved right with its y
        // inside floatStrength 0.5.
        Host.Frame(20);
        Assert.Equal((0f, 1f), (sniper.spriteLeft.color.a, sniper.spriteDown.color.a));
        Host.Frame(40);
        Assert.Equal((1f, 0f), (sniper.spriteLeft.color.a, sniper.spriteDown.color.a));
        Assert.True(Vector2.Distance(bot.transform.position, new Vector2(-4f, -3f)) < 7f && bot.transform.localScale.x == -1f);
        // eulerAngles.z runs from 0 to 360, so the negative Atan2 angle is shifted by 360 before
        // comparing.
        Assert.Equal(Mathf.Atan2(-4.8f, -7.4f) * Mathf.Rad2Deg + 360f, Arena.Live("Shot")[0].transform.eulerAngles.z, 0);
        Assert.Single(Arena.Live("Bomb"));
        Assert.True(straight.transform.position.x > -1.5f && Mathf.Abs(straight.transform.position.y) <= 0.5f);

        float right = 0f;
        // Over 240 frames the car's rightmost x should be 5 to one decimal before it comes back to
        // between -6.2 and -5. By then 12 bombs and more than 20 shots are live, and FlyStraight
        // is gone.
        for (int i = 0; i < 240; i++) { Host.Frame(); right = Mathf.Max(right, car.transform.position.x); }
        Assert.Equal(5f, right, 1);
        Assert.InRange(car.transform.position.x, -6.2f, -5f);
        Assert.Equal(12, Arena.Live("Bomb").Count);
        Assert.True(Arena.Live("Shot").Count > 20);
        Assert.True(straight == null);
    }
}
