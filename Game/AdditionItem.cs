using System;

/// <summary>
/// One row of the addition table: a property text such as "攻击:+10".
/// </summary>
[Serializable]
public class AdditionItem
{
    public int id;
    public string desc = "";

    /// <summary>
    /// The text split at its colon: the property name, then its value. A text without a colon
    /// gives one entry.
    /// </summary>
    public string[] descList
    {
        get { return desc.Split(':'); }
    }
}
