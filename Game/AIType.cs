/// <summary>
/// The AI kind of an obstacle NPC (ObstacleComponent.aiType); the code names no kind.
/// </summary>
public enum AIType
{
}
