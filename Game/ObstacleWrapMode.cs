/// <summary>
/// How a SplineObstacleInterpolator treats a time outside its keys: ONCE holds the end reached.
/// </summary>
public enum ObstacleWrapMode
{
    ONCE,
}
