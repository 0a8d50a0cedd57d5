using System;

/// <summary>
/// One hat (Resources/hatConfig.json).
/// </summary>
[Serializable]
public class HatConfig
{
    public int itemID;
    public string gradeSprite = "";
}
