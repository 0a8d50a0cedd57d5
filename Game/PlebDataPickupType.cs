/// <summary>
/// The kind of pickup in a PlebDataPickupVO; stored by name in the level data.
/// </summary>
public enum PlebDataPickupType
{
	积分,
}
