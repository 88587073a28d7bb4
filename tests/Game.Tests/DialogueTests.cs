/*
 * Tests the dialogue window with a tank commander's shipped scripts, and an action queue fed
 * inline XML. Level builds the player, the HUD's info object, the window and an ActionQueue. Shows
 * checks the window is up, the HUD info hidden and the game paused, with the given text and face;
 * Closed checks the reverse. Fire taps L, which moves the dialogue on.
 */
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogueTests
{
    DialogueWindow window;
    /// <summary>
    /// Avatar order matters: avatarName 0 in the queue's XML picks player, and 1 would pick
    /// commander.
    /// </summary>
    Sprite player = new Sprite(), commander = new Sprite();

    // A level with its player, the HUD's player info, the dialogue window and the action queue (under Manager).
    PlayerController Level()
    {
        Scene.Level("Level_Tank");
        var hero = Scene.Player();
        var info = new GameObject("PlayerInfo");
        window = Scene.Make<DialogueWindow>("DialogueWindow", w =>
        {
            w.avatar = new GameObject("Avatar").AddComponent<Image>();
            w.avatars = new[] { player, commander };
            w.dialogueText = new GameObject("Text").AddComponent<Text>();
            w.avatarName = new GameObject("Name").AddComponent<Text>();
            w.playerInfo = info;
        });
        Scene.Make<ActionQueue>("ActionQueue");
        return hero;
    }

    static TextAsset Shipped(string name)
    {
        // Reads the shipped XML from the data folder, so these tests follow the game's real lines.
        return new TextAsset(File.ReadAllText(Path.Combine(Scene.Data, "Scripts/Boss_Tank/Boss_Tank_1", name)));
    }

    void Fire()
    {
        Host.Press(KeyCode.L);
        Host.Frame();
        Host.Release(KeyCode.L);
        // The frame after release keeps two Fire calls in a row as two separate presses.
        Host.Frame();
    }

    // The line shown and whose face, the game paused under it.
    void Shows(string start, Sprite face)
    {
        Assert.True(window.gameObject.activeSelf && !window.playerInfo.activeSelf && Manager.GetPauseState());
        Assert.StartsWith(start, window.dialogueText.text);
        Assert.Same(face, window.avatar.sprite);
    }

    void Closed()
    {
        Assert.False(window.gameObject.activeSelf || Manager.GetPauseState());
        Assert.True(window.playerInfo.activeSelf);
    }

    [Fact]
    public void TheTankCommanderSpeaksHisLinesFromTheirFilesWhenHeHidesAndAfterTheTanksDeath()
    {
        Level();
        Host.Frame();
        Closed();

        var tank = new GameObject("Tank"); // the fight itself is J29's; here only what the commander touches
        // The tank stays inactive; only the components the commander refers to are attached.
        tank.SetActive(false);
        var human = Scene.Make<Boss_Tank_Human>("Commander", h =>
        {
            h.anim = h.gameObject.AddComponent<Animator>();
            h.script = Shipped("Boss_Tank_Human.xml");
            h.boss = tank.AddComponent<AI_BOSS_TANK>();
            h.health = tank.AddComponent<Health>();
        });
        human.HumanOut(); // his clip's event as he hides in the tank
        Host.Frame();
        Assert.True(human.anim.GetBool("Hide"));
        Shows("So you got through", commander);
        Fire();
        Shows("Step aside", player);
        Fire();
        Closed();

        Scene.Make<Boss_Tank_Dialog>("TankCorpse", d => { d.time = 2f; d.deathDialog = Shipped("Boss_Tank_Death.xml"); });
        Host.Frame(95);
        // Ninety-five frames are not yet the 2 set in time, so no line has appeared; ten more and
        // it has.
        Closed();
        Host.Frame(10);
        Shows("My tank", commander);

        // A line stays, the game paused, until Fire: through frames and the other keys.
        Host.Press(KeyCode.Space);
        Host.Press(KeyCode.W);
        Host.Frame(50);
        Host.Release(KeyCode.Space);
        Host.Release(KeyCode.W);
        Shows("My tank", commander);
        Fire();
        Shows("We'll see", player);
        Fire();
        Closed();
        Host.Frame(100);
        // A hundred frames later nothing reopens, so the death lines are shown once only.
        Closed();
    }

    [Fact]
    public void TheQueueMovesTheCameraThenShowsALineThenSpawnsFromResourcesEachInTurn()
    {
        Transform hero = Level().transform;
        // The level's camera, which puts itself back each frame
        var camera = Scene.Make<Camera>("Main Camera", c => { c.tag = "MainCamera"; c.gameObject.AddComponent<ChasePlayerCamera>().target = hero; });
        camera.transform.position = new Vector3(0f, 0f, -10f);
        GameObject prefab = Host.Prefab("Runner");
        prefab.AddComponent<Spawned>();
        // Spawned.all is static, so instances left by other tests are cleared first.
        Spawned.all.Clear();
        Host.Resource("Enemies/Runner", prefab);
        ChasePlayerCamera.inAction = false;
        // Both flags are static and set by the camera action, so they start cleared here.
        Manager.isPlayerLocked = false;
        Host.Frame();

        // Three actions in turn: move the camera to (10, 2) at speed 20, locking player and
        // camera; show a line with avatar 0 and no pause; spawn Runner at (12, 1) facing -1.
        Manager.actionQueue.LoadAction(Serializator.DeXml(new TextAsset(@"<ActionContainer><Actions>
  <CameraActionXML><targetPos><x>10</x><y>2</y><z>0</z></targetPos><speed>20</speed><lockPlayer>true</lockPlayer><lockCamera>true</lockCamera></CameraActionXML>
  <DialogueActionXML><message>Look there!</message><avatarName>0</avatarName><pause>false</pause></DialogueActionXML>
  <SpawnActionXML><prefabName>Enemies/Runner</prefabName><pos><x>12</x><y>1</y><z>0</z></pos><lookDir>-1</lookDir><aggr>false</aggr></SpawnActionXML>
</Actions></ActionContainer>")));
        Host.Frame(10);
        Assert.True(Manager.isPlayerLocked && ChasePlayerCamera.inAction);
        Assert.InRange(camera.transform.position.x, 1f, 9f);
        // Ten frames in, the camera is partway there and the line has not started.
        Assert.False(window.gameObject.activeSelf);
        Host.Frame(20);
        // The camera keeps its z of -10 and ends within 0.1 of the target.
        Assert.InRange(Vector3.Distance(new Vector3(10f, 2f, -10f), camera.transform.position), 0f, 0.1f);
        Assert.True(window.gameObject.activeSelf && !Manager.GetPauseState());
        Assert.Equal("Look there!", window.dialogueText.text);
        Host.Frame(20);
        // The spawn waits for the line to be dismissed, however many frames pass.
        Assert.Empty(Spawned.all);

        Fire();
        Assert.False(window.gameObject.activeSelf);
        GameObject runner = Spawned.all.Last();
        Assert.Equal(new Vector3(12f, 1f, 0f), runner.transform.position);
        // lookDir -1 shows up as a negative x scale.
        Assert.Equal(-1f, runner.transform.localScale.x);
    }
}
