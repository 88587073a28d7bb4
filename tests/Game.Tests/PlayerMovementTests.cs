/*
 * Drives the player with keys, frame by frame, on a flat ground block. It checks running speed by
 * difficulty and stopping at walls, jumping up through a platform and dropping down through it,
 * and sitting. It also checks the aim directions with their pointer positions, slope detection,
 * velocity kept through a deactivation, mouse aim, and the faders of the speed trail. Level builds
 * the ground and the player and lets them settle for five frames. Expected positions and speeds
 * are worked out from 0.02 s frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayerMovementTests
{
    // A level (keys from the default settings: A/D run, W/S up and down, Space jumps, L fires, LeftControl stops)
    // with the player standing on the ground, whose top is at y = 0.
    static PlayerController Level(int difficulty = 1)
    {
        Scene.Level("Level_Forest");
        Manager.difficulty = difficulty;
        // The block is 200 wide and 2 high, centred at y = -1, so its top is at y = 0. The player
        // starts at y = 0.5, its standing height.
        Scene.Block(0f, -1f, 200f, 2f);
        PlayerController player = Scene.Player();
        player.transform.position = new Vector3(0f, 0.5f, 0f);
        Host.Frame(5);
        return player;
    }

    [Fact]
    public void RunsAtTheDifficultysSpeedTurningToItsSideAndAWallStopsIt()
    {
        PlayerController player = Level(difficulty: 2);
        Assert.True(player.IsGrounded());
        // Difficulty 2 gives a maxSpeed of 350.
        Assert.Equal(350f, player.maxSpeed);

        Scene.Hold(KeyCode.D, 50);
        // 350 * 0.02 is a velocity of 7 units a second, and 50 frames of 0.02 s make 1 s. So x
        // reaches exactly 7, with no ramp-up.
        Assert.Equal(350f * 0.02f * 0.02f * 50f, player.transform.position.x, 3);
        Assert.Equal(350f * 0.02f, player.velocity.x, 3);
        // Facing right is a local x scale of 1, and running left turns it to -1.
        Assert.Equal(1f, player.transform.localScale.x);
        Assert.Equal(350f * 0.02f, player.animLegs.GetFloat("HorizontalSpeed"), 3);
        Assert.True(player.IsGrounded());

        // This wall is 1 wide and centred at x = -2, so its right face is at x = -1.5. The player
        // stops at x = -1.25, which puts its side 0.25 from its centre.
        Scene.Block(-2f, 2f, 1f, 4f);
        Scene.Hold(KeyCode.A, 100);
        Assert.Equal(-1.25f, player.transform.position.x, 2);
        Assert.Equal(-1f, player.transform.localScale.x);
        Assert.True(player.IsGrounded());
    }

    [Fact]
    public void JumpsFromTheGroundUpThroughAPlatformAndStandsOnIt()
    {
        PlayerController player = Level();
        // The platform is 0.5 thick and centred at y = 2.75, so its top is at y = 3 and the player
        // stands on it at 3.5.
        Scene.Block(0f, 2.75f, 4f, 0.5f, Scene.PlatformLayer);

        Host.Press(KeyCode.Space);
        Host.Frame();
        // The jump sets the vertical velocity to 20 in one frame.
        Assert.Equal(20f, player.rigidBody2D.velocity.y, 3);
        Host.Frame();
        // While the player rises, the ground collider is on the jump-through layer so the platform
        // lets it pass. After landing, the collider is back on the player ground layer.
        Assert.Equal(Scene.JumpThroughLayer, player.groundCollider.gameObject.layer);
        Host.Release(KeyCode.Space);
        Host.Frame(60);
        Assert.Equal(Scene.PlayerGroundLayer, player.groundCollider.gameObject.layer);
        Assert.True(player.IsGrounded());
        Assert.Equal(3f + 0.5f, player.transform.position.y, 2);
    }

    [Fact]
    public void NoJumpWhileAirborneOnlyOnceLanded()
    {
        PlayerController player = Level();
        // At y = 8 in the air, holding Space gives no upward velocity during the 20 frames of the
        // fall.
        player.transform.position = new Vector3(0f, 8f, 0f);
        Host.Press(KeyCode.Space);
        for (int i = 0; i < 20; i++)
        {
            Host.Frame();
            Assert.True(player.rigidBody2D.velocity.y <= 0f);
        }

        // Landed with the key still held: it jumps, and holding it doesn't jump again in the air.
        float top = 0f;
        Host.Frame(10);
        for (int i = 0; i < 60; i++)
        {
            Host.Frame();
            top = Mathf.Max(top, player.transform.position.y);
        }
        // The highest point is one jump's rise, 3.5 to 4.1, above the standing height of 0.5, so
        // the held key jumped only once.
        Assert.InRange(top, 0.5f + 3.5f, 0.5f + 4.1f);
    }

    [Fact]
    public void SitsWhileDownIsHeldThenStandsAgain()
    {
        PlayerController player = Level();
        Host.Press(KeyCode.S);
        Host.Frame(2);
        // While sitting, Manager.player points at the sit target, and the sit collider takes the
        // standing collider's place.
        Assert.True(player.isSit && player.animLegs.GetBool("Sit"));
        Assert.Same(player.sitPositionAsTarget, Manager.player);
        Assert.True(player.sitCollider.activeSelf && !player.standCollider.activeSelf);

        // Jump while sitting on solid ground: no drop, no jump.
        Scene.Hold(KeyCode.Space, 10);
        Assert.Equal(0.5f, player.transform.position.y, 2);
        Host.Release(KeyCode.S);
        Host.Frame();
        Assert.False(player.isSit);
        // Standing up points Manager.player back at the player object.
        Assert.Same(player.gameObject, Manager.player);
        Assert.True(player.standCollider.activeSelf && !player.sitCollider.activeSelf);
    }

    [Fact]
    public void DownAndJumpDropThroughAPlatformToTheFloorBelowAndDownWithASideToo()
    {
        PlayerController player = Level();
        Scene.Block(0f, 2.75f, 40f, 0.5f, Scene.PlatformLayer);
        player.transform.position = new Vector3(0f, 3.5f, 0f);
        Host.Frame(5);
        Assert.True(player.IsGrounded());

        Host.Press(KeyCode.S);
        Host.Frame();
        Host.Press(KeyCode.Space);
        Host.Frame();
        Host.Release(KeyCode.Space);
        Host.Release(KeyCode.S);
        // Down with Jump on a platform puts the ground collider on the jump-through layer. The
        // player drops below y = 3 within 10 frames and lands on the ground at 0.5.
        Assert.Equal(Scene.JumpThroughLayer, player.groundCollider.gameObject.layer);
        Host.Frame(10);
        Assert.True(player.transform.position.y < 3f);
        Host.Frame(30);
        Assert.Equal(Scene.PlayerGroundLayer, player.groundCollider.gameObject.layer);
        Assert.True(player.IsGrounded());
        Assert.Equal(0.5f, player.transform.position.y, 2);

        // Back up on the platform: Down with Right and Jump drop through as well.
        player.transform.position = new Vector3(0f, 3.5f, 0f);
        Host.Frame(5);
        Host.Press(KeyCode.S); Host.Press(KeyCode.D);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Host.Release(KeyCode.Space); Host.Release(KeyCode.S);
        // Right is held through the fall, and the asserts look only at the layer and the height.
        Host.Frame(40);
        Host.Release(KeyCode.D);
        Assert.Equal(Scene.PlayerGroundLayer, player.groundCollider.gameObject.layer);
        Assert.Equal(0.5f, player.transform.position.y, 2);
    }

    [Fact]
    public void TheKeysPointTheArmedBodyAndMoveThePointerToTheMatchingPosition()
    {
        PlayerController player = Level();
        var arrows = player.armedBody.GetComponent<LookAtArrows>();
        // Each aim direction has its own pointer transform, and Aim finds which one the moving
        // pointer sits on by exact position. Array.Find gives null when none of them matches.
        var points = new[] { arrows.pointer0, arrows.pointer45, arrows.pointer90, arrows.pointerMinus45, arrows.pointerMinus90, arrows.pointerSit, arrows.pointerJump };
        // The "Degrees" set, the position the pointer was moved to, the armed body's opacity.
        (int, Transform, float) Aim(params KeyCode[] keys)
        {
            foreach (KeyCode k in keys) Host.Press(k);
            Host.Frame(2);
            foreach (KeyCode k in keys) Host.Release(k);
            Transform at = System.Array.Find(points, t => t.position == arrows.pointer.position);
            return (arrows.animArmedBody.GetInteger("Degrees"), at, arrows.spRenderer.color.a);
        }

        // With no key held, the armed body's opacity is 0.
        Assert.Equal(0f, Aim().Item3);
        Assert.Equal((90, arrows.pointer90, 1f), Aim(KeyCode.W));
        Assert.Equal((0, arrows.pointer0, 1f), Aim(KeyCode.L));
        Assert.Equal((45, arrows.pointer45, 1f), Aim(KeyCode.D, KeyCode.W));
        Assert.Equal((-45, arrows.pointerMinus45, 1f), Aim(KeyCode.A, KeyCode.S));
        // With LeftControl held, Right aims level at 0 and Down aims straight down at -90.
        Assert.Equal((0, arrows.pointer0, 1f), Aim(KeyCode.D, KeyCode.LeftControl));
        Assert.Equal((-90, arrows.pointerMinus90, 1f), Aim(KeyCode.S, KeyCode.LeftControl));
        // Down with Fire is the sitting shot, stored as 100 in Degrees. Down alone hides the armed
        // body again.
        Assert.Equal((100, arrows.pointerSit, 1f), Aim(KeyCode.S, KeyCode.L));
        Assert.Equal(0f, Aim(KeyCode.S).Item3);

        // In the air after a jump the pointer is at the jump position, the armed body hidden.
        Assert.Equal((arrows.pointerJump, 0f), (Aim(KeyCode.Space, KeyCode.L).Item2, arrows.spRenderer.color.a));
    }

    [Fact]
    public void GetGroundAngleTellsASlopeFromFlatGround()
    {
        PlayerController player = Level();
        var angle = player.groundCollider.gameObject.AddComponent<GetGroundAngle>();
        angle.groundDetector = player.groundDetectorScript; angle.boxCollider = player.groundCollider;
        // Only the ground layer is tested for slopes.
        angle.layerMask = 1 << Scene.GroundLayer;
        Host.Frame();
        Assert.False(angle.isOnSlope);

        // This block is tilted 20 degrees. The player dropped onto it from y = 3 reports grounded
        // and on a slope, whereas on the flat block isOnSlope stayed false.
        Scene.Block(20f, 0f, 10f, 2f).transform.eulerAngles = new Vector3(0f, 0f, 20f);
        player.transform.position = new Vector3(20f, 3f, 0f);
        Host.Frame(20);
        Assert.True(player.groundDetectorScript.isGrounded && angle.isOnSlope);
    }

    [Fact]
    public void KinematicKeeperKeepsTheVelocityThroughADeactivation()
    {
        PlayerController player = Level();
        player.gameObject.AddComponent<KinematicKeeper>();
        // One frame of Space gives the jump's velocity of 20, which KinematicKeeper gives back
        // after SetActive false and then true.
        Scene.Hold(KeyCode.Space, 1);
        player.gameObject.SetActive(false);
        player.gameObject.SetActive(true);
        Assert.Equal(20f, player.rigidBody2D.velocity.y, 3);
    }

    [Fact]
    public void LookAtMouseTurnsTheBodyTowardTheMouseIn45DegreeSteps()
    {
        PlayerController player = Level();
        var cam = Scene.Make<Camera>("Main Camera", c => { c.tag = "MainCamera"; c.transform.position = new Vector3(0f, 0f, -10f); });
        var look = player.armedBody.gameObject.AddComponent<LookAtMouse>();
        look.cam = cam; look.body = player; look.bodyAnimator = player.armedBody.GetComponent<Animator>();
        float Look(float degrees)
        {
            float rad = degrees * Mathf.PI / 180f;
            // The mouse is placed 3 units from the armed body at the given angle and converted to
            // screen coordinates through the camera.
            Host.MousePosition = cam.WorldToScreenPoint(look.transform.position + new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0f) * 3f);
            Host.Frame();
            return look.transform.eulerAngles.z;
        }
        // The body turns in 45-degree steps: 60 gives 45, 30 gives 0, 165 gives 180, and -80 gives
        // 315, which is -45 as an Euler angle.
        Assert.Equal(45f, Look(60f), 3);
        Assert.Equal(0f, Look(30f), 3);
        Assert.Equal(180f, Look(165f), 3);
        Assert.Equal(315f, Look(-80f), 3);
    }

    [Fact]
    public void TheSpeedTrailLeavesAFaderOfEachVisibleSpriteEachTrailTime()
    {
        PlayerController player = Level();
        GameObject fader = Host.Prefab("Fader");
        fader.AddComponent<SpriteRenderer>();
        fader.AddComponent<Spawned>();
        // Each fader made from the prefab carries Spawned and so lands in Spawned.all. The list is
        // cleared first so that only this trail's faders count.
        Spawned.all.Clear();
        player.legsSpriteRenderer.sprite = new Sprite();
        var trail = player.gameObject.AddComponent<PlayerSpeedTrail>();
        trail.listOfSpRenderers = new List<SpriteRenderer> { player.legsSpriteRenderer, player.bodyUntargetedSpriteRenderer };
        trail.fader = fader; trail.trailTimeMax = 0.09f; trail.isTrailing = true;
        // A trailTimeMax of 0.09 s over 5 frames (0.1 s) gives one round, one fader for each of
        // the two renderers.
        Host.Frame(5);
        Assert.Equal(2, Spawned.all.Count);
        Assert.Same(player.legsSpriteRenderer.sprite, Spawned.all[0].GetComponent<SpriteRenderer>().sprite);
        // The fader copies the sprite and sits at the player's position, moved 1 back on z.
        Assert.Equal(player.transform.position + new Vector3(0f, 0f, 1f), Spawned.all[0].transform.position);

        // Firing hides the unarmed body: only the legs leave a fader.
        Host.Press(KeyCode.L);
        Host.Frame(5);
        Assert.Equal(3, Spawned.all.Count);
    }
}
