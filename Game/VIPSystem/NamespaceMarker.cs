namespace VIPSystem
{
    /// <summary>The game names this namespace (ModelLevelMapShowPanel.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}
