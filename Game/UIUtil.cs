/*
 * Static helpers that return Chinese button captions, chosen by whether the SDK's IsCMMM check is
 * true. Nothing is cached, so each call asks the SDK again.
 */
using UnityEngine;

public class UIUtil {
    public static void SetButtonSprite(UnityEngine.UI.Button button, UnityEngine.UI.Image sprite, string spriteName)
    {
    }

    /// <summary>
    /// 获取 推送购买 文本
    /// </summary>
    /// <returns></returns>
    public static string getPushBuyBtnText()
    {
        if (AldeniaManager.instance.aldeniaSDK.IsCMMM())
        {
            return "立即购买";
        }
        else
        {
            return "立即拥有";
        }
    }

    public static string getUnlockBtnText()
    {
        if (AldeniaManager.instance.aldeniaSDK.IsCMMM())
        {
            return "解 锁";
        }
        else
        {
            return "解 锁";
        }
    }

    /// <summary>
    /// 获取 购买 文本
    /// </summary>
    /// <returns></returns>
    public static string getBuyBtnText()
    {
        if (AldeniaManager.instance.aldeniaSDK.IsCMMM())
        {
            return "购 买";
        }
        else
        {
            return "解 锁";
        }
    }
}
