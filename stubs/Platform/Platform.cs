// Stands in for the platform SDKs: the user-agreement pages (UserAgent.UserJumpAPI), the channel SDK's
// exit (SDKManager) and the maker's SDK namespace (HowinSDK). No page is shown; exit quits the player.
using UnityEngine;

namespace UserAgent
{
    public static class UserJumpAPI
    {
        public static void jumpUserprivacyPage() { Debug.Log("[UserJumpAPI] privacy page (not shown)"); }

        public static void jumpUserServerPage() { Debug.Log("[UserJumpAPI] user service page (not shown)"); }
    }
}

public class SDKManager
{
    public static readonly SDKManager instance = new SDKManager();

    public readonly PlatformSDK sdkInstance = new PlatformSDK();
}

/// <summary>The channel SDK behind SDKManager.sdkInstance (its type is not named by the game).</summary>
public class PlatformSDK
{
    public void ExitGame() { Application.Quit(); }
}

namespace HowinSDK
{
    /// <summary>The game names this namespace (PlayBackButtonSound.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}
