using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A Hermite spline through timed keys. GetHermiteAtTime gives the position at a time, with
/// Catmull-Rom tangents (wrapping round a closed path), and GetQuaternionAtTime the rotation turned
/// between the two keys about it. A key's ease (x, y) is the part of its segment's parameter it runs
/// through: (0, 1) the whole. A time before the first key or after the last gives that key (ONCE).
/// </summary>
public class SplineObstacleInterpolator : MonoBehaviour
{
    class Key
    {
        public Vector3 point;
        public Quaternion rotation;
        public float time;
        public Vector2 ease;
    }

    readonly List<Key> keys = new List<Key>();
    bool closed;
    bool rotations;

    public void Reset()
    {
        keys.Clear();
        closed = false;
    }

    public void AddPoint(Vector3 point, Quaternion rotation, float time, Vector2 easeInOut)
    {
        keys.Add(new Key { point = point, rotation = rotation, time = time, ease = easeInOut });
    }

    /// <summary>
    /// Closes the path: a last key back on the first at joiningPointTime.
    /// </summary>
    public void SetAutoCloseMode(float joiningPointTime)
    {
        if (keys.Count == 0)
            return;
        AddPoint(keys[0].point, keys[0].rotation, joiningPointTime, new Vector2(0, 1));
        closed = true;
    }

    /// <summary>
    /// Readies the keys for sampling; without rotations GetQuaternionAtTime gives no turn.
    /// </summary>
    public void StartInterpolation(bool rotations, ObstacleWrapMode wrapMode)
    {
        this.rotations = rotations;
    }

    public Vector3 GetHermiteAtTime(float time)
    {
        if (keys.Count == 0)
            return Vector3.zero;
        float u;
        int i = FindSegment(time, out u);
        if (i == keys.Count - 1)
            return keys[i].point;
        Vector3 m0 = Tangent(i), m1 = Tangent(i + 1);
        float u2 = u * u, u3 = u2 * u;
        return (2 * u3 - 3 * u2 + 1) * keys[i].point + (u3 - 2 * u2 + u) * m0
            + (-2 * u3 + 3 * u2) * keys[i + 1].point + (u3 - u2) * m1;
    }

    public Quaternion GetQuaternionAtTime(float time)
    {
        if (!rotations || keys.Count == 0)
            return Quaternion.identity;
        float u;
        int i = FindSegment(time, out u);
        if (i == keys.Count - 1)
            return keys[i].rotation;
        return Quaternion.Slerp(keys[i].rotation, keys[i + 1].rotation, u);
    }

    // The key starting the segment at time, and the eased parameter in it; the last key when there is
    // no segment.
    int FindSegment(float time, out float u)
    {
        u = 0;
        if (keys.Count < 2)
            return keys.Count - 1;
        int i = 0;
        while (i < keys.Count - 2 && time >= keys[i + 1].time)
            i++;
        float span = keys[i + 1].time - keys[i].time;
        u = span > 0 ? Mathf.Clamp01((time - keys[i].time) / span) : 1;
        u = Mathf.Lerp(keys[i].ease.x, keys[i].ease.y, u);
        return i;
    }

    Vector3 Tangent(int k)
    {
        int last = keys.Count - 1;
        Vector3 prev = k > 0 ? keys[k - 1].point : closed ? keys[last - 1].point : keys[k].point;
        Vector3 next = k < last ? keys[k + 1].point : closed ? keys[1].point : keys[k].point;
        return (next - prev) * 0.5f;
    }
}
