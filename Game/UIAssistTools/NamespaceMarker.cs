namespace UIAssistTools
{
    /// <summary>The game names this namespace (ModelLevelPosition.cs, LevelEffectControl.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}
