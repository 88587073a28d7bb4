/*
 * Enemy death tests. Each test builds an enemy through Enemies with an EnemyHealth whose corpses
 * prefab chains Things: an explosion script plus the blasts, sounds and falling wrecks it spawns.
 * It then shoots the enemy through its hitbox and steps frames with Host.Frame, checking points,
 * kills, what is spawned where and when it goes away. Host.Find sees every clone still in the
 * scene, so later counts include what earlier steps left.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyDeathTests
{
    [Fact]
    public void AnEnemyShotDeadFlashesScoresAndTurnsIntoItsCorpsesWhichExplodeHurtThePlayerNearAndFall()
    {
        Health player = Enemies.Level(1);
        GameObject lowGate = Host.Prefab("LowGate");
        // Blast's layerMask holds only the player's layer, and its radius of 3 reaches the player
        // at x 0 from the corpses at x 2.
        GameObject wreck = Enemies.Thing<FallingCorpses>("Wreck", f => { f.height = 2f; f.fallingSpeed = 10f; });
        GameObject blast = Enemies.Thing<ExplosionDamageableAll>("Blast", b => { b.radius = 3f; b.layerMask = 1 << Enemies.PlayerLayer; }, typeof(SpriteRenderer));
        GameObject sound = Enemies.Thing<SelfDestroySound>("Sound", null, typeof(AudioSource));
        GameObject corpses = Enemies.Thing<RandomExplosion>("Corpses", r =>
        {
            r.soundObject = sound; r.sound = AudioClip.Create("Boom", 44100, 1, 44100, false);
            r.goExplosions = new[] { blast }; r.corpses = wreck; r.lifeTimeMax = 0.5f;
        }, typeof(SpecialDeath));
        // The test expects this lowGate at the enemy's Gate child, (2, 0) + (0, 1) = (2, 1).
        corpses.AddComponent<Spawner_Flyer_1_Destroyer>().lowGate = lowGate;

        // Assigned inside the inspector, which runs before the enemy's Awake, so later checks can
        // still reach the gun after the enemy is gone.
        Transform gun = null;
        AddPoints enemy = Enemies.Enemy<AddPoints>(new Vector3(2f, 0f, 0f), 2, p =>
        {
            p.points = 300;
            p.health = p.GetComponent<Health>();
            gun = Enemies.Part(p, "Gun", 0.5f);
            gun.gameObject.tag = "Enemy";
            Enemies.Part(p, "Gate", 0f, 1f);
            var death = p.GetComponent<EnemyHealth>();
            // The gun is listed both to survive the death and to be retagged, which the test
            // checks as a null parent and the tag Untagged.
            death.corpses = corpses; death.notDestroyingObject = new[] { gun.gameObject };
            death.listOfTagsToChangeAfterDeath = new List<Transform> { gun }; death.newTagName = "Untagged";
            var detector = p.gameObject.AddComponent<ColorDamageDetector>();
            detector.health = p.health; detector.lerpSpeed = 2f;
        });
        // Read once here; the same material is checked for the flash after the hit.
        Material flash = enemy.GetComponent<SpriteRenderer>().material;
        Host.Frame();

        // Health is 2, so this first point of damage only flashes: above 0.9 a frame later, back
        // to 0 within 40 frames at lerpSpeed 2, with no points yet.
        Enemies.Shoot(enemy, 1);
        Host.Frame();
        Assert.True(flash.GetFloat("_FlashAmount") > 0.9f);
        Host.Frame(40);
        Assert.Equal(0f, flash.GetFloat("_FlashAmount"));
        Assert.Equal(0, Manager.GetPoints());

        // The second hit empties the health: the enemy is destroyed within one frame, and its 300
        // points (multiPoints 1) and one kill are counted.
        Enemies.Shoot(enemy, 1);
        Host.Frame();
        Assert.True(enemy == null);
        Assert.Equal((300, 1), (Manager.GetPoints(), Statisctic.enemiesKilled));
        Assert.Equal((null, "Untagged"), (gun.parent, gun.gameObject.tag));
        GameObject dying = Assert.Single(Host.Find("Corpses(Clone)"));
        Assert.Equal(new Vector3(2f, 0f, 0f), dying.transform.position);
        Assert.Equal(new Vector3(2f, 1f, 0f), Assert.Single(Host.Find("LowGate(Clone)")).transform.position);

        // Two frames on, the corpses have burst: the sound plays, the single blast has taken all
        // 100 of the player's health, and the wreck starts above y 1 with its height of 2.
        Host.Frame(2);
        Assert.True(Assert.Single(Host.Find("Sound(Clone)")).GetComponent<AudioSource>().isPlaying);
        Assert.Single(Host.Find("Blast(Clone)"));
        Assert.Equal(0, player.health);
        Transform fallen = Assert.Single(Host.Find("Wreck(Clone)")).transform;
        Assert.True(fallen.position.y > 1f);
        // After 30 more frames the wreck lies near the floor and the corpses, whose lifeTimeMax is
        // 0.5, are gone.
        Host.Frame(30);
        Assert.InRange(fallen.position.y, 0f, 0.2f);
        Assert.Empty(Host.Find("Corpses(Clone)"));
    }

    [Fact]
    public void AnEnemyDiesOnceAndOneThatSavesItsObjectKeepsItUntilItsExplosionEnds()
    {
        Enemies.Level(1);
        GameObject wreck = Host.Prefab("Wreck");
        GameObject fire = Enemies.Thing<SpriteRenderer>("Fire");
        GameObject corpses = Enemies.Thing<ComplexExplosion>("Corpses", c =>
        {
            c.goExplosions = c.goExplosionsHalfed = new[] { fire }; c.corpses = wreck;
            c.numberOfExplosions = 3; c.delayMax = 0.2f; c.xRandomPosMin = -1f; c.xRandomPosMax = 1f;
        });
        // Health 5 and a mirrored x scale of -1; corpsesPos sits at local (0, 1) with scale 2.
        AddPoints tank = Enemies.Enemy<AddPoints>(new Vector3(3f, 0f, 0f), 5, p =>
        {
            p.points = 50;
            p.health = p.GetComponent<Health>();
            p.transform.localScale = new Vector3(-1f, 1f, 1f);
            var death = p.GetComponent<EnemyHealth>();
            death.corpses = corpses; death.saveGameObject = true;
            death.corpsesPos = Enemies.Part(p, "CorpsesPos", 0f, 1f);
            death.corpsesPos.localScale = new Vector3(2f, 2f, 1f);
        });
        Host.Frame();

        // Damage 9 exceeds health 5; with saveGameObject the tank stays but is dead, and its
        // corpses appear at corpsesPos, (3, 0) + (0, 1) = (3, 1), with x scale -1 × 2 = -2.
        Enemies.Shoot(tank, 9);
        Host.Frame();
        Assert.True(tank != null && tank.GetComponent<EnemyHealth>().isDead);
        Transform dying = Assert.Single(Host.Find("Corpses(Clone)")).transform;
        Assert.Equal((new Vector3(3f, 1f, 0f), new Vector3(-2f, 2f, 1f)), (dying.position, dying.localScale));

        // Shooting the dead tank again spawns no second corpses and scores no second 50 points or
        // kill.
        Enemies.Shoot(tank, 9);
        Host.Frame(5);
        Assert.Single(Host.Find("Corpses(Clone)"));
        Assert.Equal((50, 1), (Manager.GetPoints(), Statisctic.enemiesKilled));
        Assert.True(tank != null);

        // Forty frames later the explosion has ended: the saved tank and the corpses are gone, and
        // the wreck kept the corpses' scale of (-2, 2, 1).
        Host.Frame(40);
        Assert.True(tank == null);
        Assert.Empty(Host.Find("Corpses(Clone)"));
        Assert.Equal(4, Host.Find("Fire(Clone)").Length);
        Assert.Equal(new Vector3(-2f, 2f, 1f), Assert.Single(Host.Find("Wreck(Clone)")).transform.localScale);

        // A timed explosion bursts once, when its time is up, and goes with the object it was given.
        GameObject timed = Enemies.Thing<RandomExplosion>("Timed", r =>
        {
            r.soundObject = Enemies.Thing<SelfDestroySound>("Sound", null, typeof(AudioSource)); r.sound = AudioClip.Create("Boom", 44100, 1, 44100, false);
            r.goExplosions = new[] { fire }; r.corpses = wreck; r.lifeTimeMax = 0.2f; r.startAfterTime = true;
        });
        // Like the tank, the truck keeps its object, but its corpses wait for their time before
        // bursting.
        AddPoints truck = Enemies.Enemy<AddPoints>(new Vector3(3f, 0f, 0f), 5, p =>
        {
            p.health = p.GetComponent<Health>();
            var death = p.GetComponent<EnemyHealth>();
            death.corpses = timed; death.saveGameObject = true;
        });
        Host.Frame();
        Enemies.Shoot(truck, 9);
        // The counts add to the tank's: one more Fire and one more Wreck, so the timed explosion
        // burst just once and took the truck with it.
        Host.Frame(15);
        Assert.True(truck == null);
        Assert.Empty(Host.Find("Timed(Clone)"));
        Assert.Equal((5, 2), (Host.Find("Fire(Clone)").Length, Host.Find("Wreck(Clone)").Length));
    }
}
