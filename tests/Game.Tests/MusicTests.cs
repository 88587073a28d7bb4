/*
 * Checks music and sound in a level. The level track plays at full volume until a boss trigger
 * fades it out. The trigger then holds the chasing camera while its roar plays, brings in the boss
 * and switches to boss music. Global audio sources, sound makers and a playlist play clips on
 * request. The clips are silent, made by AudioClip.Create at 1000 samples a second, and the
 * asserts compare frame counts of 0.02 s with those clip lengths.
 */
using UnityEngine;
using Xunit;

public class MusicTests
{
    /// <summary>
    /// Mono at 1000 Hz, so a clip has seconds * 1000 samples; 0.03 s gives 30 samples.
    /// </summary>
    static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false); }

    static AudioSource Source(GameObject go, AudioClip clip = null, bool playOnAwake = false)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = clip;
        source.playOnAwake = playOnAwake;
        return source;
    }

    [Fact]
    public void TheLevelMusicPlaysThenTheBossTriggerFadesItOutAndSwitchesToTheBossMusic()
    {
        Scene.Level("Level_Forest");
        // inAction is static, so it is reset here to keep a value left by an earlier test from
        // carrying over.
        ChasePlayerCamera.inAction = false;
        var camera = Scene.Make<ChasePlayerCamera>("Main Camera", c => { c.tag = "MainCamera"; c.gameObject.AddComponent<Camera>(); c.target = new GameObject("Player").transform; });
        AudioClip levelMusic = Clip("Forest", 60f), bossMusic = Clip("Boss", 60f);
        var music = Scene.Make<MusicController>("Music", m =>
        {
            m.source = Source(m.gameObject, levelMusic, true);
            m.source.loop = true;
            m.bossMusic = bossMusic;
            // A rollOffSpeed of 1 lowers the volume by one unit a second. Starting from 1, it is
            // near 0.5 after 26 frames (0.52 s) and at or below 0 after 56 frames (1.12 s).
            m.rollOffSpeed = 1f;
        });
        Host.Frame(10);
        Assert.True(music.source.isPlaying && music.source.clip == levelMusic && music.source.volume == 1f);

        var boss = new GameObject("Boss");
        boss.SetActive(false);
        var trigger = Scene.Make<BossTrigger>("BossTrigger", t =>
        {
            t.music = music; t.triggerGO = boss;
            t.source = Source(t.gameObject, Clip("Roar", 1f));
            // The 1.5 s delay keeps the roar silent through the fade. The 1 s lifetime then keeps
            // the camera held and the boss hidden until the roar ends.
            t.delayBeforeStartMax = 1.5f; t.lifeTimeMax = 1f;
        });
        Host.Frame(26);
        Assert.InRange(music.source.volume, 0.4f, 0.6f);
        Host.Frame(30);
        Assert.True(music.source.volume <= 0f && music.source.clip == levelMusic);
        Assert.False(trigger.source.isPlaying || ChasePlayerCamera.inAction);
        Host.Frame(25);
        // By 81 frames (1.62 s) the delay has passed, so the roar is playing and the camera is
        // held.
        Assert.True(trigger.source.isPlaying && ChasePlayerCamera.inAction);
        Assert.False(boss.activeSelf);
        Host.Frame(50);
        // After a further 50 frames the boss is active, the camera is free, the trigger is
        // destroyed and the boss clip plays at full volume.
        Assert.True(boss.activeSelf && !ChasePlayerCamera.inAction && trigger == null);
        Assert.True(music.source.isPlaying && music.source.clip == bossMusic && music.source.volume == 1f);

        // A trigger with nothing to bring in frees the camera all the same; its boss music, started mid-fade, stays at full volume.
        Scene.Make<BossTrigger>("BossTrigger2", t => { t.music = music; t.source = Source(t.gameObject); t.delayBeforeStartMax = t.lifeTimeMax = 0.1f; });
        Host.Frame(30);
        Assert.True(!ChasePlayerCamera.inAction && music.source.volume == 1f);
    }

    [Fact]
    public void GlobalAudioPlaysWhatIsAskedAndTheLevelsSoundMakersPlayTheirs()
    {
        Scene.Level("Level_Base");
        var global = Scene.Make<GlobalAudio>("GlobalAudio", g => { g.number = 1; g.source = Source(g.gameObject); });
        var global2 = Scene.Make<GlobalAudio>("GlobalAudio2", g => { g.number = 2; g.source = Source(g.gameObject); });
        Host.Frame(5);
        // Each GlobalAudio registers in Manager under its number, 1 or 2.
        Assert.Same(global, Manager.globalAudio);
        Assert.Same(global2, Manager.globalAudio2);

        // A one-off request plays through the number 1 source and leaves number 2 idle.
        Scene.Make<GlobalAudioSource>("Pickup", s => s._audio = Clip("Pickup", 0.03f));
        Host.Frame();
        Assert.True(global.source.isPlaying && !global2.source.isPlaying);
        // Asked again within 0.05 s, it keeps to the first sound.
        var hit = Scene.Make<Health>("Crate", h => { h.globalSound = true; h.customEasyHealth = h.customNormalHealth = h.healthMax = 10; h.source = Source(h.gameObject, Clip("Hit", 1f)); });
        Host.Frame();
        hit.Damage(1);
        Host.Frame(3);
        Assert.False(global.source.isPlaying);
        // The second hit comes later, and its 1 s clip is still playing 40 frames (0.8 s) on.
        hit.Damage(1);
        Host.Frame(40);
        Assert.True(global.source.isPlaying);
        Host.Frame(20);
        var sound = Scene.Make<SelfDestroySound>("Blast");
        // The 0.5 s blast plays on the global source. After 20 frames (0.4 s) it is playing and
        // its destroyer lives, and 10 frames later both are done.
        sound.SetUpSound(Clip("Blast", 0.5f), true);
        Host.Frame(20);
        Assert.True(global.source.isPlaying && sound != null);
        Host.Frame(10);
        Assert.True(!global.source.isPlaying && sound == null);

        AudioClip a = Clip("A", 0.2f), b = Clip("B", 0.3f);
        var list = Scene.Make<PlayList>("Radio", p => { Source(p.gameObject); p.clips = new[] { a, b }; });
        var random = Scene.Make<PlayRandomSound>("Scream", p => { p.source = Source(p.gameObject); p.soundsToPlay = new[] { a, b }; });
        var many = Scene.Make<SoundOfManyExplosions>("Explosions", e => { e.audioSource = Source(e.gameObject, Clip("Boom", 0.1f)); e.soundTimerMax = 0.5f; });
        Host.Frame();
        Assert.True(random.source.isPlaying && (random.source.clip == a || random.source.clip == b));
        // The playlist doesn't loop a clip, yet it keeps playing through 100 frames (2 s) and
        // plays both the 0.2 s clip and the 0.3 s clip.
        Assert.True(list.source.isPlaying && !list.source.loop);
        var played = new System.Collections.Generic.HashSet<AudioClip>();
        int booms = 0;
        for (int i = 0; i < 100; i++)
        {
            bool was = many.audioSource.isPlaying;
            Host.Frame();
            Assert.True(list.source.isPlaying);
            played.Add(list.source.clip);
            if (!was && many.audioSource.isPlaying) booms++;
        }
        // With soundTimerMax at 0.5 s, 2 s of frames start the 0.1 s boom three or four times,
        // depending on where the first start falls.
        Assert.InRange(booms, 3, 4);
        Assert.Equal(2, played.Count);
        // After Stop no boom starts again, so 50 frames later the short clip has ended.
        many.Stop();
        Host.Frame(50);
        Assert.False(many.audioSource.isPlaying);
    }
}
