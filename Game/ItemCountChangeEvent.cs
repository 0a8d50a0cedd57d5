/// <summary>
/// Sent by ItemManager when an item's count changes; itemId is the item.
/// </summary>
public class ItemCountChangeEvent : GameEvent
{
    public const string Name = "ItemCountChangeEvent";
    public ItemID itemId;

    public ItemCountChangeEvent(ItemID itemId) : base(Name)
    {
        this.itemId = itemId;
    }
}
