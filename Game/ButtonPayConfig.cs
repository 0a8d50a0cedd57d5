/*
 * Drives a pay button that shows one price, a caption and a level badge for a pay config. init
 * stores the config (looked up by id or passed in), a condition callback, captions, button type
 * and level, then calls Refresh. Refresh runs the callback first. When it returns true, the
 * display is picked in this order: no config, enough fragments, coin, diamond, money,
 * fragment-only, then a free caption chosen by button type. When it returns false, the "not"
 * caption is shown. RefreshPay toggles the sub-objects and writes the labels, switchButtonText may
 * reword the caption from server parameters, and isBuy repeats the callback check to say whether a
 * click spends anything.
 */
using CommLib;
using ServerLib;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonPayConfig : MonoBehaviour
{
    /// <summary>
    /// Currency suffix appended to money prices, both in the RMB row passed by Refresh and in the
    /// RMB label text built by RefreshPay.
    /// </summary>
    const string c_stringMoney = "$";

    public Text m_labelButton;
    public GameObject m_objectRMB;
    public Image m_spriteRMB;
    public Text m_labelRMB;
    public GameObject m_objectPay;
    public Image m_spritePay;
    public Text m_labelPay;
    public GameObject m_objectNumber;
    public Text m_labelNumber;

    //碎片
    public GameObject m_objectFragment;
    public Image m_spriteFragment;
    public Text m_labelFragment;

    /// <summary>
    /// Condition run on every Refresh and isBuy; while it is null, Refresh changes nothing and
    /// isBuy returns false.
    /// </summary>
    CallBack_Bool_V m_callback;
    PayConfigItem m_payConfig;
    /// <summary>
    /// Caption used when the callback returns true; m_stringPriceNot is used when it returns false,
    /// and an empty caption hides the whole button.
    /// </summary>
    string m_stringPrice;
    string m_stringPriceNot;
    int m_Level;
    TypeButtonPay m_type;
    /// <summary>
    /// Captions for a config with no coin, diamond or money price that is not fragment-only, chosen
    /// by m_type in Refresh.
    /// </summary>
    public string m_stringFreeUnlock = "免费解锁";
    public string m_stringFreeReborn = "免费进化";
    public string m_stringFreeQuickReborn = "免费一键进化";
    public string m_stringFreeUpgrade = "免费升级";
    public string m_stringFreeQuickUpgrade = "免费一键升级";

    /// <summary>
    /// Guards the one-time capture of m_labelRMB's font sizes, so the shrink applied under
    /// s_isRMBSmall can be undone and later inits never capture an already shrunk size.
    /// </summary>
    private bool m_isFirstTime = true;
    private int m_IFontRMB = 0;
    private int m_IFontRMBMax = 0;


    /// <summary>
    /// Zero-count coin and diamond items, cloned on first use and shared by all buttons; Refresh
    /// reads only their sprite names.
    /// </summary>
    private static Item _itemCoin;
    private static Item _itemDiamond;
    static Item s_itemCoin
    {
        get
        {
            if (_itemCoin == null)
            {
                _itemCoin = ItemManager.instance.CloneItem((int)ItemID.Coin, 0);
            }
            return _itemCoin;
        }
    }

    static Item s_itemDiamond
    {
        get
        {
            if (_itemDiamond == null)
            {
                _itemDiamond = ItemManager.instance.CloneItem((int)ItemID.DIAMOND, 0);
            }
            return _itemDiamond;
        }
    }

    /// <summary>
    /// 全局为测试是否打开（数值策划需求）
    /// </summary>
    public static bool s_isGlobalOpen
    {
        get
        {
            return false;
        }
    }
    /// <summary>
    /// 一类转出新手礼包样式
    /// </summary>
    public static int s_typeShowSpecialText
    {
        get
        {
            // The server parameter is read only under general control; otherwise 0, which makes
            // switchButtonText leave captions unchanged.
            if (GameHelperUIController.GameHelperUI.IsGeneralControl())
            {
                return GameHelper.GetIntParamNet("buttonPayConfig", 0);
            }
            else return 0;
        }
    }

    public static bool s_isRMBSmall
    {
        get
        {
            if (GameHelperUIController.GameHelperUI.IsGeneralControl())
            {
                // A value of 1 makes RefreshPay shrink the RMB label by 16 points.
                return GameHelper.GetIntParamNet("buttonRMBSmall", 0) == 1;
            }
            else return false;
        }
    }

    public static bool s_isCardCUBuy
    {
        get
        {
            // s_isGlobalOpen returns false, so the server parameter decides; buttonBuyCU defaults
            // to on (1) while the two flags below default to off.
            if (s_isGlobalOpen) return false;
            return GameHelper.GetIntParamNet("buttonBuyCU", 1) == 1;
        }
    }

    public static bool s_isBuyQuickUpgrade
    {
        get
        {
            if (s_isGlobalOpen) return false;
            return GameHelper.GetIntParamNet("buttonBuyQuickUpgrade", 0) == 1;
        }
    }

    public static bool s_isBuyWing
    {
        get
        {
            if (s_isGlobalOpen) return false;
            return GameHelper.GetIntParamNet("buttonBuyWing", 0) == 1;
        }
    }

    public void init(int id, CallBack_Bool_V callbackPrice,
        string stringPrice, string stringPriceNot = null, TypeButtonPay type = TypeButtonPay.None, int Level = 0,
        bool showButton = true)
    {
        // An id of -1 leaves the config null, which Refresh treats as a free button.
        if (id != -1) m_payConfig = PayConfigManager.getPayConfig(id);
        else m_payConfig = null;
        init(m_payConfig, callbackPrice, stringPrice, stringPriceNot, type, Level, showButton);
    }

    public void init(PayConfigItem payItem, CallBack_Bool_V callbackPrice,
        string stringPrice, string stringPriceNot, TypeButtonPay type = TypeButtonPay.None, int Level = 0,
        bool showButton = true)
    {
        m_payConfig = payItem;
        m_callback = callbackPrice;
        m_stringPrice = stringPrice;
        m_stringPriceNot = stringPriceNot;
        m_Level = Level;
        m_type = type;

        // Font sizes are read before the first Refresh, because RefreshPay may shrink them.
        if (m_isFirstTime)
        {
            m_isFirstTime = false;
            if (m_labelRMB != null)
            {
                m_IFontRMB = m_labelRMB.fontSize;
                m_IFontRMBMax = m_labelRMB.resizeTextMaxSize;
            }
        }

        Refresh(showButton);
    }

    public void init(ButtonPayConfig button)
    {
        // Copies another button's config, callback, captions and type, but resets the level to 0
        // and forces showButton.
        init(button.m_payConfig, button.m_callback, button.m_stringPrice, button.m_stringPriceNot, button.m_type, 0, true);
        // RefreshPay may have set a different active state from the caption, so the source
        // button's active state is copied afterwards.
        if (gameObject.activeSelf != button.gameObject.activeSelf)
        {
            gameObject.SetActive(button.gameObject.activeSelf);
        }
    }

    public void Refresh(bool showButton = true)
    {
        // Without a callback nothing is redrawn, and the level badge is not updated either.
        if (m_callback == null) return;
        if (m_callback.Invoke())
        {
            if (m_payConfig == null)
            {
                //free
                if (showButton)
                {
                    // With showButton false, RefreshPay is skipped here, so the button keeps
                    // whatever active state it already had.
                    RefreshPay("","",m_stringPrice,showButton,"","");
                }
                RefreshFragment("", "", false);
            }
            else if (GameHelper.isFragmentEnough(m_payConfig))
            {
                // With enough fragments, no currency icon or amount is shown, only the caption.
                RefreshPay("", "", m_stringPrice, showButton, "", "");
            }
            else if (m_payConfig.priceInCoin > 0)
            {
                // For example, priceInCoin 500 shows the coin sprite with "X500".
                RefreshPay(s_itemCoin.spriteName, "X" + m_payConfig.priceInCoin, m_stringPrice, showButton, "", "");
            }
            else if (m_payConfig.priceInDiamond > 0)
            {
                RefreshPay(s_itemDiamond.spriteName, "X" + m_payConfig.priceInDiamond, m_stringPrice, showButton, "", "");
            }
            else if (m_payConfig.priceInMoney > 0)
            {
                //人民币购买
                RefreshPay("", "", m_stringPrice, showButton, null, m_payConfig.priceInMoney + c_stringMoney);
            }
            else
            {
                if (GameHelper.isOnlyFragment(m_payConfig))
                {
                    RefreshPay("", "", m_stringPrice, showButton, "", "");
                }
                else
                {
                    switch (m_type)
                    {
                        case TypeButtonPay.Unlock: RefreshPay("", "", m_stringFreeUnlock, showButton, "", ""); break;//免费解锁
                        case TypeButtonPay.Upgrade: RefreshPay("", "", m_stringFreeUpgrade, showButton, "", ""); break; //免费升级
                        case TypeButtonPay.Reborn: RefreshPay("", "", m_stringFreeReborn, showButton, "", ""); break;//免费进化
                        case TypeButtonPay.QuickReborn: RefreshPay("", "", m_stringFreeQuickReborn, showButton, "", ""); break; //免费一键进化
                        case TypeButtonPay.QuickUpgrade: RefreshPay("", "", m_stringFreeQuickUpgrade, showButton, "", ""); break; //免费一键升级  


                        case TypeButtonPay.SuperReborn: RefreshPay("", "", m_stringPrice, showButton, "", ""); break;
                        // Any other type, including None, shows the coin icon with "X0".
                        default: RefreshPay(s_itemCoin.spriteName, "X0", m_stringPrice, showButton, "", ""); break;
                    }
                }
            }
            // Without a fragment id the fragment panel is cleared; with one, the held count over
            // the fragment price is built, e.g. "3/10".
            if (m_payConfig == null || m_payConfig.buyInFragmentId == -1)
            {
                RefreshFragment("", "", false);//只有 部分猴子可以 为了统一处理直接取消文本
            }
            else
            {
                ServerLib.Item item = ItemManager.instance.GetItem(m_payConfig.buyInFragmentId);
                RefreshFragment(item.Count + "/" + m_payConfig.priceInFragment, item.spriteName, true);
            }
        }
        else
        {
            RefreshPay("", "", m_stringPriceNot, showButton, "", "");
            RefreshFragment("", "", false);
        }
        // Runs after RefreshPay so the badge can follow the button's final active state.
        RefreshNumber(m_Level);
    }

    /// <summary>
    /// Hides the fragment object whenever it is assigned, whatever label, sprite or flag is passed.
    /// </summary>
    void RefreshFragment(string label, string spriteName, bool isShow)
    {
        //都不要
        if (m_objectFragment != null) m_objectFragment.SetActive(false);
    }

    /// <summary>
    /// payKind is the currency sprite and price its amount text; rmbSprite and rmbPrice feed the
    /// money row. An empty caption or showButton false hides the whole object and skips every other
    /// update.
    /// </summary>
    void RefreshPay(string payKind, string price, string button, bool showButton = true, string rmbSprite = "", string rmbPrice = "")
    {
        if (string.IsNullOrEmpty(button) || !showButton)
        {
            gameObject.SetActive(false);

        }

        else
        {
            gameObject.SetActive(true);
            if (m_objectRMB != null)
            {
                // The money row shows only for a non-empty rmbPrice, which Refresh passes only in
                // its priceInMoney branch.
                m_objectRMB.SetActive(!string.IsNullOrEmpty(rmbPrice));
            }

            if (m_spriteRMB != null)
            {
                GameHelper.SetSpriteCustom(m_spriteRMB, rmbSprite);
            }
            if (m_labelRMB != null)
            {
                // With no config the RMB label shows the caption. Otherwise it shows priceInMoney
                // through PriceManager.GetChinesePrice plus "$", e.g. 6 gives "六$" when conversion
                // is on and "6$" when it is off.
                if (m_payConfig == null)
                {
                    m_labelRMB.text = button;
                }
                else if (GameHelper.IsShowBuyText())
                {
                    if (button.Contains("购") && button.Contains("买"))
                        m_labelRMB.text = PriceManager.GetChinesePrice(m_payConfig.priceInMoney.ToString()) + c_stringMoney;
                    else m_labelRMB.text = PriceManager.GetChinesePrice(m_payConfig.priceInMoney.ToString()) + c_stringMoney;
                }
                else
                {
                    m_labelRMB.text = PriceManager.GetChinesePrice(m_payConfig.priceInMoney.ToString()) + c_stringMoney;
                }

                if (s_isRMBSmall)
                {
                    // E.g. captured fontSize 40 and max 50 become 24 and 34; the size never drops
                    // below 1 and the max never drops below resizeTextMinSize.
                    m_labelRMB.fontSize = Mathf.Max(1, m_IFontRMB - 16);
                    m_labelRMB.resizeTextMaxSize = Mathf.Max(m_labelRMB.resizeTextMinSize, m_IFontRMBMax - 16);
                }
                else
                {
                    // Restores the sizes captured on the first init, undoing an earlier shrink.
                    m_labelRMB.resizeTextMaxSize = m_IFontRMBMax;
                    m_labelRMB.fontSize = m_IFontRMB;
                }
            }

            if (m_objectPay != null)
            {
                // The pay row shows when either the icon or the amount text is present.
                m_objectPay.SetActive(!string.IsNullOrEmpty(payKind) || !string.IsNullOrEmpty(price));
            }
            if (m_spritePay != null)
            {
                m_spritePay.enabled = !string.IsNullOrEmpty(payKind);
                GameHelper.SetSpriteCustom(m_spritePay, payKind);
            }
            if (m_labelPay != null) m_labelPay.text = price;
            if (m_labelButton != null)
            {

                switchButtonText(m_labelButton, button);
            }
        }
    }

    /// <summary>
    /// The characters are tested one by one anywhere in the text, not as a word. Under mode 1, "购买"
    /// becomes "领取"; under mode 2 it becomes "解锁".
    /// </summary>
    private void switchButtonText(Text txt, string stringText)
    {
        if (string.IsNullOrEmpty(stringText))
        {
            txt.text = stringText;
            return;
        }

        switch (s_typeShowSpecialText)
        {
            //改成领取
            case 1: if (stringText.Contains("购") && stringText.Contains("买"))
                {
                    string strTmp = stringText.Replace("购", "领");
                    strTmp = strTmp.Replace("买", "取");
                    txt.text = strTmp;
                }
                else
                {
                    txt.text = stringText;
                }
                break;

            //解锁
            case 2: if (stringText.Contains("购") && stringText.Contains("买"))
                {
                    string strTmp = stringText.Replace("购", "解");
                    strTmp = strTmp.Replace("买", "锁");
                    txt.text = strTmp;
                }
                else
                {
                    txt.text = stringText;
                }
                break;
            default: txt.text = stringText; break;
        }

        // The "Buy" prefix is built from the unmodified stringText, so when it applies it replaces
        // any text the switch above wrote.
        if (s_isBuyQuickUpgrade)
        {
            if (stringText.Contains("一") && stringText.Contains("键") &&
                stringText.Contains("满") && stringText.Contains("级"))
            {
                txt.text = "Buy" + stringText;
            }
            else if (stringText.Contains("一") && stringText.Contains("键") &&
                stringText.Contains("进") && stringText.Contains("化"))
            {
                txt.text = "Buy" + stringText;
            }
            else if (stringText.Contains("超") && stringText.Contains("级") &&
                 stringText.Contains("进") && stringText.Contains("化"))
            {
                txt.text = "Buy" + stringText;
            }
        }

        if (s_isBuyWing)
        {
            if (stringText.Contains("觉") && stringText.Contains("醒"))
            {
                txt.text = "Buy" + stringText;
            }
        }
    }

    void RefreshNumber(int Level)
    {
        if (m_labelNumber != null) m_labelNumber.text = Level.ToString();
        // Level 0 or less hides the badge, and the badge is also hidden while the button itself is
        // inactive.
        if (m_objectNumber != null) m_objectNumber.SetActive(Level > 0 && gameObject.activeSelf); //关卡推荐重复显示201 201 201
    }

    /// <summary>
    /// 判断能不能点击
    /// </summary>
    public bool isBuy()
    {
        // Returns true only when the callback passes, a config exists, and either a coin, diamond
        // or fragment price is positive or priceInMoney is positive. E.g. coin 0, diamond 0,
        // fragment 0 and money 6 gives true; all zero gives false.
        if (m_callback == null)
            return false;
        if (m_callback.Invoke())
        {
            if (m_payConfig == null)
            {
                return false;
            }
            return !(m_payConfig.priceInCoin <= 0 && m_payConfig.priceInDiamond <= 0 && m_payConfig.priceInFragment <= 0) || m_payConfig.priceInMoney > 0;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Reads only the first two characters. "25" gives "贰拾伍元", "10" gives "拾元", "5" gives "伍元", and
    /// "128" is read as "12", giving "拾贰元".
    /// </summary>
    public string GetChinesePrice(string numPrice)
    {
        if (numPrice.Length == 0)
        {
            return "";
        }
        string str;

        char[] s0;
        if (numPrice.Length >= 2)
        {
            s0 = numPrice.Substring(0, 2).ToCharArray();
        }
        else
        {
            s0 = numPrice.Substring(0, 1).ToCharArray();
        }

        if (s0.Length > 1)
        {
            if (s0[0] == '1')
            {
                str = "拾";
            }
            else
            {
                str = GetChineseNum(s0[0]) + "拾";
            }

            if (s0[1] == '0')
            {
                str += "元";
            }
            else
            {
                str = str + GetChineseNum(s0[1]) + "元";
            }
        }
        else
        {
            str = GetChineseNum(s0[0]) + "元";
        }

        return str;
    }

    /// <summary>
    /// Maps the digits 1 to 9 to characters; '0' and any other character give null.
    /// </summary>
    private string GetChineseNum(char num)
    {
        switch (num)
        {
            case '1':
                return "壹";
            case '2':
                return "贰";
            case '3':
                return "叁";
            case '4':
                return "肆";
            case '5':
                return "伍";
            case '6':
                return "六";
            case '7':
                return "柒";
            case '8':
                return "捌";
            case '9':
                return "镹";
            default:
                return null;
        }
    }
}
