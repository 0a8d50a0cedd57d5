using System;

/// <summary>
/// One shop offer (Resources/storeConfig.json): count of item itemId for price, with the text and
/// the confirm icon of the buy dialog.
/// </summary>
[Serializable]
public class StoreItemModel
{
    public int itemId;
    public int count;
    public string price = "";
    public string desc = "";
    public string iconConfirm = "";
}
