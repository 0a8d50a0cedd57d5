// Stand-in for UnityEngine's AnimationCurve, Keyframe and WrapMode (plain .NET, Hermite evaluation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8,
    }

    [Serializable]
    public struct Keyframe
    {
        private float m_Time;
        private float m_Value;
        private float m_InTangent;
        private float m_OutTangent;

        public Keyframe(float time, float value)
        {
            m_Time = time; m_Value = value; m_InTangent = 0f; m_OutTangent = 0f;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            m_Time = time; m_Value = value; m_InTangent = inTangent; m_OutTangent = outTangent;
        }

        public float time { get => m_Time; set => m_Time = value; }
        public float value { get => m_Value; set => m_Value = value; }
        public float inTangent { get => m_InTangent; set => m_InTangent = value; }
        public float outTangent { get => m_OutTangent; set => m_OutTangent = value; }
    }

    [Serializable]
    public class AnimationCurve : IEquatable<AnimationCurve>
    {
        private List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve() { }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

        public Keyframe[] keys
        {
            get => m_Keys.ToArray();
            set
            {
                m_Keys = value == null ? new List<Keyframe>() : new List<Keyframe>(value);
                m_Keys.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public int length => m_Keys.Count;

        public Keyframe this[int index] => m_Keys[index];

        private int IndexOfTime(float time)
        {
            for (int i = 0; i < m_Keys.Count; i++)
                if (m_Keys[i].time == time) return i;
            return -1;
        }

        private int Insert(Keyframe key)
        {
            int i = 0;
            while (i < m_Keys.Count && m_Keys[i].time < key.time) i++;
            m_Keys.Insert(i, key);
            return i;
        }

        public int AddKey(Keyframe key)
        {
            if (IndexOfTime(key.time) >= 0) return -1;
            return Insert(key);
        }

        // Like Unity, a key added by time/value gets a smooth tangent from its neighbours.
        public int AddKey(float time, float value)
        {
            if (IndexOfTime(time) >= 0) return -1;
            int i = Insert(new Keyframe(time, value));
            SmoothTangents(i, 0f);
            return i;
        }

        public void RemoveKey(int index) { m_Keys.RemoveAt(index); }

        public int MoveKey(int index, Keyframe key)
        {
            Keyframe old = m_Keys[index];
            m_Keys.RemoveAt(index);
            int clash = IndexOfTime(key.time);
            if (clash >= 0) key.time = old.time;
            return Insert(key);
        }

        public void ClearKeys() { m_Keys.Clear(); }

        public void CopyFrom(AnimationCurve other)
        {
            m_Keys = new List<Keyframe>(other.m_Keys);
            preWrapMode = other.preWrapMode;
            postWrapMode = other.postWrapMode;
        }

        /// <summary>
        /// The weight argument is ignored in this stub, unlike Unity, which uses it as the
        /// smoothing weight for the key's tangents.
        /// </summary>
        public void SmoothTangents(int index, float weight)
        {
            if (index < 0 || index >= m_Keys.Count) return;
            Keyframe k = m_Keys[index];
            float slope = 0f;
            if (index > 0 && index < m_Keys.Count - 1)
            {
                Keyframe p = m_Keys[index - 1], n = m_Keys[index + 1];
                float dt = n.time - p.time;
                slope = dt != 0f ? (n.value - p.value) / dt : 0f;
            }
            k.inTangent = slope;
            k.outTangent = slope;
            m_Keys[index] = k;
        }

        public float Evaluate(float time)
        {
            int count = m_Keys.Count;
            if (count == 0) return 0f;
            if (count == 1) return m_Keys[0].value;

            Keyframe first = m_Keys[0], last = m_Keys[count - 1];
            float start = first.time, end = last.time, span = end - start;

            if (time < start)
            {
                if (span > 0f && preWrapMode == WrapMode.Loop) time = start + Mathf.Repeat(time - start, span);
                else if (span > 0f && preWrapMode == WrapMode.PingPong) time = start + Mathf.PingPong(time - start, span);
                else return first.value;
            }
            else if (time > end)
            {
                if (span > 0f && postWrapMode == WrapMode.Loop) time = start + Mathf.Repeat(time - start, span);
                else if (span > 0f && postWrapMode == WrapMode.PingPong) time = start + Mathf.PingPong(time - start, span);
                else return last.value;
            }

            int lo = 0, hi = count - 1;
            while (hi - lo > 1)
            {
                int mid = (lo + hi) >> 1;
                if (m_Keys[mid].time <= time) lo = mid; else hi = mid;
            }
            return Hermite(m_Keys[lo], m_Keys[hi], time);
        }

        /// <summary>
        /// The curve is always evaluated as an unweighted Hermite curve here. Unity's Keyframe also
        /// carries in and out weights and a weighted mode, which this stub's Keyframe lacks.
        /// </summary>
        private static float Hermite(Keyframe a, Keyframe b, float time)
        {
            float dt = b.time - a.time;
            if (dt <= 0f) return a.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float t = (time - a.time) / dt;
            float t2 = t * t, t3 = t2 * t;
            float m0 = a.outTangent * dt, m1 = b.inTangent * dt;
            return (2f * t3 - 3f * t2 + 1f) * a.value
                 + (t3 - 2f * t2 + t) * m0
                 + (-2f * t3 + 3f * t2) * b.value
                 + (t3 - t2) * m1;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
            float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
            => new AnimationCurve(new Keyframe(timeStart, value, 0f, 0f), new Keyframe(timeEnd, value, 0f, 0f));

        public bool Equals(AnimationCurve other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            if (preWrapMode != other.preWrapMode || postWrapMode != other.postWrapMode || m_Keys.Count != other.m_Keys.Count) return false;
            for (int i = 0; i < m_Keys.Count; i++)
                if (!m_Keys[i].Equals(other.m_Keys[i])) return false;
            return true;
        }

        public override bool Equals(object o) => o is AnimationCurve c && Equals(c);
        public override int GetHashCode() => HashCode.Combine(m_Keys.Count, preWrapMode, postWrapMode);
    }
}
