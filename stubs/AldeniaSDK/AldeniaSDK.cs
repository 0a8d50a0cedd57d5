// Stands in for the Aldenia publisher SDK (sign-in, carrier checks, nickname, rank page): no user is signed
// in, no carrier is detected, and a nickname update fails.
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

    /// <summary>No user signed in, so the update fails.</summary>
    public void UpdateNickName(string nickName, string iconName, Action<bool> onResult)
    {
        if (onResult != null) onResult(false);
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
