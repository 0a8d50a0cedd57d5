/// <summary>
/// Values stored under G_DataType.Role: which kind of role the player goes into the run with.
/// </summary>
public static class RoleType
{
    /// <summary>
    /// The role rides the ship chosen on the ship panel.
    /// </summary>
    public const int ActiveRoleShip = 1;
}
