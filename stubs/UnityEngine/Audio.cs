// Stand-in for the Unity engine, not the engine: audio sources, clips and mixers as data only, no sound is played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        AudioClip() { }

        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float playedAt;
        float oneShotsEnd = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        // Plays its clip when its object is activated, as Unity's default.
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get
            {
                bool main = playing && clip != null && (loop || Time.time < playedAt + clip.length);
                return main || Time.time < oneShotsEnd;
            }
        }

        public void Play()
        {
            playing = true;
            playedAt = Time.time;
        }

        public void Stop()
        {
            playing = false;
            oneShotsEnd = float.NegativeInfinity;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null && Time.time + clip.length > oneShotsEnd) oneShotsEnd = Time.time + clip.length;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// Accepts any name and returns true, unlike Unity, which returns false for a parameter
        /// that is not exposed; GetFloat here finds only values set through SetFloat.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
    }
}
