/// <summary>
/// What a step of a multi-function (多功能) obstacle does to its target.
/// </summary>
public enum ObstacleMoreItemType
{
    显示,
    隐藏,
    移动,
    旋转,
    动画,
}
