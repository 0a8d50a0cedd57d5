/// <summary>
/// How an obstacle container carries its obstacles: between two points or along a spline.
/// </summary>
public enum ObstacleContainerType
{
    两点移动,
    曲线移动,
}
