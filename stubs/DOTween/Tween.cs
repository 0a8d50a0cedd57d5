// Stand-in for DOTween (DG.Tweening): tweens, sequences, eases and loops, run on the engine's frame loop by one
// hidden driver object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// This stub's Ease keeps only a few of DOTween's eases; DOTween also has the Quart, Quint,
    /// Expo, Circ, Elastic and Bounce families, among others, and InBack and InOutBack beside
    /// OutBack.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, OutBack }
    /// <summary>
    /// DOTween's LoopType also has Incremental, which this stub lacks, so each loop here either
    /// restarts from the same start value or plays it backwards.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        const float Eps = 1e-4f;
        internal object id, target;
        internal float delay, duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, playing = true, begun, complete, killed, autoKill = true;
        internal TweenCallback onComplete, onUpdate;

        internal Tween(object target, float duration) { this.target = target; this.duration = duration; TweenDriver.Add(this); }

        internal abstract void Begin();            // the first time the tween reaches its start (after the delay)
        internal abstract void Apply(float eased); // sets the animated value for an eased fraction 0..1

        // Puts the tween at time t since it was started (the delay included).
        internal void Goto(float t)
        {
            elapsed = t;
            if (complete || killed || t < delay) return;
            if (!begun) { begun = true; Begin(); }
            float local = t - delay;
            bool done = loops >= 0 && local >= duration * Math.Max(loops, 1) - Eps;
            int loop = done ? Math.Max(loops, 1) - 1 : duration > 0f ? (int)(local / duration) : 0;
            float frac = done || duration <= 0f ? 1f : Mathf.Clamp01((local - loop * duration) / duration);
            if (loopType == LoopType.Yoyo && loop % 2 == 1) frac = 1f - frac;
            Apply(Evaluate(ease, frac));
            onUpdate?.Invoke();
            if (!done) return;
            complete = true;
            onComplete?.Invoke();
            if (autoKill) killed = true;
        }

        internal virtual void Rewind()
        {
            playing = false; complete = false; elapsed = 0f;
            if (begun) Apply(Evaluate(ease, 0f));
        }
        internal void Restart() { Rewind(); playing = true; }

        /// <summary>
        /// Unset always falls to the OutQuad branch here; DOTween instead reads Unset as its
        /// default ease, which can be changed through its settings.
        /// </summary>
        static float Evaluate(Ease e, float t)
        {
            float u = 1f - t;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine: return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - u * u * u;
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * u * u * u;
                case Ease.OutBack: return 1f + u * u * (-2.70158f * u + 1.70158f);
                default: return 1f - u * u; // OutQuad, the default ease
            }
        }
    }

    // A tween of one value: setup(isFrom) reads the start value and returns what applies an eased fraction.
    public class Tweener : Tween
    {
        readonly Func<bool, Action<float>> setup;
        Action<float> apply;
        internal Tweener(object target, float duration, Func<bool, Action<float>> setup) : base(target, duration) { this.setup = setup; }
        internal override void Begin() { if (apply == null) apply = setup(false); }
        internal override void Apply(float eased) { apply(eased); }
        internal void MakeFrom() { apply = setup(true); apply(0f); }
    }

    public class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; public bool fired; }
        readonly List<Item> items = new List<Item>();
        float lastStart;

        internal Sequence() : base(null, 0f) { ease = Ease.Linear; }

        public Sequence Append(Tween t) { return Insert(duration, t); }
        public Sequence Join(Tween t) { return Insert(lastStart, t); }
        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            items.Add(new Item { at = atPosition, callback = callback });
            duration = Math.Max(duration, atPosition);
            return this;
        }
        Sequence Insert(float at, Tween t)
        {
            TweenDriver.live.Remove(t);
            items.Add(new Item { at = at, tween = t });
            lastStart = at;
            duration = Math.Max(duration, at + t.delay + t.duration * Math.Max(t.loops, 1));
            return this;
        }

        internal override void Begin() { }
        internal override void Apply(float eased)
        {
            float time = eased * duration;
            foreach (Item i in items)
            {
                if (i.tween != null) i.tween.Goto(time - i.at);
                else if (!i.fired && time >= i.at) { i.fired = true; i.callback?.Invoke(); }
            }
        }
        internal override void Rewind()
        {
            for (int n = items.Count - 1; n >= 0; n--) { items[n].fired = false; items[n].tween?.Rewind(); }
            base.Rewind();
        }
    }

    // The hidden object whose Update advances every live tween; made again after the engine was reset.
    internal sealed class TweenDriver : MonoBehaviour
    {
        internal static readonly List<Tween> live = new List<Tween>();
        static TweenDriver driver;

        internal static void Add(Tween t)
        {
            if (driver == null)
            {
                live.Clear();
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                driver = go.AddComponent<TweenDriver>();
            }
            live.Add(t);
        }

        void Update()
        {
            foreach (Tween t in live.ToArray())
            {
                if (t.target is UnityEngine.Object o && o == null) t.killed = true;
                if (t.playing && !t.killed && !t.complete) t.Goto(t.elapsed + (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime));
            }
            live.RemoveAll(t => t.killed);
        }
    }
}
