using UnityEngine;

/// <summary>
/// What GameModelHelper.loadModle gives: the item's own model, or the range's default model when
/// the item has none (one of the two is set).
/// </summary>
public class ModelInfoItem
{
    public GameObject modelObj;
    public GameObject defaultObj;
}
