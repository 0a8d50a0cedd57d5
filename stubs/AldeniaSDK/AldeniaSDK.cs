// Stands in for the Aldenia publisher SDK (sign-in, carrier checks, nickname, rank page): no user is signed
// in, no carrier is detected; a nickname update is kept in memory and accepted.
using System;
using UnityEngine;

public class AldeniaSDK : MonoBehaviour
{
    public void initSDK() { }

    /// <summary>China Mobile MM carrier billing: not this device.</summary>
    public bool IsCMMM() { return false; }

    /// <summary>China Unicom carrier: not this device.</summary>
    public bool IsCU() { return false; }

    /// <summary>No user signed in.</summary>
    public string getUid() { return ""; }

    /// <summary>What the server was sent: the last nickname and icon.</summary>
    public static string sentNickName, sentIconName;

    public void UpdateNickName(string nickName, string iconName, Action<bool> onResult)
    {
        sentNickName = nickName;
        sentIconName = iconName;
        if (onResult != null) onResult(true);
    }

    /// <summary>The rank page is not shown.</summary>
    public void openOldRank(string page, string mode) { }
}

namespace UILib
{
    /// <summary>The game-data interface the SDK's UI reads (nothing of it is called by the game).</summary>
    public interface UIInf { }

    public class EmptyGameDataInf : UIInf { }
}
