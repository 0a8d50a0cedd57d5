/*
 * Holds fixed UI text and sprite names, plus GiveAward, which turns a reward string into item
 * grants and a message. GiveAward splits the string on commas into entries and each entry on
 * underscores into a type and an amount. Each recognized entry adds items through
 * ItemManager.instance and appends one newline-ended line.
 */
using UnityEngine;

/// <summary>
/// 游戏内显文字
/// </summary>
public class WordConfigUI
{
    //复活界面文字
    public const string RESURRECTUI_UPGRADE_TIP = "人家需要更厉害的船啦！";
    public const string RESURRECTUI_RESURRECT_TIP = "动感超人，快救救我！";

    //碎片不足提示
    public const string FRAGMENT_NOT_ENOUGH = "碎片不足,请到游戏中获取!";

    //关卡完成弹窗图片
    public const string GAMERUNUI_BINGGANHE_SPRITENAME = "level_targe_binggan";
    public const string GAMERUNUI_HANBAO_SPRITENAME = "level_targe_hanbao";

    //血条状杰
    public const string BLOOD_SPRITE_LIGHT = "blood_light";
    public const string BLOOD_SPRITE_DARK = "blood_dark";

    //角色未解锁提示
    public const string ROLEUI_DONT_HAVE_TIPS = "尚未拥有此角色";

    //购买人物tip
    public const string SKIN_NOTICE_BUY = "您还未购买该装扮，是否立即购买?";
    public const string SKIN_NOTICE_BUY_ROLE = "您还未购买该人物，是否立即购买?";

    public const string NOTICE_UNLOCK_ROLE_BEFORE_SKIN = "当前角色未解锁，是否立刻拥有该人物和皮肤?";

    //下载坐骑提示
    public const string CANCEL_DOWNLOAD_RIDER_MESSAGE = "坐骑还没有下载完成，是否确认取消下载?";

    public const string PAY_BUTTON_MESSAGE = "拥 有";

    public const string SKIN_PAY_BUTTON_MESSAGE = "变 身";

    public const string BTN_CONTENT_OWNER = "立即拥有";

    public const string BTN_CONTENT_BUY = "立即购买";

    public const string BTN_CONTENT_OWNER_2 = "解 锁";

    public const string BTN_CONTENT_BUY_2 = "购 买";

    public const string BTN_CONTETN_UNLOCK = "解 锁";

    public const string MYSTERY_CTEATURE = "神秘生物";

    /// <summary>
    /// (Coin,1000),(Gem,100)
    /// </summary>
    /// <param name="awardStr"></param>
    /// <returns></returns>
    public static string GiveAward(string awardStr)
    {
        string mesg = "";
        // For "1_1000,2_100" the loop grants 1000 coins and 100 gems and returns two lines joined
        // by one newline.
        string[] rewards = awardStr.Split(',');
        foreach (string reward in rewards)
        {
            string[] s = (reward ?? "").Split('_');
            string rewardType = s[0] ?? "";
            rewardType = rewardType.Trim();
            // Types other than "1" and "2" match no case and are skipped silently.
            switch (rewardType)
            {
                //获得金币
                case "1":
                    mesg += "Congratulations!You get coins x" + s[1] + "\n";
                    // A missing or non-numeric amount makes the s[1] index or int.Parse throw, and
                    // any grants from earlier entries stay applied.
                    ItemManager.instance.AddItem(ItemID.Coin, int.Parse(s[1] ?? ""));
                    break;
                //获得钻石
                case "2":
                    mesg += "Congratulations!You get diamonds x" + s[1] + "\n";
                    ItemManager.instance.AddItem(ItemID.Gem, int.Parse(s[1] ?? ""));
                    break;
            }
        }

        // This removes the trailing newline that every granted entry leaves; with no grants, the
        // empty string is returned unchanged.
        if (mesg.Length > 1)
        {
            mesg = mesg.Substring(0, mesg.Length - 1);
        }

        return mesg;
    }
}
