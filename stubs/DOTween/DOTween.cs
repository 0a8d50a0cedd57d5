// Stand-in for DOTween (DG.Tweening): the DOTween static class, the tween settings chained after a tween, a tween's Pause and
// the Transform shortcuts (DOMove, DOLocalMove, DOScale, DOShakePosition, DOBlendableLocalMoveBy).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(null, duration, from =>
            {
                float a = from ? endValue : startValue, b = from ? startValue : endValue;
                return e => setter(a + (b - a) * e);
            });
        }

        /// <summary>Pauses the live tweens with this id or target; returns how many.</summary>
        public static int Pause(object targetOrId)
        {
            int n = 0;
            if (targetOrId == null) return 0;
            foreach (Tween t in TweenDriver.live)
                if (t.playing && (Is(targetOrId, t.id) || Is(targetOrId, t.target))) { t.playing = false; n++; }
            return n;
        }
        static bool Is(object key, object value) { return value is UnityEngine.Object ? ReferenceEquals(key, value) : Equals(key, value); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops; t.loopType = loopType; return t;
        }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        /// <summary>Plays the tween from its end value back to the value the target has now.</summary>
        public static Tweener From(this Tweener t) { t.MakeFrom(); return t; }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return new Tweener(target, duration, from =>
            {
                Vector3 now = get(), a = from ? end : now, b = from ? now : end;
                return e => set(Vector3.LerpUnclamped(a, b, e));
            });
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, () => target.position, v => target.position = v, endValue, duration);
        }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        /// <summary>Moves by byValue, adding only its own change each frame so other moves of the target still count.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, from =>
            {
                Vector3 done = Vector3.zero;
                return e =>
                {
                    Vector3 d = byValue * (from ? 1f - e : e);
                    if (snapping) d = new Vector3(Mathf.Round(d.x), Mathf.Round(d.y), Mathf.Round(d.z));
                    target.localPosition += d - done;
                    done = d;
                };
            });
        }

        /// <summary>Shakes the local position around where it starts, vibrato times a second, fading out to the start.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f)
        {
            // This stub takes no snapping or fadeOut argument, unlike DOTween's DOShakePosition,
            // which has both. Here the shake always fades out in a straight line, since point i is
            // scaled by 1 - i/n and the last point is left at zero, so it ends back at the start
            // position. It never snaps to whole values.
            return new Tweener(target, duration, from =>
            {
                Vector3 origin = target.localPosition;
                int n = Mathf.Max(2, Mathf.RoundToInt(vibrato * duration));
                var points = new Vector3[n + 1];
                for (int i = 1; i < n; i++)
                {
                    Vector3 side = Vector3.one * (i % 2 == 0 ? 1f : -1f);
                    Vector3 random = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
                    points[i] = Vector3.Scale(strength, Vector3.LerpUnclamped(side, random, Mathf.Clamp01(randomness / 180f))) * (1f - (float)i / n);
                }
                return e =>
                {
                    float p = Mathf.Clamp01(e) * n;
                    int i = Mathf.Min((int)p, n - 1);
                    target.localPosition = origin + Vector3.LerpUnclamped(points[i], points[i + 1], p - i);
                };
            });
        }
    }
}
