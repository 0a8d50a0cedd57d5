/*
 * Holds one backpack row; minLevel defaults to 1 and getMinLevel returns it unchanged.
 */
using System;

/// <summary>
/// One backpack (Resources/backpackConfig.json).
/// </summary>
[Serializable]
public class BackpackConfig
{
    public int itemID;
    public string gradeSprite = "";
    public int minLevel = 1;

    public int getMinLevel()
    {
        return this.minLevel;
    }
}
