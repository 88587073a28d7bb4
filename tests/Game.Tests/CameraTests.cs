/*
 * Drives the main camera through a level built by Level, then checks its position, view size,
 * viewport rectangle and culling mask against values worked out from the level's numbers. The
 * tests hold keys and step frames to do this. Level puts every camera component on one object and
 * steps five frames before returning, so each test starts at (0, 0, -10).
 * ChasePlayerCamera.inAction and Manager.difficulty are static, so Level resets them before
 * building anything. Snap and R turn floats and rectangles into the exact forms the assertions
 * compare.
 */
using System;
using UnityEngine;
using Xunit;

public class CameraTests
{
    /// <summary>
    /// One sixteenth of a unit: the grid that camera positions are checked against.
    /// </summary>
    const float Pixel = 1f / 16f;

    // A level with the player on the ground (top at y = 0, up to x = 10, a lower floor with its top at y = -6 beyond)
    // and the main camera as the level holds it: ChasePlayerCamera on the player, ChangeScreenSize, PixelCamera, SnapToPixel.
    static ChasePlayerCamera Level(out PlayerController player)
    {
        Scene.Level("Level_Forest");
        Manager.difficulty = 1;
        // Static, so a value left by an earlier test would carry into this one.
        ChasePlayerCamera.inAction = false;
        Scene.Block(-40f, -1f, 100f, 2f);
        Scene.Block(60f, -7f, 100f, 2f);
        player = Scene.Player();
        player.transform.position = new Vector3(0f, 0.5f, 0f);
        Transform target = player.transform;
        var chase = Scene.Make<ChasePlayerCamera>("Main Camera", c =>
        {
            c.tag = "MainCamera";
            c.gameObject.AddComponent<Camera>();
            // framerate is checked through Application.targetFrameRate in the first test, and
            // shakeRange 0.25 is the offset the shake test expects on each axis.
            c.target = target; c.smooth = 10f; c.shakeRange = 0.25f; c.oneShakeTimeMax = 0.01f; c.framerate = 60;
            var size = c.gameObject.AddComponent<ChangeScreenSize>();
            // The widening test gives the view change this long to finish, with spare frames,
            // before checking the end size.
            size.maxTime = 1f;
            c.gameObject.AddComponent<PixelCamera>().changeScreenSize = size;
            c.gameObject.AddComponent<SnapToPixel>();
        });
        Host.Frame(5);
        return chase;
    }

    /// <summary>
    /// Prints with the invariant culture and at most three decimals, so a rectangle from y 0.05
    /// with height 0.9 and full width reads "0 0.05 1 0.9" on any locale.
    /// </summary>
    static string R(Rect r) { return FormattableString.Invariant($"{r.x:0.###} {r.y:0.###} {r.width:0.###} {r.height:0.###}"); }

    /// <summary>
    /// Cuts toward zero to a multiple of Pixel, since C# % keeps the sign: 3.1 gives 3.1 - 0.0375 =
    /// 3.0625, and -6.1 gives -6.1 + 0.0375 = -6.0625.
    /// </summary>
    static float Snap(float v) { return v - v % Pixel; }

    [Fact]
    public void FollowsThePlayerRightAndDownOnThePixelGridNeverBackLeftAndKeepsToTheFreezesACameraDotSets()
    {
        ChasePlayerCamera chase = Level(out PlayerController player);
        Transform cam = chase.transform;
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(new Vector3(0f, 0f, -10f), cam.position);

        Scene.Hold(KeyCode.D, 50);
        // After running right, the camera sits on the player's x cut to the pixel grid, not on the
        // raw x.
        Assert.Equal(Snap(player.transform.position.x), cam.position.x);
        Assert.Equal(0f, cam.position.x % Pixel);
        float right = cam.position.x;
        Scene.Hold(KeyCode.A, 30);
        // Running back left for 30 frames leaves the camera's x where it was.
        Assert.Equal(right, cam.position.x);

        // A CameraDot (seen by the camera) freezes X and Y once the player passes x = 9: running on off the ledge
        // and falling to the lower floor, the camera stays where it was.
        var dot = Scene.Make<CameraDot>("CameraDot", d =>
        {
            d.gameObject.AddComponent<SpriteRenderer>();
            d.transform.position = new Vector3(9f, 0f, 0f);
            d.checkX = true; d.xZone = 9f; d.xFreeze = true; d.yFreeze = true;
        });
        Scene.Hold(KeyCode.D, 100);
        Assert.True(player.transform.position.x > 14f && player.transform.position.y < -4f);
        // Unity's bool conversion is false for a destroyed object, so this checks the dot removed
        // itself once it had frozen the camera.
        Assert.False(dot);
        Assert.True(cam.position.x < 9f);
        Assert.Equal(0f, cam.position.y);

        // Released (as a boss's end releases it): it follows again, down to the player on the lower floor.
        chase.ChangeXFreeze(false);
        chase.ChangeYFreeze(false);
        Host.Frame(60);
        // Sixty frames are enough for the released camera to reach both snapped coordinates, with
        // z kept at -10.
        Assert.Equal(new Vector3(Snap(player.transform.position.x), Snap(player.transform.position.y), -10f), cam.position);
    }

    [Fact]
    public void ShakesAroundItsPlaceForTheTimeGivenThenSettlesBack()
    {
        ChasePlayerCamera chase = Level(out _);
        Vector3 rest = chase.transform.position;
        chase.Shake(0.1f);
        Host.Frame();
        // The first shaken frame moves it down-left by shakeRange, and the next moves it up-right
        // by the same amount.
        Assert.Equal(rest + new Vector3(-0.25f, -0.25f, 0f), chase.transform.position);
        Host.Frame();
        Assert.Equal(rest + new Vector3(0.25f, 0.25f, 0f), chase.transform.position);
        Host.Frame(5);
        // Within seven frames the 0.1 given has run out, and it is back exactly where it rested.
        Assert.Equal(rest, chase.transform.position);
    }

    [Fact]
    public void TheScreenIsSetAndTheViewScaledByWholePixelsAndACameraDotWidensItForAWhile()
    {
        ChasePlayerCamera chase = Level(out PlayerController player);
        Camera cam = chase.GetComponent<Camera>();
        Scene.Make<CheckResolution>("CheckResolution");
        Host.Frame();
        Assert.Equal((1152, 648), (Screen.width, Screen.height));
        // 648 is three times 216 lines, so the whole window is used, and 216 / 2 / 16 pixels per
        // unit gives the orthographic size 6.75.
        Assert.Equal((6.75f, "0 0 1 1"), (cam.orthographicSize, R(cam.rect)));

        // A window 1920 x 1200: five times 216 lines, centred; CameraResolution letterboxes its camera to 16:9 alike.
        var other = Scene.Make<CameraResolution>("MenuCamera", r => r.gameObject.AddComponent<Camera>());
        Screen.SetResolution(1920, 1200, false);
        Host.Frame();
        // 1200 fits five times 216 = 1080 lines, so the height is 1080 / 1200 = 0.9 and the bar
        // above and below is (1 - 0.9) / 2 = 0.05.
        Assert.Equal("0 0.05 1 0.9", R(cam.rect));
        Assert.Equal("0 0.05 1 0.9", R(other.GetComponent<Camera>().rect));

        var killer = new GameObject("PlayerKiller");
        chase.GetComponent<ChangeScreenSize>().playerKiller = killer;
        Scene.Make<CameraDot>("CameraDot", d =>
        {
            d.gameObject.AddComponent<SpriteRenderer>();
            d.transform.position = new Vector3(3f, 0f, 0f);
            d.checkX = true; d.xZone = 3f; d.changeToBiggerScreen = true;
        });
        Scene.Hold(KeyCode.D, 30);
        // Partway through, the size lies between 6.75 and 1.5 times it (10.125), and the player
        // killer object is switched off while the view is wider.
        Assert.True(cam.orthographicSize > 6.75f && cam.orthographicSize < 10.125f);
        Assert.False(killer.activeSelf);
        Host.Frame(50);
        Assert.Equal(10.125f, cam.orthographicSize);

        // Change(true) takes the view back to 6.75 within 51 frames, and the killer object is
        // active again.
        chase.GetComponent<ChangeScreenSize>().Change(true);
        Host.Frame(51);
        Assert.Equal(6.75f, cam.orthographicSize);
        Assert.True(killer.activeSelf);
    }

    [Fact]
    public void TriggersTheCameraMaskAndTheMirrorWhenThePlayerRunsIn()
    {
        ChasePlayerCamera chase = Level(out PlayerController player);
        player.standCollider.tag = "Player"; // the player's body, what the triggers see
        // The player's body needs a trigger collider and the Player tag before the mask and mirror
        // triggers notice it.
        player.standCollider.AddComponent<BoxCollider2D>().isTrigger = true;
        T Trigger<T>(float x) where T : MonoBehaviour
        {
            return Scene.Make<T>(typeof(T).Name, t =>
            {
                t.transform.position = new Vector3(x, 1f, 0f);
                var box = t.gameObject.AddComponent<BoxCollider2D>();
                // A tall box (1 x 4 centred at y 1) that the running player cannot pass over.
                box.isTrigger = true; box.size = new Vector2(1f, 4f);
            });
        }
        var mask = Trigger<ChangeCameraMask>(3f);
        mask.mask = 1 << 5;
        var mirror = Trigger<MirrorTriggerOn>(9f);
        mirror.go = new GameObject("MirrorCamera");
        mirror.go.SetActive(false);
        mirror.mirrorCamera = true;
        var dark = new Sprite();
        var forest = Scene.Make<MiscForestCamera>("ForestCamera", f =>
        {
            // The forest camera watches the mirror trigger's object; its sprite stays empty until
            // that trigger has gone.
            f.go = mirror.gameObject; f.darkCam = dark; f.spRenderer = f.gameObject.AddComponent<SpriteRenderer>();
        });

        Scene.Hold(KeyCode.D, 15);
        // After 15 frames the player has not reached x 3, so the mask is still -1 (every layer).
        Assert.Equal(-1, chase.GetComponent<Camera>().cullingMask);
        Scene.Hold(KeyCode.D, 40);
        Assert.Equal(1 << 5, chase.GetComponent<Camera>().cullingMask);
        Assert.False(mask);
        Assert.Null(forest.spRenderer.sprite);
        Scene.Hold(KeyCode.D, 40);
        Assert.True(mirror.go.activeSelf);
        // Both triggers destroy themselves after firing once.
        Assert.False(mirror);
        Assert.Same(dark, forest.spRenderer.sprite);
    }
}
