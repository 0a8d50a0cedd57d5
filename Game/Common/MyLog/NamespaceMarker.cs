namespace Common.MyLog
{
    /// <summary>The game names this namespace (MoveObstacleAttribute.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}
