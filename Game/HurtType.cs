/// <summary>
/// How a hit moves the player (PlayerControl.OnHurt): a plain flinch, knocked back, or knocked back and up.
/// </summary>
public enum HurtType
{
    普通受伤,
    后退受伤,
    后退击飞受伤,
}
