namespace MH.ObjView
{
    /// <summary>The game names this namespace (LevelModelManager.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}
