using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FlyerTests
{
    [Fact]
    public void ATrainDoorOpensForTheSpawnerWhoseFlyerLeavesByTheExitAndFliesAtThePlayerAndTheDeadSpawnerDropsItsGate()
    {
        Arena.Player(new Vector3(-4f, -2f, 0f));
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
            Arena.Mortal(s.gameObject, 50, corpses);
            s.transform.position = new Vector3(4f, 2f, 0f);
            s.listOfEnemies = new[] { flyer };
            s.spawnPos = Arena.Child(s, "SpawnPos");
            s.exitPos = Arena.Child(s, "ExitPos", -1f, -1f);
            Arena.Child(s, "Gate", 0f, -2f);
            s.spawnDelayMaxNormal = 1f;
        });
        var door = Scene.Make<Door_train>("Door", d => { d.spawner_ = spawner; d.anim = d.gameObject.AddComponent<Animator>(); d.anim.Play("Closed", 0, 1f); d.preOpenTimeMax = 0.3f; d.openTimeMax = 3f; });
        Arena.FrameUntil(() => door.anim.GetBool("Open"));
        Assert.InRange(spawner.spawnDelayCurrent, 0.7f, 0.75f);
        Assert.Empty(Arena.Live("Flyer"));

        Arena.FrameUntil(() => spawner.spawnedEnemy != null);
        GameObject first = spawner.spawnedEnemy;
        Assert.Equal(new Vector2(4f, 2f), (Vector2)first.transform.position, new Arena.Near(0.1f));
        Assert.Equal(SpriteMaskInteraction.VisibleOutsideMask, first.GetComponent<SpriteRenderer>().maskInteraction);
        Arena.FrameUntil(() => first.layer == 20);
        Assert.Equal(new Vector2(3f, 1f), (Vector2)first.transform.position, new Arena.Near(0.5f));
        Assert.Equal(SpriteMaskInteraction.None, first.GetComponent<SpriteRenderer>().maskInteraction);
        Host.Frame(60);
        Assert.True(Vector2.Distance(first.transform.position, new Vector2(-4f, -2f)) < 3f);
        Assert.Single(Arena.Live("Flyer"));

        first.GetComponent<Health>().Damage(10);
        Host.Frame(2);
        Assert.True(first == null);
        Arena.FrameUntil(() => door.anim.GetBool("Close"));
        Arena.FrameUntil(() => spawner.spawnedEnemy != null);
        Assert.Single(Arena.Live("Flyer"));

        spawner.GetComponent<Health>().Damage(50);
        Host.Frame(2);
        Assert.True(spawner == null);
        Assert.Equal(new Vector2(4f, 0f), (Vector2)Arena.Live("LowGate")[0].transform.position, new Arena.Near(0.01f));
    }
}
