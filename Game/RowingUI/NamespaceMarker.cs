namespace RowingUI
{
    /// <summary>The game names this namespace (SkillData.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}
