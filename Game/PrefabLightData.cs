/*
 * Serializable lightmap record for a named prefab; clone returns a new record that shares the same
 * two arrays, so element edits show through both records.
 */
using System;
using UnityEngine;

[Serializable]
public class PrefabLightData
{
    public string prefabName = "";
    public int[] lightmapIndex = new int[] { 1 };
    public Vector4[] lightmapScaleOffset = new Vector4[] { new Vector4(0f, 0, 0, 0) };

    public PrefabLightData clone()
    {
        return new PrefabLightData()
        {
            prefabName = prefabName,
            lightmapIndex = lightmapIndex,
            lightmapScaleOffset = lightmapScaleOffset
        };
    }
}
