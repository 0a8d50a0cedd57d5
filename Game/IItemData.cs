/// <summary>
/// A config row that stands for one inventory item.
/// </summary>
public interface IItemData
{
    Item Iitem { get; }
}
