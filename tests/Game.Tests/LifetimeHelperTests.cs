/*
 * Drives the lifetime helpers frame by frame and checks which objects survive. Visibility and
 * distance checks destroy or wake objects as the camera moves. Other objects go after a set time,
 * when their sound ends or on command, one component detaches its object from its parent, and a
 * despawner removes only tagged enemies. Each object is built through Scene.Make with a setup
 * callback, time advances with Host.Frame, and the asserts rely on Unity's overloaded null
 * comparison: a destroyed component compares equal to null even though the C# reference is still
 * set.
 */
using UnityEngine;
using Xunit;
using static HazardScene;

public class LifetimeHelperTests
{
    [Fact]
    public void ObjectsLeftBehindOrUnseenTooLongGoAndWhatTheCameraReachesWakes()
    {
        // The camera is kept so it can be moved later. Its moves to x = 20 and x = 34 are what
        // change visibility.
        Camera cam = Level();
        var check = Scene.Make<CheckVisibilityOnStart>("Check", c => { c.transform.position = new Vector3(15f, 0f, 0f); c.go = new GameObject("Enemy"); });
        var seen = Scene.Make<CheckVisibilityOverLifetime>("Seen", c => c.spRenderer = Sprite(c, 0f));
        var unseen = Scene.Make<CheckVisibilityOverLifetime>("Unseen", c => c.spRenderer = Sprite(c, -30f));
        var behind = Scene.Make<DestroyOnDistance>("Behind", d => { d.transform.position = new Vector3(-5f, 0f, 0f); d.destroyDistance = 10f; });
        var bullet = Scene.Make<DestroyOnInvisible>("Bullet", d => Sprite(d, 0f));
        var turrets = Scene.Make<EnableOnVisible>("Turrets", e => { Sprite(e, 20f); e.childs = new[] { Child(e, "Turret") }; });
        // In view for 140 frames is only the sprite at x = 0. The unseen one at x = -30 is still
        // alive after 140 frames and gone 15 frames later, so its unseen limit falls between those
        // counts.
        Host.Frame(140);
        Assert.True(check.go != null && unseen != null && behind != null && bullet != null);
        Assert.False(turrets.childs[0].activeSelf);
        Host.Frame(15);
        Assert.True(unseen == null && seen != null);

        // Moving the camera to x = 20 brings the turret holder into view and takes x = 0 out of
        // it. The child wakes, and the bullet and the object at x = -5 (destroyDistance 10) are
        // gone after one frame.
        cam.transform.position = new Vector3(20f, 0f, -10f);
        Host.Frame();
        Assert.True(turrets.childs[0].activeSelf && behind == null && bullet == null && seen != null && check.go != null);
        // The seen sprite, out of view since the move, goes one frame after the bullet.
        Host.Frame();
        Assert.True(seen == null);
        // check.go survives the first move and is destroyed only once the camera reaches x = 34.
        cam.transform.position = new Vector3(34f, 0f, -10f);
        Host.Frame();
        Assert.True(check.go == null);
    }

    [Fact]
    public void SelfDestroyersGoAfterTheirTimeSoundOrCommandLeavingTheirParticlesAndTheDespawnerTakesOnlyEnemies()
    {
        Level();
        // The 0.45 s lifetime is checked at 0.02 s a frame: after 12 frames (0.24 s) the object is
        // alive, and after 25 frames (0.5 s) it is gone.
        var timed = Scene.Make<SelfDestroy>("Timed", s => s.lifeTime = 0.45f);
        // With destroyByCommand set, the 0.1 s lifetime passes with no effect, and only
        // ActivateSelfDestroy ends the object.
        var commanded = Scene.Make<SelfDestroy>("Commanded", s => (s.lifeTime, s.destroyByCommand) = (0.1f, true));
        var random = Scene.Make<SelfDestroyRandom>("Random", s =>
        {
            (s.lifeTimeMin, s.lifeTimeMax, s.childGO) = (0.6f, 0.8f, Child(s, "Trail"));
            // The child's particles are started here so that the end of this test can see them
            // stopped once the parent is gone.
            s.childGO.AddComponent<ParticleSystem>().Play();
        });
        var loose = Scene.Make<SetParent>("Loose", s => s.transform.parent = new GameObject("Holder").transform);
        var global = Scene.Make<GlobalAudio>("GlobalAudio", g => (g.number, g.source) = (1, g.gameObject.AddComponent<AudioSource>()));
        Scene.Make<Despawner>("Despawner", d => Box(d.gameObject, 2f, 2f));
        GameObject Body(string tag)
        {
            var go = new GameObject(tag) { tag = tag };
            go.transform.position = new Vector3(10f, 0f, 0f);
            // A kinematic body ignores gravity, so each body stays where it is placed.
            go.AddComponent<Rigidbody2D>().isKinematic = true;
            Box(go, 1f, 1f, false);
            return go;
        }
        GameObject enemy = Body("Enemy"), player = Body("Player");
        Host.Frame(5);
        Assert.Null(loose.transform.parent);

        AudioClip clip = Clip(0.25f);
        var sound = Scene.Make<SelfDestroySound>("Sound", s => s.gameObject.AddComponent<AudioSource>());
        sound.SetUpSound(clip, 0.5f);
        var globalSound = Scene.Make<SelfDestroySound>("GlobalSound");
        // The true overload plays the clip on the global audio source made above, which is why
        // global.source is playing.
        globalSound.SetUpSound(clip, true);
        // Both tagged bodies move into the despawner's 2 x 2 box at the origin, and only the Enemy
        // is removed.
        enemy.transform.position = player.transform.position = Vector3.zero;
        Host.Frame(7);
        AudioSource source = sound.GetComponent<AudioSource>();
        Assert.True(source.isPlaying && source.volume == 0.5f && global.source.isPlaying && globalSound != null);
        Assert.True(enemy == null && player != null && timed != null);
        Host.Frame(13);
        Assert.True(sound == null && globalSound == null && timed == null && random != null);
        Host.Frame(16);
        // random == null reads the destroyed component, while random.childGO is still reached
        // through the C# reference. The child outlives its parent, unparented and with its
        // particles stopped.
        Assert.True(random == null && random.childGO != null && random.childGO.transform.parent == null && commanded != null);
        Assert.False(random.childGO.GetComponent<ParticleSystem>().isPlaying);
        commanded.ActivateSelfDestroy();
        Host.Frame();
        Assert.True(commanded == null);
    }
}
