// Stand-in for Unity's ParticleSystem: nothing is emitted or drawn; it keeps its settings and whether it plays,
// on the frame loop's clock (a system that does not loop stops after its delay and duration).
namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4, None = 5 }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode { get; set; }
        public Mesh mesh { get; set; }
    }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode { get; set; }
            public float constant { get { return constantMax; } set { constantMax = value; } }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public MinMaxCurve(float constant) : this() { constantMax = constant; }
            public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float duration { get { return system.durationValue; } set { system.durationValue = value; } }
            public bool loop { get { return system.loopValue; } set { system.loopValue = value; } }
            public MinMaxCurve startDelay { get { return system.delayValue; } set { system.delayValue = value; } }
            public MinMaxCurve startSize { get { return system.sizeValue; } set { system.sizeValue = value; } }
            public MinMaxCurve startSpeed { get { return system.speedValue; } set { system.speedValue = value; } }
            public MinMaxCurve startLifetime { get { return system.lifetimeValue; } set { system.lifetimeValue = value; } }
            public float simulationSpeed { get { return system.simulationSpeed; } set { system.simulationSpeed = value; } }
        }

        internal float durationValue = 5f;
        internal bool loopValue;
        internal MinMaxCurve delayValue, sizeValue = 1f, speedValue = 5f, lifetimeValue = 5f;
        float startedAt, pausedTime;
        bool playing, paused;
        public float simulationSpeed { get; set; } = 1f;

        public MainModule main { get { return new MainModule(this); } }
        public float duration { get { return durationValue; } }
        public bool loop { get { return loopValue; } set { loopValue = value; } }
        [System.Obsolete] public float startDelay { get { return delayValue.constant; } set { delayValue = value; } }
        [System.Obsolete] public float startSize { get { return sizeValue.constant; } set { sizeValue = value; } }
        [System.Obsolete] public float startSpeed { get { return speedValue.constant; } set { speedValue = value; } }
        [System.Obsolete] public float startLifetime { get { return lifetimeValue.constant; } set { lifetimeValue = value; } }

        public float time
        {
            get { return paused ? pausedTime : playing ? (Time.time - startedAt) * simulationSpeed : 0f; }
            set { startedAt = Time.time - value; pausedTime = value; }
        }
        public bool isPaused { get { return paused; } }
        public bool isStopped { get { return !isPlaying && !paused; } }
        public bool isPlaying
        {
            get
            {
                if (playing && !paused && !loopValue && time >= delayValue.constantMax + durationValue + lifetimeValue.constantMax) playing = false;
                return playing && !paused;
            }
        }
        public bool isEmitting { get { return isPlaying && (loopValue || time < delayValue.constantMax + durationValue); } }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            if (paused) { paused = false; startedAt = Time.time - pausedTime; }
            else if (!isPlaying) { playing = true; startedAt = Time.time; }
            if (withChildren) foreach (ParticleSystem c in Children()) c.Play(false);
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { playing = false; paused = false; if (withChildren) foreach (ParticleSystem c in Children()) c.Stop(false); }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { if (isPlaying) { pausedTime = time; paused = true; } if (withChildren) foreach (ParticleSystem c in Children()) c.Pause(false); }
        public void Clear() { Clear(true); }
        /// <summary>
        /// Does nothing in this stub, while Unity removes the system's live particles, and those of
        /// its children when asked.
        /// </summary>
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { Simulate(t, true, true); }
        /// <summary>
        /// withChildren and restart are ignored here, while Unity also simulates children when
        /// asked and, with restart false, advances from the current time instead of jumping to t.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) { playing = true; paused = true; pausedTime = t; }
        /// <summary>
        /// No particle is made here, while Unity emits count particles at once.
        /// </summary>
        public void Emit(int count) { }

        ParticleSystem[] Children()
        {
            var list = new System.Collections.Generic.List<ParticleSystem>(GetComponentsInChildren<ParticleSystem>(true));
            list.Remove(this);
            return list.ToArray();
        }
    }
}
