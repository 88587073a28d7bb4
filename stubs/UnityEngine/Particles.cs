// Stand-in for the Unity engine, not the engine: particle systems keep their state and module values, no particle is made.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing;
        float duration = 5f;
        MinMaxCurve startLifetime = 5f, startSpeed = 5f, rateOverTime = 10f, velocityX, velocityY;
        bool velocityEnabled, sheetEnabled;
        int numTilesX = 1, numTilesY = 1;

        public bool isPlaying { get { return playing; } }
        public bool isStopped { get { return !playing; } }
        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule(this); } }
        public TextureSheetAnimationModule textureSheetAnimation { get { return new TextureSheetAnimationModule(this); } }

        /// <summary>
        /// Only sets the flag; with no paused state, isStopped is always the opposite of isPlaying,
        /// whereas a paused Unity system is neither.
        /// </summary>
        public void Play() { playing = true; }
        public void Stop() { playing = false; }

        public struct MinMaxCurve
        {
            float value;

            public MinMaxCurve(float constant) { value = constant; }

            public float constant { get { return value; } set { this.value = value; } }
            /// <summary>
            /// Shares one value with constant; in Unity these are separate fields, and the curve
            /// also has a mode that decides which of them is used.
            /// </summary>
            public float constantMax { get { return value; } set { this.value = value; } }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public float duration { get { return system.duration; } set { system.duration = value; } }
            public MinMaxCurve startLifetime { get { return system.startLifetime; } set { system.startLifetime = value; } }
            public MinMaxCurve startSpeed { get { return system.startSpeed; } set { system.startSpeed = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public MinMaxCurve rateOverTime { get { return system.rateOverTime; } set { system.rateOverTime = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            readonly ParticleSystem system;

            internal VelocityOverLifetimeModule(ParticleSystem system) { this.system = system; }

            public bool enabled { get { return system.velocityEnabled; } set { system.velocityEnabled = value; } }
            public MinMaxCurve x { get { return system.velocityX; } set { system.velocityX = value; } }
            public MinMaxCurve y { get { return system.velocityY; } set { system.velocityY = value; } }
        }

        public struct TextureSheetAnimationModule
        {
            readonly ParticleSystem system;

            internal TextureSheetAnimationModule(ParticleSystem system) { this.system = system; }

            public bool enabled { get { return system.sheetEnabled; } set { system.sheetEnabled = value; } }
            public int numTilesX { get { return system.numTilesX; } set { system.numTilesX = value; } }
            public int numTilesY { get { return system.numTilesY; } set { system.numTilesY = value; } }
        }
    }
}
