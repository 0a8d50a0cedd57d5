/// <summary>
/// What touching an obstacle does to the player (ObstacleComponent.GetObstacle).
/// </summary>
public enum TriggerResult
{
    角色受伤,
    不销毁加角色受伤,
    复活销毁加角色受伤,
    播放屏幕特效,
    生成物体,
    碰撞击飞,
    点击击飞,
    收集,
    生成收集物组,
    加速,
    减速,
    弹跳,
    主角跟随,
}
