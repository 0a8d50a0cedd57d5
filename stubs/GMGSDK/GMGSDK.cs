// Stands in for the GMG platform SDK (server data, mail, tips to the game): Init keeps the game's callback,
// and no server data, mail or tip ever comes.
using System.Collections.Generic;

public interface SDKCallback
{
    void OnGotServerData(string data, List<GRewardItem> items);
    void UseUIMode(int modeId);
    string GetUserData();
    void OnMailCountChanged(int count);
    int GetGameLevel(bool isMax);
    int GetMaxScore();
    void JumpPage(string data);
    void ShowTips(string tip);
}

public class GRewardItem { }

public static class GMGSDK
{
    public static SDKCallback callback;

    public static void Init(SDKCallback sdkCallback) { callback = sdkCallback; }
}

namespace GMGSDKAldeNia
{
    /// <summary>The game names this namespace (UIShip.cs) and takes nothing from it.</summary>
    internal static class NamespaceMarker { }
}
