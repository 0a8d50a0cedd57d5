/// <summary>
/// Whose boat a pet rides with: the player's or the PK opponent's.
/// </summary>
public enum PetOwner
{
    玩家,
    对手,
}
