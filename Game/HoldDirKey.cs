/// <summary>
/// The direction key the player holds, if any.
/// </summary>
public enum HoldDirKey
{
    None,
    Left,
    Right,
}
