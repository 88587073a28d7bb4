/*
 * Tests for scoring, built on the forest level that Level sets up with a grounded, unpaused
 * player. Enemies are one-hit Health objects with AddPoints, and Kill empties them and runs a
 * frame so the scoring scripts react before the next assertion. The first test checks that the
 * points total, the kill count and a seven-digit Points panel agree. The second checks that every
 * 20000 points adds a life and starts the level-up sound, including while the player sits.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoreTests
{
    // A new game's level: the player with its PlayerHealth (3 lives, as Manager.lives) and PlayerBonus with the level-up sound.
    static PlayerController Level()
    {
        Scene.Level("Level_Forest");
        Manager.difficulty = 1;
        Statisctic.NullPlayerStats();
        Scene.Block(0f, -1f, 200f, 2f);
        PlayerController player = Scene.Player();
        player.transform.position = new Vector3(0f, 0.5f, 0f);
        // The player is switched off before its components are added, so Health, PlayerHealth and
        // PlayerBonus are all set up before any of their Awake runs; switching it back on below
        // wakes them together.
        player.gameObject.SetActive(false);
        player.gameObject.AddComponent<Health>().customNormalHealth = 100;
        // Both life counters start at 3, and the life test expects them to rise together.
        player.gameObject.AddComponent<PlayerHealth>().lives = Manager.lives = 3;
        var bonus = player.gameObject.AddComponent<PlayerBonus>();
        bonus.levelUpSound = player.gameObject.AddComponent<AudioSource>();
        // 44100 samples at 44100 Hz make a one-second mono clip, long enough that the second test
        // can see it still playing one frame after a life is scored.
        bonus.levelUpSound.clip = AudioClip.Create("LevelUp", 44100, 1, 44100, false);
        bonus.levelUpSound.playOnAwake = false;
        player.gameObject.SetActive(true);
        Host.Frame(3);
        return player;
    }

    // An enemy worth its points when its health is gone.
    static Health Enemy(int points, bool notAnEnemy = false)
    {
        // Health 1, so the single Damage(1) in Kill empties it and AddPoints scores.
        var health = Scene.Make<Health>("Enemy", h => h.customNormalHealth = 1);
        var add = health.gameObject.AddComponent<AddPoints>();
        add.health = health; add.points = points; add.doNotCountAsEnemy = notAnEnemy;
        Host.Frame();
        return health;
    }

    static void Kill(Health enemy)
    {
        enemy.Damage(1);
        Host.Frame();
    }

    [Fact]
    public void KillsAddPointsAndCountAndThePanelShowsTheScore()
    {
        Level();
        var panel = Scene.Make<Points>("Points", p =>
        {
            Text T() { var go = new GameObject("Text"); go.transform.parent = p.transform; return go.AddComponent<Text>(); }
            p.setText = p.gameObject.AddComponent<SetText>();
            SetText s = p.setText;
            s.mainText = T(); s.borderText1 = T(); s.borderText2 = T(); s.borderText3 = T(); s.borderText4 = T();
            s.borderText5 = T(); s.borderText6 = T(); s.borderText7 = T(); s.borderText8 = T();
            // With seven digits, 1000 points show as "0001000", and the last border text is
            // checked against the same string.
            p.pointLenght = 7;
        });

        Kill(Enemy(500));
        Kill(Enemy(500));
        Host.Frame();
        Assert.Equal((1000, 2), (Manager.GetPoints(), Statisctic.enemiesKilled));
        Assert.Equal("0001000", panel.setText.mainText.text);
        Assert.Equal("0001000", panel.setText.borderText8.text);

        // A crate (Misc) gives 100 and counts; points not for an enemy don't count a kill.
        var crate = Scene.Make<Misc>("Crate", m => { m.health = 1; m.go = Host.Prefab("Explosion"); });
        Host.Frame();
        crate.Damage(1);
        // Worked total: 1000 from the two enemies, plus 100 for the crate, plus 50 that are not
        // for an enemy, gives 1150. Only the crate adds to the kill count, so 2 becomes 3.
        Kill(Enemy(50, notAnEnemy: true));
        Host.Frame();
        Assert.Equal((1150, 3), (Manager.GetPoints(), Statisctic.enemiesKilled));
        Assert.Equal("0001150", panel.setText.mainText.text);
    }

    [Fact]
    public void EachTwentyThousandPointsGiveALifeWithTheLevelUpSoundEvenWhileSitting()
    {
        PlayerController player = Level();
        var health = player.GetComponent<PlayerHealth>();
        AudioSource sound = player.GetComponent<PlayerBonus>().levelUpSound;

        // 19999 is one point short of 20000, so no life is added and the sound is silent. The
        // 1-point enemy then reaches exactly 20000 and gives the fourth life. The next 19999 only
        // brings the total to 39999.
        Kill(Enemy(19999));
        Assert.Equal((3, 3, false), (Manager.lives, health.lives, sound.isPlaying));
        Kill(Enemy(1, notAnEnemy: true));
        Assert.Equal((4, 4, true), (Manager.lives, health.lives, sound.isPlaying));
        Kill(Enemy(19999));
        Assert.Equal(4, Manager.lives);

        // The next life scored while the player sits (Manager.player is then its sit target).
        Host.Press(KeyCode.S);
        Host.Frame(2);
        Assert.Same(player.sitPositionAsTarget, Manager.player);
        Kill(Enemy(1));
        Assert.Equal((40000, 5, 5), (Manager.GetPoints(), Manager.lives, health.lives));
    }
}
