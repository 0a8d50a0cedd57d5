/// <summary>
/// Where the player comes back after an obstacle kills him (ObstacleComponent.resurrentType); the
/// code names no kind.
/// </summary>
public enum ResurrectionType
{
}
