using System;
using UnityEngine;

/// <summary>
/// One ship (Resources/shipConfig.json): index is its 1-based place in the list. properties
/// holds, for each property, the addition id of its minimum level; the ids of the later levels
/// follow it one by one.
/// </summary>
[Serializable]
public class ShipConfig : PayDataConfig, IPropertyData
{
    public int index;
    public int[] properties;

    public int getPropertyDataByLevel(int level, int index)
    {
        return this.properties[index] + Mathf.Clamp(level, this.minLevel, this.maxLevel) - this.minLevel;
    }
}
