using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run of roads of one level, on the GroundManager's child "Level&lt;id&gt;" and named after it. Its
/// table Resources/MapRandom/&lt;name&gt;.json lists the run's entries in order, each as an array of one
/// or more MapConfigs of which one is picked at random each time the run reaches it.
/// </summary>
public class MapRandom : MonoBehaviour
{
    List<MapConfig[]> entries;
    int next;

    List<MapConfig[]> Entries
    {
        get
        {
            // Read on first use; a level without a table has an empty run.
            if (entries == null && !FileUtil.loadConfig("MapRandom/" + name, ref entries))
                entries = new List<MapConfig[]>();
            return entries;
        }
    }

    /// <summary>
    /// Starts the run again from its first entry.
    /// </summary>
    public void ResetMapRandom()
    {
        next = 0;
    }

    /// <summary>
    /// The run's next entry, or null past its end.
    /// </summary>
    public MapConfig GetNextMapContent()
    {
        if (next >= Entries.Count)
            return null;
        MapConfig[] choices = Entries[next++];
        return choices[Random.Range(0, choices.Length)];
    }

    /// <summary>
    /// Every road the run may use, by scene ID and map ID, with how many times the table names it
    /// (train markers are not roads).
    /// </summary>
    public Dictionary<int, Dictionary<int, LoadMapInfo>> GetAllMapID()
    {
        Dictionary<int, Dictionary<int, LoadMapInfo>> all = new Dictionary<int, Dictionary<int, LoadMapInfo>>();
        foreach (MapConfig[] choices in Entries)
        {
            foreach (MapConfig config in choices)
            {
                if (config.type == MapType.火车专用)
                    continue;
                Dictionary<int, LoadMapInfo> maps;
                if (!all.TryGetValue(config.sceneID, out maps))
                    all.Add(config.sceneID, maps = new Dictionary<int, LoadMapInfo>());
                LoadMapInfo info;
                if (!maps.TryGetValue(config.mapID, out info))
                    maps.Add(config.mapID, info = new LoadMapInfo());
                info.num++;
            }
        }
        return all;
    }

    /// <summary>
    /// The scene IDs of the run's roads, in ascending order.
    /// </summary>
    public int[] GetAllSceneID()
    {
        List<int> ids = new List<int>(GetAllMapID().Keys);
        ids.Sort();
        return ids.ToArray();
    }

    /// <summary>
    /// How many different roads of the scene the run may use.
    /// </summary>
    public int GetRoadCount(int sceneID)
    {
        Dictionary<int, LoadMapInfo> maps;
        return GetAllMapID().TryGetValue(sceneID, out maps) ? maps.Count : 0;
    }
}
