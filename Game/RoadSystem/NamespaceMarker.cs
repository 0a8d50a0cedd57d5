namespace RoadSystem
{
    /// <summary>The game names this namespace (AssetManager.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}
