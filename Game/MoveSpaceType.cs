/// <summary>
/// Whether a two-point obstacle's points are local to its parent or in world space.
/// </summary>
public enum MoveSpaceType
{
    相对局部位置移动,
    相对世界位置移动,
}
