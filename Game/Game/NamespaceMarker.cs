namespace Game
{
    /// <summary>The game names this namespace (PlayerControl.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}
