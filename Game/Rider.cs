using System;

/// <summary>
/// One rider (Resources/riderConfig.json).
/// </summary>
[Serializable]
public class Rider
{
    public int itemID;
    public string smallLogo = "";
}
