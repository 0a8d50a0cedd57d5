/// <summary>
/// How a roadside character walks; stored by name in the level data.
/// </summary>
public enum PlebRunState
{
	正常行走,
}
