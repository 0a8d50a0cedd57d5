using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's shared helpers: what build this is, the server's parameters, the levels of pay rows
/// and of their tables, deals (what a purchase costs and what it gives), panels, ads, and small object
/// and sprite helpers.
/// </summary>
public static class GameHelper
{
    /// <summary>
    /// True in the game as the player runs it, from the loading scene on; a scene tried out alone
    /// takes its inspector values instead (GameControl).
    /// </summary>
    public static bool isGame = true;

    /// <summary>The TV-box build; this is not one.</summary>
    public static bool IsIPTV = false;

    /// <summary>A carrier (operator) build; this is not one.</summary>
    public static bool isOperator = false;

    public static bool IsIOS
    {
        get { return Application.platform == RuntimePlatform.IPhonePlayer; }
    }

    /// <summary>
    /// The server's int parameter key; def when the server sent none or not a number.
    /// </summary>
    public static int GetIntParamNet(string key, int def)
    {
        int value;
        return int.TryParse(ServerData.GetStringParam(key, null), out value) ? value : def;
    }

    public static int GetIntParam(string key, int def)
    {
        return GetIntParamNet(key, def);
    }

    /// <summary>
    /// The index-th part of str split at separator ("10,20,30" and 1 give "20").
    /// </summary>
    public static string SplitByIndex(string str, int index, char separator = ',')
    {
        return str.Split(separator)[index];
    }

    /// <summary>
    /// Whether the behaviour is enabled on an active object.
    /// </summary>
    public static bool isOnEnable(MonoBehaviour behaviour)
    {
        return behaviour != null && behaviour.isActiveAndEnabled;
    }

    /// <summary>
    /// A shown copy of template beside it (same parent, same local place).
    /// </summary>
    public static GameObject InstantiateObject(GameObject template)
    {
        GameObject obj = Object.Instantiate(template, template.transform.parent, false);
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Destroys a copy made by InstantiateObject (after delay seconds); the template stays.
    /// </summary>
    public static void DestroyObject(GameObject obj, GameObject template, float delay = 0f)
    {
        if (obj != template)
            Object.Destroy(obj, delay);
    }

    public static void SetSpriteCustom(Image image, string spriteName)
    {
        ImageUtil.SetSprite(image, spriteName);
    }

    public static void SetSpriteCustom(Image image, Sprite sprite)
    {
        image.sprite = sprite;
    }

    /// <summary>
    /// The button's look: the sprite of its Image.
    /// </summary>
    public static void SetSpriteCustom(Button button, Sprite sprite)
    {
        button.GetComponent<Image>().sprite = sprite;
    }

    /// <summary>
    /// Swipes over the behaviour's panel page it: a swipe to the right calls onPrevious, one to the
    /// left onNext (UISwipeListener).
    /// </summary>
    public static void addTouchListener(MonoBehaviour behaviour, CallBack_Void onPrevious, CallBack_Void onNext)
    {
        UISwipeListener listener = behaviour.gameObject.AddComponent<UISwipeListener>();
        listener.onPrevious = onPrevious;
        listener.onNext = onNext;
    }

    /// <summary>
    /// The row's level: its item's level, and its first level while it has none (not owned yet).
    /// </summary>
    public static int getLevel(IPayData data)
    {
        return Mathf.Max(data.Iitem.Level, data.getMinLevel());
    }

    public static bool isMaxLevel(IPayData data)
    {
        return getLevel(data) >= data.getMaxLevel();
    }

    public static IPayData getDataByItemID(IPayDataManager manager, int itemID)
    {
        return manager.getDataByItemID(itemID);
    }

    public static IPayData getDataCurrent(IPayDataManager manager)
    {
        return manager.getDataCurrent();
    }

    public static bool isEmptyCurrent(IPayDataManager manager)
    {
        return manager.getDataCurrent() == null;
    }

    /// <summary>
    /// The rows the player can still unlock (not owned).
    /// </summary>
    public static List<IPayData> getListAvailableUnlock(IPayDataManager manager)
    {
        return manager.getListData().FindAll(data => !data.isGet());
    }

    /// <summary>
    /// The rows the player owns.
    /// </summary>
    public static List<IPayData> getListAvailableIsGet(IPayDataManager manager)
    {
        return manager.getListData().FindAll(data => data.isGet());
    }

    /// <summary>
    /// How many times the weapon has been reborn: once past its evolution, twice past its super
    /// evolution.
    /// </summary>
    public static int getRebornCount(EquipmentConfig equipment)
    {
        int level = getLevel(equipment);
        if (level >= equipment.getSuperEvolutionMaxLevel()) return 2;
        return level >= equipment.getEvolutionMaxLevel() ? 1 : 0;
    }

    /// <summary>
    /// Whether the player holds the fragments the config can be paid with.
    /// </summary>
    public static bool isFragmentEnough(PayConfigItem config)
    {
        return config.buyInFragmentId != -1 && config.priceInFragment > 0
            && ItemManager.instance.GetItem(config.buyInFragmentId).Count >= config.priceInFragment;
    }

    /// <summary>
    /// Whether the config is paid with fragments and nothing else.
    /// </summary>
    public static bool isOnlyFragment(PayConfigItem config)
    {
        return config.priceInFragment > 0 && config.priceInCoin <= 0 && config.priceInDiamond <= 0 && config.priceInMoney <= 0;
    }

    /// <summary>
    /// Whether the config is paid with money and nothing else.
    /// </summary>
    public static bool isOnlyMoney(PayConfigItem config)
    {
        return config.priceInMoney > 0 && config.priceInCoin <= 0 && config.priceInDiamond <= 0 && config.priceInFragment <= 0;
    }

    /// <summary>
    /// Whether money prices carry a buy caption; this build shows the price alone.
    /// </summary>
    public static bool IsShowBuyText()
    {
        return false;
    }

    /// <summary>
    /// Buys for data what reason asks: unlock (and the VIP buy) at its first level, an upgrade to
    /// the next level, a quick upgrade to the last, evolution and super evolution to their levels
    /// (data is then an ICommonPay); the pay config is the row's own for that reason.
    /// </summary>
    public static void dealPay(IPayData data, DealReason reason, PayPosCustom pos, CallBack_Void_B callback = null)
    {
        ICommonPay stages = data as ICommonPay;
        switch (reason)
        {
            case DealReason.Upgrade:
            case DealReason.UpgradeWeapon:
                dealPay(data, reason, pos, data.getPayConfigIDUpgradeByLevel(getLevel(data)), getLevel(data) + 1, callback);
                break;
            case DealReason.QuickUpgrade:
                dealPay(data, reason, pos, data.getPayConfigIDQuickUpgrade(), data.getMaxLevel(), callback);
                break;
            case DealReason.Evolution:
                dealPay(data, reason, pos, stages.getPayConfigIDEvolution(), stages.getEvolutionMaxLevel(), callback);
                break;
            case DealReason.SuperEvolution:
                dealPay(data, reason, pos, stages.getPayConfigIDSuperEvolution(), stages.getSuperEvolutionMaxLevel(), callback);
                break;
            default:
                dealPay(data, reason, pos, data.getPayConfigIDUnlock(), data.getMinLevel(), callback);
                break;
        }
    }

    /// <summary>
    /// The position as a number (PayPosCustom's).
    /// </summary>
    public static void dealPay(IPayData data, DealReason reason, int pos, CallBack_Void_B callback = null)
    {
        dealPay(data, reason, (PayPosCustom)pos, callback);
    }

    /// <summary>
    /// Pays the pay config payConfigId (fragments when the player holds enough, else coins, else
    /// diamonds, else money through PaymentManager; a config with no price is free) and, when paid,
    /// takes data to toLevel for reason (IPayData.dealSuccess); callback is told whether it was.
    /// </summary>
    public static void dealPay(IPayData data, DealReason reason, PayPosCustom pos, int payConfigId, int toLevel, CallBack_Void_B callback = null)
    {
        CallBack_Void_B done = isOK =>
        {
            if (isOK) data.dealSuccess(reason, toLevel);
            if (callback != null) callback(isOK);
        };
        PayConfigItem config = PayConfigManager.getPayConfig(payConfigId);
        if (config == null)
            done(false);
        else if (isFragmentEnough(config))
            done(ItemManager.instance.UseItemWithoutLog(config.buyInFragmentId, config.priceInFragment));
        else if (config.priceInCoin > 0)
            payOrOfferShop(ItemID.Coin, config.priceInCoin, done);
        else if (config.priceInDiamond > 0)
            payOrOfferShop(ItemID.DIAMOND, config.priceInDiamond, done);
        else if (config.priceInMoney > 0)
            PaymentManager.instance.StartBuyItem(payConfigId, data.Iitem.itemId, 0, (isOK, itemId, count) => done(isOK));
        else
            done(!isOnlyFragment(config));
    }

    /// <summary>
    /// Takes price of currency; with too few, the shortage dialog (CostCurrencyListener) offers the shop's pack
    /// that covers the shortfall for money (PaymentManager), and once it is paid the price is taken.
    /// </summary>
    static void payOrOfferShop(ItemID currency, int price, CallBack_Void_B done)
    {
        if (ItemManager.instance.UseItem(currency, price))
        {
            done(true);
            return;
        }
        Item item = ItemManager.instance.GetItem(currency);
        StoreItemModel offer = StoreManager.instance.getStoreItemCovering((int)currency, price - item.Count);
        new CostCurrencyListener().OnCost(0, currency, offer.count, item.name + "不足", buy =>
        {
            if (!buy)
            {
                done(false);
                return;
            }
            UIUniversalView.Hide();
            PaymentManager.instance.StartBuyItem(PayCodes.PAY_SHOP, (int)currency, offer.count,
                (isOK, itemId, count) => done(isOK && ItemManager.instance.UseItem(currency, price)));
        });
    }

    public static void ShowPanelPoor(UIManager manager, string name, int z = 0)
    {
        manager.ShowPanel(name, z);
    }

    public static void HidePanelPoor(UIManager manager, string name, bool isDestroy = false)
    {
        manager.HidePanel(name, isDestroy);
    }

    /// <summary>
    /// Whether an ad of the kind can be shown now (the iOS SDK's answer; no SDK, no ad).
    /// </summary>
    public static bool HasAdType(int type)
    {
        return IOSSDKManager.instance != null && IOSSDKManager.instance.CanShowAd(type);
    }

    /// <summary>
    /// Shows the rewarded video of the position through the iOS SDK; onRewarded runs only when the
    /// SDK answers that the video was watched ("1"). No SDK or no answer: no reward.
    /// </summary>
    public static void ShowDomobVideo(DomobVideoPosType pos, System.Action onRewarded = null)
    {
        if (IOSSDKManager.instance == null)
            return;
        IOSSDKManager.instance.ShowDomobVideo((int)pos, result =>
        {
            if (result == "1" && onRewarded != null) onRewarded();
        });
    }
}
