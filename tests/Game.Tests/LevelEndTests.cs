/*
 * Follows a level from the tank's defeat to the start of the next level, then checks the order in
 * which the results screen counts up. In the first test DefeatTankTrigger locks the player, plays
 * the fanfares and the sliding label, and once EndFanfares is called it walks the player right
 * through the opening door while the camera freezes. The level-transition scene then receives the
 * time, lives lost, kills and points, which LoadNextLevel shows on four outlined text lines before
 * its button loads the shaft. Static state in Statisctic, Manager and DebugUI carries these values
 * between scenes, which is why it is reset by hand before it is read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelEndTests
{
    // A results line: SetText with its main text and the eight of its outline.
    static SetText Line(string name)
    {
        return Scene.Make<SetText>(name, s =>
        {
            Text T() { return new GameObject(name + "Text").AddComponent<Text>(); }
            s.mainText = T();
            s.borderText1 = T(); s.borderText2 = T(); s.borderText3 = T(); s.borderText4 = T();
            s.borderText5 = T(); s.borderText6 = T(); s.borderText7 = T(); s.borderText8 = T();
        });
    }

    // The level-transition scene's results screen.
    static LoadNextLevel Results(float speed)
    {
        // Only the four text lines, the count-up speed and a hidden loading screen are set, which
        // is all these tests read.
        return Scene.Make<LoadNextLevel>("Results", r =>
        {
            r.timeText = Line("Time"); r.livesText = Line("Lives"); r.enemiesKilledText = Line("Kills"); r.pointsText = Line("Points");
            r.speed = speed;
            r.loadingScreen = new GameObject("Loading");
            r.loadingScreen.SetActive(false);
        });
    }

    /// <summary>
    /// Fixed order: time, lives, kills, points, matching the order in which the screen counts them.
    /// </summary>
    static string[] Shown(LoadNextLevel r)
    {
        return new[] { r.timeText.mainText.text, r.livesText.mainText.text, r.enemiesKilledText.mainText.text, r.pointsText.mainText.text };
    }

    [Fact]
    public void AfterTheTankThePlayerWalksThroughTheDoorToTheResultsWhichCountUpAndLoadTheShaft()
    {
        Scene.Level("Level_Tank");
        Statisctic.livesLost = 1; // a try left for the Start screen, 2 s in, after a lost life
        DebugUI.timeCurrent = 2f;
        Statisctic.NullPlayerStats(); // a new game, as DifficultySelect starts it
        ChasePlayerCamera.inAction = false;
        Scene.Make<DebugUI>("DebugUI");
        PlayerController player = Scene.Player();
        var speeds = player.GetComponent<PlayerDifficulty>();
        // Very high speeds make any movement obvious, so the unchanged x of 0 later shows that the
        // locked player did not move.
        speeds.easySpeed = speeds.normalSpeed = speeds.hardSpeed = 1000f;
        // No gravity, so the player's position changes only by walking.
        player.rigidBody2D.gravityScale = 0f;
        var camera = Scene.Make<ChasePlayerCamera>("Main Camera", c => { c.tag = "MainCamera"; c.gameObject.AddComponent<Camera>(); c.target = player.transform; c.smooth = 50f; });
        var label = Scene.Make<EndLevelLabel>("LevelCompleted", l =>
        {
            l.leftWord = new GameObject("Level").transform; l.rightWord = new GameObject("Completed").transform;
            l.leftWord.parent = l.rightWord.parent = l.transform;
            l.leftWord.localPosition = new Vector3(-10f, 0f, 0f); l.rightWord.localPosition = new Vector3(10f, 0f, 0f);
            l.leftPos = -2f; l.rightPos = 2f; l.speed = 40f; l.speedUp = 200f; l.waitingTimeMax = 0.5f;
            l.leftSpRenderer = l.leftWord.gameObject.AddComponent<SpriteRenderer>(); l.rightSpRenderer = l.rightWord.gameObject.AddComponent<SpriteRenderer>();
            l.leftOn = new Sprite(); l.rightOn = new Sprite(); l.leftOnRus = new Sprite(); l.rightOnRus = new Sprite();
            l.particles = new GameObject("Particles"); l.particles.SetActive(false);
        });
        // Hidden until the trigger turns it on after the wait.
        label.gameObject.SetActive(false);
        var trigger = Scene.Make<DefeatTankTrigger>("DefeatTankTrigger", t =>
        {
            t.waitingTimeMax = 1f; t.lifeTimeMax = 1f; t.cameraStopPos = 8f; t.doorSpeed = 40f;
            t.door = new GameObject("Door"); t.door.transform.position = new Vector3(30f, 0f, 0f);
            t.fanfares = new GameObject("Fanfares"); t.fanfares.SetActive(false);
            t.cameraBorder = new GameObject("CameraBorder"); t.cameraBorder.SetActive(false);
            t.label = label.gameObject;
        });
        Host.Frame(45);
        Assert.True(Manager.isPlayerLocked);
        Assert.False(trigger.fanfares.activeSelf || label.gameObject.activeSelf);
        Host.Press(KeyCode.A); // locked: the player's keys do nothing
        Host.Frame(10);
        Assert.True(trigger.fanfares.activeSelf && label.gameObject.activeSelf);
        Host.Frame(20);
        // The two words have slid from ±10 to their leftPos and rightPos and switched to their lit
        // sprites.
        Assert.Equal((-2f, 2f), (label.leftWord.localPosition.x, label.rightWord.localPosition.x));
        Assert.True(label.leftSpRenderer.sprite == label.leftOn && label.rightSpRenderer.sprite == label.rightOn && label.particles.activeSelf);
        Assert.Equal(0f, player.transform.position.x);
        Host.Release(KeyCode.A);

        trigger.EndFanfares(); // the fanfares clip's last frame
        Host.Frame(40);
        // After the fanfares the right key is emulated, so the player walks without input while
        // the camera border is switched on.
        Assert.True(ControlManager.controlManager.isKeyRightEmulated && trigger.cameraBorder.activeSelf);
        Assert.True(camera.xFreeze && camera.transform.position.x > 8f && player.transform.position.x > 8f);
        Assert.True(trigger.door.transform.position.y > 6f);
        // The label has been destroyed by the time the player is walking out.
        Assert.True(label == null);
        Manager.NullPoints();
        Manager.multiPoints = 1;
        Statisctic.enemiesKilled = 0;
        // With multiPoints 1 and no kills counted, the three calls give 1700 points and count
        // three kills, as the results show below.
        Manager.AddPoints(500); Manager.AddPoints(500); Manager.AddPoints(700);
        // NullPlayerStats cleared the earlier lost life, so adding two gives the "2" shown.
        Statisctic.livesLost += 2;
        Host.Frame(50);
        Assert.Equal("LevelTransition", Host.Scene);
        Assert.Equal("Level_Shaft", Statisctic.nextLevelName);
        Assert.False(ControlManager.controlManager.isKeyRightEmulated);
        // On leaving the level, the run's time is copied from the debug timer into
        // Statisctic.timeT; about 3 s have passed since it was set to 2 s.
        Assert.Equal(DebugUI.timeCurrent, Statisctic.timeT);
        Assert.InRange(Statisctic.timeT, 2.5f, 3.5f);

        LoadNextLevel results = Results(50f);
        Host.Frame(15);
        // A time of a few seconds shows as minutes, a colon and two-digit seconds, e.g. 3 s gives
        // "0:03".
        Assert.Equal(new[] { "0:0" + (int)Statisctic.timeT, "2", "3", "1700" }, Shown(results));
        // The debug timer is zeroed once the results are shown, so the next level's time starts
        // from zero.
        Assert.Equal(0f, DebugUI.timeCurrent);
        results.LoadNext(); // the results screen's button
        Assert.True(results.loadingScreen.activeSelf);
        Host.Frame();
        Assert.Equal("Level_Shaft", Host.Scene);
        Assert.False(Manager.isPlayerLocked);
        // Loading the next level unlocks the player and clears the lives lost.
        Assert.Equal(0, Statisctic.livesLost);
    }

    [Fact]
    public void TheResultsCountUpTimeThenLivesThenKillsThenPoints()
    {
        Scene.Level("LevelTransition");
        // 75.4 s is shown as "1:15": one whole minute and 15 seconds, with the fraction dropped.
        Statisctic.timeT = 75.4f;
        Statisctic.livesLost = 3;
        Statisctic.enemiesKilled = 40;
        Manager.NullPoints();
        Manager.multiPoints = 1;
        Manager.AddPointsNotAsEnemy(5000);
        LoadNextLevel results = Results(100f);
        // Before the first frame nothing has been counted, so all four lines are empty.
        Assert.Equal(new[] { "", "", "", "" }, Shown(results));

        var seen = new List<string[]>();
        for (int i = 0; i < 80; i++)
        {
            Host.Frame();
            seen.Add(Shown(results));
        }
        Assert.Equal(new[] { "1:15", "3", "40", "5000" }, seen[seen.Count - 1]);
        // Intermediate values such as 0:40 and 20 kills show that the numbers count up rather than
        // jump to their final values.
        Assert.Contains(seen, s => s[0] == "0:40");
        Assert.Contains(seen, s => s[2] == "20");
        Assert.Contains(seen, s => s[3] != "" && s[3] != "5000");
        // Each line stays empty until the line before it has reached its final value, which sets
        // the order time, lives, kills, points.
        foreach (string[] s in seen)
        {
            Assert.True(s[1] == "" || s[0] == "1:15");
            Assert.True(s[2] == "" || s[1] == "3");
            Assert.True(s[3] == "" || s[2] == "40");
        }
    }
}
