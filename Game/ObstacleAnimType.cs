/// <summary>
/// How an obstacle plays its clips: idle loops, clips set off by distance, collision, the origin or
/// a timer, random idles, or a clip that stops on reaching its target.
/// </summary>
public enum ObstacleAnimType
{
    none,
    待机循环,
    待机循环加原点触发,
    待机循环加碰撞触发,
    待机循环加距离触发,
    循环抵达目标点触发,
    播放一次加距离触发,
    时间触发连环动画,
    距离触发一个动画,
    距离触发加待机循环,
    距离触发加循环抵达目标点静止,
    距离触发加随机动画,
    随机动画,
}
