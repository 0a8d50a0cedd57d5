/// <summary>
/// The kinds of things SpawnManager makes. 小怪 and Boss1 are also named Enemy and Boss (the names
/// EnemyControl uses): each pair is one value, so either name finds the same prefabs.
/// </summary>
public enum SpawnType
{
    障碍物,
    收集物,
    道具,
    小怪,
    Enemy = 小怪,
    Boss1,
    Boss = Boss1,
    陷阱,
}
