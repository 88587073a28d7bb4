// Stand-in for the Unity engine, not the engine: animators keep their parameters and the state played, no clip is run.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Motion : Object { }

    public class AnimationClip : Motion
    {
        public AnimationClip() { }

        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController(params AnimationClip[] animationClips) { this.animationClips = animationClips ?? new AnimationClip[0]; }

        public AnimationClip[] animationClips { get; }
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;

        internal AnimatorStateInfo(string stateName, float normalizedTime)
        {
            this.stateName = stateName;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name) { return name == stateName; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, int> ints = new Dictionary<string, int>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// The state starts as null, so IsName matches no name until Play is called, unlike Unity,
        /// where the animator starts in its controller's default state.
        /// </summary>
        string state;
        float playedAt = Time.time;
        float startNormalizedTime;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        internal override void Cloned()
        {
            base.Cloned();
            floats = new Dictionary<string, float>(floats);
            ints = new Dictionary<string, int>(ints);
            bools = new Dictionary<string, bool>(bools);
        }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        /// <summary>
        /// A trigger stays set until SetBool clears it, unlike Unity, which resets a trigger once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { bools[name] = true; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }

        public void Play(string stateName) { Play(stateName, -1, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            playedAt = Time.time;
            startNormalizedTime = normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float length = 1f;
            if (runtimeAnimatorController != null)
                foreach (AnimationClip clip in runtimeAnimatorController.animationClips)
                    if (clip != null && clip.name == state && clip.length > 0f) length = clip.length;
            return new AnimatorStateInfo(state, (Time.time - playedAt) * speed / length + startNormalizedTime);
        }
    }
}
