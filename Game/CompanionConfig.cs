using System;
using UnityEngine;

/// <summary>
/// One companion (Resources/companionConfig.json): index is its 1-based place in the list,
/// skillID its skill in the companion skill table, fight the power it adds per level while it
/// is carried. properties holds, for each property, the addition id of its minimum level; the
/// ids of the later levels follow it one by one.
/// </summary>
[Serializable]
public class CompanionConfig : PayDataConfig, IPropertyData
{
    public int index;
    public int skillID;
    public string headIcon = "";
    public int fight;
    public int[] properties;

    /// <summary>
    /// One star per level.
    /// </summary>
    public int getStarNumberByLevel(int level)
    {
        return level;
    }

    public int getPropertyDataByLevel(int level, int index)
    {
        return this.properties[index] + Mathf.Clamp(level, this.minLevel, this.maxLevel) - this.minLevel;
    }
}
