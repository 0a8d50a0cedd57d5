// The stand-in's own frame loop (not Unity API): the start and the tests drive the engine through it.
// One frame: time advances by a fixed frame time, then FixedUpdate and the trigger step, Invoke and timers,
// Start, Update, coroutines, LateUpdate, end-of-frame coroutines, a pending scene load, pending Destroys.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class StandInEngine
    {
        sealed class Timer { public float at; public float repeat = -1f; public MonoBehaviour owner; public string method; public Action action; }

        static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
        static readonly Dictionary<string, int> sceneIndexes = new Dictionary<string, int>();

        /// <summary>Seconds that one frame advances the clock (before Time.timeScale).</summary>
        public static float FrameTime = 0.02f;

        /// <summary>Registers what builds the root objects of a scene, by build index and name.</summary>
        public static void RegisterScene(int index, string name, Action build)
        {
            sceneBuilders[index] = build;
            sceneIndexes[name] = index;
            SceneManagement.SceneManager.names[index] = name;
        }

        /// <summary>Loads a scene at once (the start uses it for the first scene).</summary>
        public static void LoadScene(int index) { SceneManagement.SceneManager.LoadNow(index); }

        internal static bool TryGetScene(string name, out int index) { return sceneIndexes.TryGetValue(name, out index); }
        internal static Action BuilderOf(int index) { return sceneBuilders.TryGetValue(index, out Action b) ? b : null; }

        /// <summary>Everything back to a new engine: all objects destroyed, clocks, timers and input cleared.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.liveObjects.ToArray()) if (go.transform.parent == null) go.DestroyNow();
            GameObject.liveObjects.Clear();
            timers.Clear(); pendingDestroy.Clear(); sceneBuilders.Clear(); sceneIndexes.Clear();
            SceneManagement.SceneManager.ResetAll();
            Time.ResetClock();
            Input.Clear();
            Physics.ResetContacts();
            Resources.ClearCache();
        }

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) RunFrame(); }
        public static void RunSeconds(float seconds) { RunFrames(Mathf.CeilToInt(seconds / FrameTime)); }

        /// <summary>Runs frames until the condition holds or maxFrames have run; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++) { if (condition()) return true; RunFrame(); }
            return condition();
        }

        public static void RunFrame()
        {
            Time.Advance(FrameTime);
            Behaviour[] all = Behaviours();
            // FixedUpdate runs exactly once per frame, and before Start on a behaviour's first
            // frame; Unity runs it zero or more times a frame by fixedDeltaTime, and only after
            // Start.
            foreach (Behaviour b in all) if (b.isOn) Messages.Call(b, "FixedUpdate");
            Physics.TriggerStep();
            RunTimers();
            foreach (Behaviour b in Behaviours()) if (b.isOn && !b.started) { b.started = true; Messages.Call(b, "Start"); }
            foreach (Behaviour b in Behaviours()) if (b.isOn && b.started) Messages.Call(b, "Update");
            StepCoroutines(Coroutine.Phase.Update);
            foreach (Behaviour b in Behaviours()) if (b.isOn && b.started) Messages.Call(b, "LateUpdate");
            StepCoroutines(Coroutine.Phase.EndOfFrame);
            SceneManagement.SceneManager.RunPendingLoad();
            DestroyPending();
            Time.EndFrame();
        }

        static Behaviour[] Behaviours()
        {
            var list = new List<Behaviour>();
            foreach (GameObject go in GameObject.liveObjects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is Behaviour b && !b.destroyed) list.Add(b);
            return list.ToArray();
        }

        static void StepCoroutines(Coroutine.Phase phase)
        {
            foreach (Behaviour b in Behaviours())
                if (b is MonoBehaviour mb)
                    foreach (Coroutine co in mb.coroutines.ToArray()) if (co.Ready(phase)) co.Step(phase);
        }

        internal static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) o.DestroyNow();
            }
        }

        // ---- Invoke and delayed actions (scaled time) ----
        internal static void Schedule(float at, Action action) { timers.Add(new Timer { at = at, action = action }); }
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            timers.Add(new Timer { at = Time.time + delay, repeat = repeat, owner = owner, method = method });
        }
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            timers.RemoveAll(t => t.owner == (object)owner && (method == null || t.method == method));
        }
        internal static bool HasInvoke(MonoBehaviour owner, string method)
        {
            return timers.Any(t => t.owner == (object)owner && (method == null || t.method == method));
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.OrderBy(x => x.at).ToArray())
            {
                if (t.at > Time.time || !timers.Contains(t)) continue;
                if (t.repeat > 0f) t.at += t.repeat; else timers.Remove(t);
                if (t.action != null) { t.action(); continue; }
                if (t.owner.destroyed) { timers.Remove(t); continue; }
                Messages.Invoke(t.owner, t.method, null, false);
            }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Setting this has no effect on the frame loop, which always steps by
        /// StandInEngine.FrameTime; in Unity it sets the physics step.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// With one fixed step per frame these mirror the frame clock, and smoothDeltaTime is not
        /// smoothed, unlike Unity.
        /// </summary>
        public static float fixedTime { get { return time; } }
        public static float fixedUnscaledTime { get { return unscaledTime; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        /// <summary>
        /// Advance never clamps deltaTime to this value, whereas Unity does.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        /// <summary>
        /// This follows the simulated unscaled clock rather than wall time, unlike Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        static float levelLoadTime;

        internal static void Advance(float frame)
        {
            unscaledDeltaTime = frame;
            unscaledTime += frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
        }
        internal static void EndFrame() { frameCount++; }
        internal static void LevelLoaded() { levelLoadTime = time; }
        internal static void ResetClock() { time = deltaTime = unscaledTime = unscaledDeltaTime = levelLoadTime = 0f; timeScale = 1f; frameCount = 0; }
    }
}
