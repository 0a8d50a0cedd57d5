namespace Howin.JM
{
    /// <summary>The game names this namespace (VIPPurchaseUI.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}
