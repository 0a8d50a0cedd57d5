/// <summary>
/// A kind of reward counted in an NPC box (GameRunTipsUI.PlayNPCBoxAnimation); the code names no kind.
/// </summary>
public enum PickUpType
{
}
