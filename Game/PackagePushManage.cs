/// <summary>
/// Offers the gift pack the game's server ties to a point of the game (TypePos) as the player
/// passes it; no server ties any pack to a point here, so the point is only logged.
/// </summary>
public static class PackagePushManage
{
    public static void Show(TypePos pos)
    {
        HowinLog.Log("PackagePushManage: " + pos);
    }
}
