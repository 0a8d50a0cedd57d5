using System;
using UnityEngine;

/// <summary>
/// Loads the game's config tables: a JSON array of rows in Resources/&lt;name&gt;.json, read with LitJson.
/// </summary>
public static class FileUtil
{
    /// <summary>
    /// Fills data from the config called name and returns true; returns false and leaves data as it
    /// was when there is no such file. onUpdated (told the config's name) is for a newer copy of the
    /// config arriving later, and fromServer for asking the game's server for one: there is no
    /// config server here, so no newer copy comes and only the local file is read.
    /// </summary>
    public static bool loadConfig<T>(string name, ref T data, Action<string> onUpdated = null, bool fromServer = false)
    {
        TextAsset asset = Resources.Load<TextAsset>(name);
        if (asset == null)
            return false;
        data = LitJson.JsonMapper.ToObject<T>(asset.text);
        return true;
    }
}
