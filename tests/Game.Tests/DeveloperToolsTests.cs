/*
 * Checks three developer helpers. Screenshoter saves a numbered PNG each time it has moved
 * lenghtToScreen from its last shot; the files are written in a temporary directory made current
 * for that part only. O and P move the player and camera to PositionChanger's two positions.
 * Holding UpArrow raises the wheel's _MotionAmount until it stops at 0.25.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static HazardScene;

public class DeveloperToolsTests
{
    [Fact]
    public void TheScreenshoterSavesAShotEachStretchItMovesAndOAndPMovePlayerAndCameraAndTheWheelSpinsOnTheArrows()
    {
        Camera cam = Level();
        string dir = Scene.TempDir(), was = Directory.GetCurrentDirectory();
        // Screenshots are written to the current directory; the finally block restores it even if
        // an assertion fails.
        Directory.SetCurrentDirectory(dir);
        try
        {
            var shooter = Scene.Make<Screenshoter>("Screenshoter", s => s.lenghtToScreen = 10f);
            // A shot at 0, none at 9 (less than 10 away), and another at 10, so two files.
            foreach (float x in new[] { 0f, 9f, 10f })
            {
                shooter.transform.position = new Vector3(x, 0f, 0f);
                Host.Frame();
            }
            // Sorted, because Directory.GetFiles gives no order.
            Assert.Equal(new[] { "Screenshot 0.png", "Screenshot 1.png" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
        }
        finally
        {
            Directory.SetCurrentDirectory(was);
        }

        PlayerController player = Scene.Player();
        var chase = cam.gameObject.AddComponent<ChasePlayerCamera>();
        (chase.target, chase.smooth) = (player.transform, 5f);
        Scene.Make<PositionChanger>("PositionChanger", p =>
        {
            (p.cameras, p.player) = (cam.gameObject, player.gameObject);
            (p.pos1Camera, p.pos1Player) = (new Vector3(50f, 2f, -10f), new Vector3(50f, 2f, 0f));
            (p.pos2Camera, p.pos2Player) = (new Vector3(100f, 4f, -10f), new Vector3(100f, 4f, 0f));
        });
        var wheel = Scene.Make<ExampleWheelController>("Wheel", w =>
        {
            w.gameObject.AddComponent<Rigidbody>();
            (w.acceleration, w.motionVectorRenderer) = (50f, w.gameObject.AddComponent<SpriteRenderer>());
        });
        Host.Frame();
        foreach (var (key, at) in new[] { (KeyCode.O, new Vector3(50f, 2f, 0f)), (KeyCode.P, new Vector3(100f, 4f, 0f)) })
        {
            Host.Press(key);
            Host.Frame();
            Host.Release(key);
            // The same frame puts the player at the position and the camera 10 units back in z,
            // despite the chasing camera's smoothing.
            Assert.Equal((at, at - new Vector3(0f, 0f, 10f)), (player.transform.position, cam.transform.position));
        }

        Host.Press(KeyCode.UpArrow);
        Host.Frame(10);
        Assert.Equal(0.1f, wheel.motionVectorRenderer.material.GetFloat("_MotionAmount"), 3);
        Host.Frame(30);
        // Forty frames of acceleration take the amount up to its cap of 0.25.
        Assert.Equal(0.25f, wheel.motionVectorRenderer.material.GetFloat("_MotionAmount"));
    }
}
