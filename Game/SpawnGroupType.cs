/// <summary>
/// How a pickup group lays out its pickups: placed by hand, or along a curve.
/// </summary>
public enum SpawnGroupType
{
    手动,
    曲线,
}
