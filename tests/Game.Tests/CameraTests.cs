using UnityEngine;
using Xunit;

public class CameraTests
{
    const float Pixel = 1f / 16f;

    // A level with the player on the ground (top at y = 0, up to x = 10, a lower floor with its top at y = -6 beyond)
    // and the main camera as the level holds it: ChasePlayerCamera on the player, ChangeScreenSize, PixelCamera, SnapToPixel.
    static ChasePlayerCamera Level(out PlayerController player)
    {
        Scene.Level("Level_Forest");
        Manager.difficulty = 1;
        ChasePlayerCamera.inAction = false;
        Scene.Block(-40f, -1f, 100f, 2f);
        Scene.Block(60f, -7f, 100f, 2f);
        player = Scene.Player();
        player.transform.position = new Vector3(0f, 1.1f, 0f);
        Transform target = player.transform;
        var chase = Scene.Make<ChasePlayerCamera>("Main Camera", c =>
        {
            c.tag = "MainCamera";
            c.gameObject.AddComponent<Camera>();
            c.target = target; c.smooth = 10f; c.shakeRange = 0.25f; c.oneShakeTimeMax = 0.01f; c.framerate = 60;
            var size = c.gameObject.AddComponent<ChangeScreenSize>();
            size.maxTime = 0.5f;
            c.gameObject.AddComponent<PixelCamera>().changeScreenSize = size;
            c.gameObject.AddComponent<SnapToPixel>();
        });
        Host.Frame(5);
        return chase;
    }

    static void Hold(KeyCode key, int frames)
    {
        Host.Press(key);
        Host.Frame(frames);
        Host.Release(key);
    }

    static float Snap(float v) { return v - v % Pixel; }

    [Fact]
    public void FollowsThePlayerRightAndDownOnThePixelGridNeverBackLeftAndKeepsToTheFreezesACameraDotSets()
    {
        ChasePlayerCamera chase = Level(out PlayerController player);
        Transform cam = chase.transform;
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(new Vector3(0f, 0f, -10f), cam.position);

        Hold(KeyCode.D, 50);
        Assert.Equal(Snap(player.transform.position.x), cam.position.x);
        Assert.Equal(0f, cam.position.x % Pixel);
        float right = cam.position.x;
        Hold(KeyCode.A, 30);
        Assert.Equal(right, cam.position.x);

        // A CameraDot (seen by the camera) freezes X and Y once the player passes x = 9: running on off the ledge
        // and falling to the lower floor, the camera stays where it was.
        var dot = Scene.Make<CameraDot>("CameraDot", d =>
        {
            d.gameObject.AddComponent<SpriteRenderer>();
            d.transform.position = new Vector3(9f, 0f, 0f);
            d.checkX = true; d.xZone = 9f; d.xFreeze = true; d.yFreeze = true;
        });
        Hold(KeyCode.D, 100);
        Assert.True(player.transform.position.x > 14f && player.transform.position.y < -4f);
        Assert.False(dot);
        Assert.True(cam.position.x < 9f);
        Assert.Equal(0f, cam.position.y);

        // Released (as a boss's end releases it): it follows again, down to the player on the lower floor.
        chase.ChangeXFreeze(false);
        chase.ChangeYFreeze(false);
        Host.Frame(60);
        Assert.Equal(new Vector3(Snap(player.transform.position.x), Snap(player.transform.position.y), -10f), cam.position);
    }

    [Fact]
    public void ShakesAroundItsPlaceForTheTimeGivenThenSettlesBack()
    {
        ChasePlayerCamera chase = Level(out _);
        Vector3 rest = chase.transform.position;
        chase.Shake(0.1f);
        Host.Frame();
        Assert.Equal(rest + new Vector3(-0.25f, -0.25f, 0f), chase.transform.position);
        Host.Frame();
        Assert.Equal(rest + new Vector3(0.25f, 0.25f, 0f), chase.transform.position);
        Host.Frame(5);
        Assert.Equal(rest, chase.transform.position);
    }
}
