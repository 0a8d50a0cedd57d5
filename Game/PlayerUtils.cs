/*
 * Thin wrappers that read and write the player's saved integers straight through Unity's
 * PlayerPrefs, under whatever key the caller passes.
 */
using UnityEngine;

/// <summary>
/// The player's saved numbers, in PlayerPrefs.
/// </summary>
public static class PlayerUtils
{
    /// <summary>
    /// A key that was never saved reads as 0; use the overload below when 0 is a meaningful value.
    /// </summary>
    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
}
