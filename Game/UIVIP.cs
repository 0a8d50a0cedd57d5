/*
 * The VIP panel. Show opens it by name through GameHelper, hides the model-select effect, replays
 * the entry pop tweens and fills the view for a VIP level. The level, its VipMessage and the pay
 * position are kept in fields, and Refresh redraws everything from them: the model, name,
 * privileges, daily rewards, the single action button and a timer. The button either buys the
 * level shown through GameHelper.dealPay or claims its daily rewards. Claiming marks the rewards
 * collected, grants the items, redraws the panel and shows a summary tip. Show reads s_instance,
 * which is set in Awake, so the panel must have awakened by the time ShowPanelPoor returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// VIP界面
/// </summary>
public class UIVIP : MonoBehaviour
{
    public const string c_name = "UIVIP";
    private static UIVIP s_instance;

    /// <summary>
    /// 当前VIP展示的等级
    /// </summary>
    private VipMessage m_vipMessage;
    private int m_level;

    /// <summary>
    /// VIP人物模型
    /// </summary>
    public UIModelHelper m_model;
    /// <summary>
    /// VIP名字
    /// </summary>
    public UnityEngine.UI.Text m_labelVIPName;
    /// <summary>
    /// VIP特权
    /// </summary>
    public UnityEngine.UI.Text m_labelAddtion;
    /// <summary>
    /// VIP每日礼物
    /// </summary>
    public List<RewardItemUI> m_listDailyRewards;
    /// <summary>
    /// 购买按钮
    /// </summary>
    public ButtonPayConfig m_buttonOne;
    /// <summary>
    /// 解锁按钮状态
    /// </summary>
    public string m_stringUnlock;
    /// <summary>
    /// 升级按钮状态
    /// </summary>
    public string m_stringUpgrade;
    /// <summary>
    /// 领取按钮状态
    /// </summary>
    public string m_stringGet;
    /// <summary>
    /// 按钮灰色状态
    /// </summary>
    public string m_stringGetNot;

    /// <summary>
    /// 条目动画
    /// </summary>
    public List<TweenPop> m_ListTweenPop;

    /// <summary>
    /// 礼包刷新时间
    /// </summary>
    public UITimer m_timer;

    /// <summary>
    /// VIP提示文本
    /// </summary>
    public Text m_textVIPTips;

    /// <summary>
    /// VIP提示文本格式
    /// </summary>
    public string m_stringVIPFormat;

    /// <summary>
    /// 点击礼包的位置
    /// </summary>
    private PayPosCustom m_payPos;

    public void Awake()
    {
        s_instance = this;
    }
    public static void Show(PayPosCustom payPos, int level = -1, int depth = -1)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, depth);

        SelectModelUI.ShowEffect(false);

        // The entry tweens replay on every Show, not only the first time the panel is enabled.
        s_instance.OnEnablef();

        s_instance.init(payPos, -1);
    }
    public void OnEnablef()
    {
        foreach (TweenPop tp in m_ListTweenPop)
        {
            tp.init();
        }
    }
    private void init(PayPosCustom payPos, int level = -1)
    {
        m_payPos = payPos;
        // The player's VIP level is floored at 1, so a player with no VIP still maps to level 1
        // data.
        int l = Mathf.Max(1, VIPManager.getVipLevel());
        // Example: a level 2 VIP who has already collected today, where level 3 exists, is shown
        // level 3; otherwise they are shown level 2. Players without VIP are shown level 1.
        if (level == -1)//默认状态
        {
            if (VIPManager.isVip())
            {
                //已经领取这个级别的并存在下一级，显示下一级
                if (VIPManager.isTodayHasCollected(l) && VIPManager.hasNextLevel(l))
                {
                    level = l + 1;
                }
                else//显示此级
                {
                    level = l;
                }
            }
            else
            {
                level = 1;
            }
        }
        m_level = level;
        m_vipMessage = VIPManager.getMessage(m_level);
        Refresh();
    }
    /// <summary>
    /// 刷新
    /// </summary>
    private void Refresh()
    {
        RefreshModel();
        RefreshVIPName();
        RefreshAddition();
        RefreshDailyRewards();
        RefreshButton();
        RefresTime();
    }
    private void RefresTime()
    {
        // The timer re-arms itself with this method as its callback, each time 5 to 7 whole hours
        // ahead, because the int overload of Random.Range excludes 8.
        m_timer.init(RefresTime, null, System.DateTime.Now.AddHours(UnityEngine.Random.Range(5, 8)));
    }
    /// <summary>
    /// 刷新模型
    /// </summary>
    private void RefreshModel()
    {
        m_model.init(ItemManager.instance.GetItem(m_vipMessage.bindItemId));
    }
    /// <summary>
    /// 刷新VIP名字
    /// </summary>
    private void RefreshVIPName()
    {
        m_labelVIPName.text = m_vipMessage.vipName;

        m_textVIPTips.text = string.Format(m_stringVIPFormat, m_vipMessage.vipName);
    }
    /// <summary>
    /// 刷新VIP特权
    /// </summary>
    private void RefreshAddition()
    {
        string addtions = VIPManager.mInf.GetAdditionDesc(m_vipMessage.additionId);
            // Commas in the privilege description become line breaks.
            m_labelAddtion.text = addtions.Replace(',', '\n');
    }
    /// <summary>
    /// 刷新每日赠送
    /// </summary>
    private void RefreshDailyRewards()
    {
        List<Item> rewards = m_vipMessage.getRewards();
        int i = 0;
        // Each reward fills the slot with the same index, so m_listDailyRewards needs at least as
        // many entries as there are rewards.
        for (; i < rewards.Count; i++)
        {
            m_listDailyRewards[i].gameObject.SetActive(true);
            m_listDailyRewards[i].init(rewards[i]);
        }
        // Leftover slots are hidden so that rewards from a previously shown level don't stay
        // visible.
        for (i = rewards.Count; i < m_listDailyRewards.Count; i++)
        {
            m_listDailyRewards[i].gameObject.SetActive(false);
        }
    }
    private void RefreshButton()
    {
        Item ii;
        if (VIPManager.isVip())
        {
            ii = m_vipMessage.Iitem;
            // When the level shown is above the player's own, the button sells the upgrade at the
            // item price and is always enabled.
            if (VIPManager.getVipLevel() < m_level)
            {
                m_buttonOne.init(ii.price, () => { return true; }, m_stringUpgrade);
                RefreshSpecailText("立即领取");
            }
            else
            {
                // For a level the player already owns there is no price; the button is enabled
                // only while today's reward is still uncollected, and m_stringGetNot is passed as
                // its second label.
                m_buttonOne.init(null, () => { return !VIPManager.isTodayHasCollected(m_level); }, m_stringGet, m_stringGetNot);
            }
        }
        else
        {
            ii = m_vipMessage.Iitem;
            m_buttonOne.init(ii.price, () => { return true; }, m_stringUnlock);
            RefreshSpecailText("立即领取");
        }
    }
    private void RefreshSpecailText(string temp)
    {
        // With special text off, the pay icon and price label are cleared so only the button text
        // remains.
        if (PackageConfigUI.s_isShowSpecialText)
        {
            m_buttonOne.m_labelButton.text = temp;
        }
        else
        {
            GameHelper.SetSpriteCustom(m_buttonOne.m_spritePay, "");
            m_buttonOne.m_labelPay.text = null;
            m_buttonOne.m_labelButton.text = temp;
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
        m_model.init(null);

        // Restores the select effect that Show hid.
        SelectModelUI.ShowEffect(true);
    }


    /// <summary>
    /// 唯一支持按钮
    /// </summary>
    public void OnClickButtonOne()
    {
        // Pay when the level shown is above the player's level or the player has no VIP; otherwise
        // claim today's reward for free.
        if (VIPManager.getVipLevel() < m_level || VIPManager.getVipLevel() == 0)
        {
            GameHelper.dealPay(m_vipMessage, DealReason.BUY, m_payPos, (bool isOK) =>
            {
                if (isOK)
                {
                    OnPayResult();
                }
            });
        }
        else
        {
            getDailyRewards(0);
        }
    }
    private void OnPayResult()
    {
        // After a purchase the reward tip waits 1.6 seconds; a free claim passes 0 instead.
        getDailyRewards(1.6f);
    }
    private void getDailyRewards(float f)
    {
        if (!VIPManager.isTodayHasCollected(m_level))
        {
            // The flag is set before the items are granted, so a second call on the same day takes
            // the else branch.
            VIPManager.setTodayHasCollected(m_level, true);
            List<Item> items = m_vipMessage.getRewards();

            string m = VIPPayManager.m_vipInfoString;
            foreach (Item i in items)
            {
                ItemManager.instance.AddItem(i.itemId, i.Count);

                // The tip is m_vipInfoString followed by one "nameXcount" line per item.
                m = m + i.name + "X" + i.Count + "\n";
            }
            StartCoroutine(getDailyRewards1(m,f));
            // init runs again with the default level, so once this level is collected the view can
            // move on to the next one.
            init(m_payPos);
        }
        else
        {
            UIManager.instance.showAlertTip("今日奖励已领取!");
        }
    }
    IEnumerator getDailyRewards1(string message,float sec)
    {
        yield return new WaitForSeconds(sec);
        UIManager.instance.showAlertTip(message);
    }
}
