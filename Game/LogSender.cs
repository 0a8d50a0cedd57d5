using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's logs, sent through the log SDK (IOSLogSDKManager): a page log as its page record, a
/// debug (button or page id) log as its click record, and the purchase the player sets out to
/// make as the fields of its charge record. Each log sent is also kept in sent, in order.
/// </summary>
public class LogSender : MonoBehaviour
{
    /// <summary>The log SDK's record kinds the game sends, numbered in the order of its records.</summary>
    public const int LOG_CLICK = 4;
    public const int LOG_PAGE = 7;

    public List<string> sent = new List<string>();

    /// <summary>The last purchase the player set out to make (SaveIntentPayInfo).</summary>
    public static string s_intentPayInfo = "";

    public void Initialize()
    {
        IOSLogSDKManager.Instance.InitLog(LOG_CLICK);
        IOSLogSDKManager.Instance.InitLog(LOG_PAGE);
    }

    /// <summary>
    /// A page log (isPage) or a button log: the page, the button or page it leads to, and param.
    /// </summary>
    public void SendPageLog(bool isPage, string page, string to, string param)
    {
        IOSLogSDKManager.Instance.SetPageType(isPage ? 1 : 0);
        IOSLogSDKManager.Instance.SetPageFrom(page);
        IOSLogSDKManager.Instance.SetPageTo(to);
        IOSLogSDKManager.Instance.SetPageParam(param);
        IOSLogSDKManager.Instance.SendLog(LOG_PAGE, null);
        sent.Add("page:" + isPage + "," + page + "," + to + "," + param);
    }

    /// <summary>
    /// A page (isPage) or button log by its id number.
    /// </summary>
    public void SendDebugLog(bool isPage, int id, string param)
    {
        IOSLogSDKManager.Instance.SetClickPage(isPage ? 1 : 0);
        IOSLogSDKManager.Instance.SetClickId(id);
        IOSLogSDKManager.Instance.SetClickParam(param);
        IOSLogSDKManager.Instance.SendLog(LOG_CLICK, null);
        sent.Add("debug:" + isPage + "," + id + "," + param);
    }

    public static void SaveIntentPayInfo(PayReason reason, int itemId, int level, int param, PayPos pos, string extra = "")
    {
        SaveIntentPayInfo(reason, itemId, level, param, (int)pos, extra);
    }

    public static void SaveIntentPayInfo(PayReason reason, int itemId, int level, int param, PayPosCustom pos, string extra)
    {
        SaveIntentPayInfo(reason, itemId, level, param, (int)pos, extra);
    }

    static void SaveIntentPayInfo(PayReason reason, int itemId, int level, int param, int pos, string extra)
    {
        IOSLogSDKManager.Instance.SetChargeId(itemId);
        IOSLogSDKManager.Instance.SetChargeLevel(level);
        IOSLogSDKManager.Instance.SetChargePath(pos);
        IOSLogSDKManager.Instance.SetChargeParam(reason + "," + param);
        IOSLogSDKManager.Instance.SetChargeParam2(extra);
        s_intentPayInfo = reason + "," + itemId + "," + level + "," + param + "," + pos + "," + extra;
    }
}
