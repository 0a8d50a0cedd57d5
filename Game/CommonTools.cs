using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small shared tools: playing effects, finding children by name or tag, random orders, joining
/// arrays.
/// </summary>
public static class CommonTools
{
    /// <summary>
    /// Plays the effect's particle systems from their start; returns the longest of their durations,
    /// the time to wait for the effect.
    /// </summary>
    public static float PlayEffect(GameObject effect)
    {
        return PlayEffect(effect.GetComponentsInChildren<ParticleSystem>());
    }

    /// <summary>
    /// Plays the particle systems from their start (none for a missing array); returns the longest
    /// of their durations.
    /// </summary>
    public static float PlayEffect(ParticleSystem[] particles)
    {
        float longest = 0f;
        if (particles == null)
            return longest;
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Stop();
            particles[i].Clear();
            particles[i].Play();
            longest = Mathf.Max(longest, particles[i].main.duration);
        }
        return longest;
    }

    public static void StopEffect(ParticleSystem[] particles)
    {
        if (particles == null)
            return;
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Stop();
            particles[i].Clear();
        }
    }

    /// <summary>
    /// Whether any of the particle systems still plays.
    /// </summary>
    public static bool IsEffectPlaying(ParticleSystem[] particles)
    {
        for (int i = 0; i < particles.Length; i++)
        {
            if (particles[i].isPlaying)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Plays every legacy Animation on the object and under it from its start.
    /// </summary>
    public static void PlayAnimation(GameObject obj)
    {
        foreach (Animation animation in obj.GetComponentsInChildren<Animation>())
        {
            animation.Stop();
            animation.Play();
        }
    }

    /// <summary>
    /// The first object named name under parent, searched depth first; null when there is none.
    /// </summary>
    public static Transform FindChildByName(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
                return child;
            Transform found = FindChildByName(child, name);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Every object named name under parent.
    /// </summary>
    public static Transform[] FindChildsByName(Transform parent, string name)
    {
        List<Transform> found = new List<Transform>();
        collect(parent, child => child.name == name, found);
        return found.ToArray();
    }

    /// <summary>
    /// The first object tagged tag under parent; null when there is none.
    /// </summary>
    public static Transform FindChildByTag(Transform parent, string tag)
    {
        Transform[] found = FindChildByTags(parent, tag);
        return found.Length > 0 ? found[0] : null;
    }

    /// <summary>
    /// Every object tagged tag under parent.
    /// </summary>
    public static Transform[] FindChildByTags(Transform parent, string tag)
    {
        List<Transform> found = new List<Transform>();
        collect(parent, child => child.gameObject.tag == tag, found);
        return found.ToArray();
    }

    static void collect(Transform parent, System.Predicate<Transform> match, List<Transform> found)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (match(child))
                found.Add(child);
            collect(child, match, found);
        }
    }

    /// <summary>
    /// SetActive that lets a missing object be.
    /// </summary>
    public static void SetSafeActive(GameObject obj, bool active)
    {
        if (obj != null && obj.activeSelf != active)
            obj.SetActive(active);
    }

    /// <summary>
    /// The whole numbers from min to max, max included, in a random order (0 and 3 give the four
    /// numbers 0, 1, 2, 3).
    /// </summary>
    public static int[] RandomRange(int min, int max)
    {
        int[] numbers = new int[Mathf.Max(0, max - min + 1)];
        for (int i = 0; i < numbers.Length; i++)
            numbers[i] = min + i;
        return RandomArrayElements(numbers);
    }

    /// <summary>
    /// The elements in a random order, in a new array.
    /// </summary>
    public static int[] RandomArrayElements(int[] array)
    {
        int[] shuffled = (int[])array.Clone();
        for (int i = shuffled.Length - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            int t = shuffled[i];
            shuffled[i] = shuffled[j];
            shuffled[j] = t;
        }
        return shuffled;
    }

    /// <summary>
    /// first then second in one array; a missing array counts as empty.
    /// </summary>
    public static T[] CombineArrays<T>(T[] first, T[] second)
    {
        List<T> all = new List<T>();
        if (first != null)
            all.AddRange(first);
        if (second != null)
            all.AddRange(second);
        return all.ToArray();
    }
}
