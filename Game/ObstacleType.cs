/// <summary>
/// How an obstacle moves or acts (ObstacleComponent.type); 静态障碍 stands still.
/// </summary>
public enum ObstacleType
{
    静态障碍,
    两点移动,
    曲线移动,
    折线移动,
    原地漂浮,
    多功能,
    积木动画,
}
