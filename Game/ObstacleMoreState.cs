/// <summary>
/// When a step of a multi-function (多功能) obstacle runs: at the start, or when the player comes near.
/// </summary>
public enum ObstacleMoreState
{
    一开始,
    接近时触发,
}
