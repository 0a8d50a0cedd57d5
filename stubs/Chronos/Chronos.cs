// Stand-in for Chronos (time control per clock): Timekeeper with its global clocks by key, Clock, GlobalClock,
// Timeline, and Chronos's Singleton<T>. A clock's time scale multiplies the frame loop's time.
using UnityEngine;

namespace Chronos
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T found;
        /// <summary>The first live T in the scene, or null when there is none.</summary>
        public static T instance { get { if (found == null) found = FindObjectOfType<T>(); return found; } }
    }

    public abstract class Clock : MonoBehaviour
    {
        public float localTimeScale = 1f;
        public GlobalClock parent;
        public float timeScale { get { return localTimeScale * (parent != null ? parent.timeScale : 1f); } }
    }

    public class GlobalClock : Clock
    {
        public string key;
    }

    public class Timekeeper : Singleton<Timekeeper>
    {
        /// <summary>The global clock of this key, made on the Timekeeper's object the first time it is asked for.</summary>
        public GlobalClock Clock(string key)
        {
            foreach (GlobalClock c in GetComponents<GlobalClock>()) if (c.key == key) return c;
            GlobalClock clock = gameObject.AddComponent<GlobalClock>();
            clock.key = key;
            return clock;
        }
    }

    public class Timeline : MonoBehaviour
    {
        public string globalClockKey = "Root";
        public float time { get; private set; }
        public float timeScale
        {
            get { Timekeeper keeper = Singleton<Timekeeper>.instance; return keeper == null ? 1f : keeper.Clock(globalClockKey).timeScale; }
        }
        public float deltaTime { get { return Time.deltaTime * timeScale; } }

        void Update() { time += deltaTime; }
    }
}
