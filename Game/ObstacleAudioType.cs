/// <summary>
/// When an obstacle's sound plays: never, looped, with its clip, or on collision.
/// </summary>
public enum ObstacleAudioType
{
    无,
    无限循环,
    动画触发,
    碰撞触发,
}
