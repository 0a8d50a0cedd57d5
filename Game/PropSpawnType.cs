/// <summary>
/// What a prop gives the player when picked up (PropSpawn, CharacterGetPropEvent).
/// </summary>
public enum PropSpawnType
{
    血量,
    防御,
    攻击,
    怒气,
    武器,
    翅膀,
}
