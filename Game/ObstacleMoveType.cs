/// <summary>
/// How an ObstacleMoveComponent moves its object: from point to point in straight lines, or along one curve.
/// </summary>
public enum ObstacleMoveType
{
    直线移动,
    曲线移动,
}
