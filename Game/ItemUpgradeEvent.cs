/// <summary>
/// Sent by ItemManager when an item's level changes; itemId is the item.
/// </summary>
public class ItemUpgradeEvent : GameEvent
{
    public const string Name = "ItemUpgradeEvent";
    public int itemId;

    public ItemUpgradeEvent(int itemId) : base(Name)
    {
        this.itemId = itemId;
    }
}
