/// <summary>
/// How the player died (CharacterGetDeathEvent).
/// </summary>
public enum DeathType
{
    掉落死亡,
}
