/*
 * Shows a ship's upgrade panel with its current properties, the next level's properties and three
 * pay buttons. Show places the panel at depth 0 or above the top panel, and init stores the ship
 * and an optional close callback that OnClose runs once. Upgrades are paid from a separate
 * ShipUpgrade value. When that value falls short, buying coins moves the whole coin balance into
 * it and retries the upgrade. An ItemUpgradeEvent for this ship's item redraws the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShipUpgrade : MonoBehaviour
{
    private const string c_name = "UIShipUpgrade";
    private static UIShipUpgrade instance;

    private ShipConfig m_shipConfig;
    // Variable []
    public List<Text> m_listTextProperty;
    public ButtonPayConfig m_buttonUnlock;
    public string m_stringUnlockMax;
    public ButtonPayConfig m_buttonUpgrade;
    public string m_stringUpgrade;
    public string m_stringUpgradeMax;
    public ButtonPayConfig m_buttonQuickUpgrade;
    public string m_stringQuickUpgrade;
    public string m_stringQuickUpgradeMax;

    /// <summary>
    /// Cleared after it runs in OnClose, so each Show's callback fires at most once.
    /// </summary>
    private CallBack_Void m_callback;

    // Animation
    public GameObject m_objectMax;

    // Unity Frame
    public void Awake()
    {
        instance = this;
    }

    // Function

    // Public
    public static void Show(ShipConfig config, int depth = -1, CallBack_Void callback = null)
    {
        // -1 puts the panel at depth 0; any other value is an offset above the current top panel,
        // such as the 1000 passed by UIShip.
        if(depth == -1)
        {
            GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        }
        else
        {
            GameHelper.ShowPanelPoor(UIManager.instance, c_name, UIManager.instance.GetTopPanelZ() + depth);
        }

        instance.init(config, callback);
    }

    // Private
    private void init(ShipConfig config, CallBack_Void callback)
    {
        m_shipConfig = config;
        m_callback = callback;

        Refresh();
    }

    private void Refresh()
    {
        RefreshButton();
        RefreshProperty();
    }

    private void RefreshProperty()
    {
        string[] str;
        // The first four texts show the current level's properties 0 to 3. A description list with
        // one entry shows alone; otherwise its first two entries are joined by a colon.
        for (int i = 0; i < 4; i++)
        {
            str = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyDataByLevel(GameHelper.getLevel(m_shipConfig), i)).descList;
            if (str.Length == 1)
            {
                m_listTextProperty[i].text = str[0];
            }
            else
            {
                m_listTextProperty[i].text = str[0] + ":" +  str[1];
            }
        }

        if (GameHelper.isMaxLevel(m_shipConfig))
        {
            // At max level the texts from index 4 onwards are hidden and the max marker is shown.
            for (int i = 4; i < m_listTextProperty.Count; i++)
            {
                m_listTextProperty[i].gameObject.SetActive(false);
            }
            m_objectMax.SetActive(true);
        }
        else
        {
            // Below max, the texts from index 4 show the next level's properties, so text i shows
            // property i - 4.
            for (int i = 4; i < m_listTextProperty.Count; i++)
            {
                m_listTextProperty[i].gameObject.SetActive(true);
                str = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyDataByLevel(GameHelper.getLevel(m_shipConfig) + 1, i - 4)).descList;
                if (str.Length == 1)
                {
                    m_listTextProperty[i].text = str[0];
                }
                else
                {
                    m_listTextProperty[i].text = str[0] + ":" + str[1];
                }
            }
            m_objectMax.SetActive(false);
        }
    }

    private void RefreshButton()
    {
        // All three buttons are gated by the same check, current level below max level. The unlock
        // button gets no pay config and only its max text.
        m_buttonUpgrade.init(m_shipConfig.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_shipConfig)), () =>
            {
                return m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel();
            }, m_stringUpgrade, m_stringUpgradeMax, TypeButtonPay.ItemTwo, m_shipConfig.getMaxLevel() - m_shipConfig.Iitem.Level);

        m_buttonQuickUpgrade.init(m_shipConfig.getPayConfigIDQuickUpgrade(), () =>
            {
                return m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel();
            }, m_stringQuickUpgrade, m_stringQuickUpgradeMax);

        m_buttonUnlock.init(null, () =>
            {
                return m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel();
            }, null, m_stringUnlockMax);
    }

    public void OnEnable()
    {
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }

    public void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }

    public void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        ItemUpgradeEvent _evt = (ItemUpgradeEvent)evt;
        // Events for other items are ignored.
        if (_evt.itemId == m_shipConfig.itemID)
        {
            Refresh();
        }
    }

	public void OnClose()
	{
		GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
		if (m_callback != null)
		{
			m_callback ();
			m_callback = null;
		}
	}

    public void OnClickUpgrade()
    {
        if (m_shipConfig.isGet()  && !(GameHelper.isMaxLevel(m_shipConfig)))
        {
            // The price is checked against the ShipUpgrade value, not against the coin item count.
            int hasCoins = GameDataManager.getVali(G_DataType.ShipUpgrade);
            PayConfigItem pci = PayConfigManager.getPayConfig(m_shipConfig.getPayConfigIDUpgradeByLevel(GameHelper.getLevel(m_shipConfig)));
            if (pci.priceInCoin > 0)
            {
                //金币
                if (hasCoins >= pci.priceInCoin)
                {
                    // The price is subtracted from ShipUpgrade; the coin item has the same amount
                    // added and then used.
                    GameDataManager.addVal(G_DataType.ShipUpgrade, -pci.priceInCoin);
                    LogSender.SaveIntentPayInfo(PayReason.ShipUpgrade, m_shipConfig.Iitem.itemId, GameHelper.getLevel(m_shipConfig) + 1, 14, PayPos.ShipUpgradeCoin);
                    ItemManager.instance.AddItem(ItemID.Coin, pci.priceInCoin);
                    ItemManager.instance.UseItem(ItemID.Coin, pci.priceInCoin);
                    // The target level is the current level plus one, so level 2 upgrades to 3.
                    m_shipConfig.dealSuccess(DealReason.Upgrade, GameHelper.getLevel(m_shipConfig) + 1);
                }
                else
                {
                    // The store item is looked up by the coin item id and the shortfall amount
                    // pci.priceInLess.
                    StoreItemModel sim = StoreManager.instance.getStoreItemByItemIDCount((int)ItemID.Coin, pci.priceInLess);
                    UIUniversalView.Show("提 示", "是否花费" + sim.price+ "购买"+ sim.desc, sim.iconConfirm, "购 买", null, type =>
                        {
                            if (type == 0)
                            {
                                LogSender.SaveIntentPayInfo(PayReason.ShipUpgrade, m_shipConfig.Iitem.itemId, GameHelper.getLevel(m_shipConfig) + 1, 14, PayPos.ShipUpgradeCoin);
                                PaymentManager.instance.StartBuyItem(100, (int)ItemID.Coin, pci.priceInLess, (param0, param1, param2) =>
                                    {
                                        if (param0)
                                        {
                                            // On a successful purchase every coin held moves into
                                            // ShipUpgrade, and OnClickUpgrade runs again to check
                                            // the new balance. For example, holding 500 coins
                                            // after the purchase adds 500.
                                            int dm = ItemManager.instance.GetItem(ItemID.Coin).Count;
                                            ItemManager.instance.UseItemWithoutLog((int)ItemID.Coin, dm);
                                            GameDataManager.addVal(G_DataType.ShipUpgrade, dm);
                                            UIUniversalView.Hide();
                                            OnClickUpgrade();
                                        }
                                    });
                            }
                            else
                            {
                                UIUniversalView.Hide();
                            }
                        });
                }
            }
            else
            {
            }
        }
    }

    private void OnPayResult(bool result, int param1, int param2)
    {
        if (result)
        {
            Item dm = ItemManager.instance.GetItem(ItemID.Coin);
            int dmCount = dm.Count;
            if (ItemManager.instance.UseItemWithoutLog(dm.itemId, dmCount))
            {
                GameDataManager.addVal(G_DataType.ShipUpgrade, dmCount);
                OnClickUpgrade();
            }
        }
    }

    public void OnClickQuickUpgrade()
    {
        // Quick upgrade goes through GameHelper.dealPay only for an owned ship below max level.
        if (m_shipConfig.isGet() && m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel())
        {
            GameHelper.dealPay(m_shipConfig, DealReason.QuickUpgrade, (int)PayPosCustom.Common_ShipQuickUpgrade);
        }
    }

    [ContextMenu("test")]
    public void test()
    {
        // Context-menu entry that loads the ship for item id 1300 with no close callback.
        init(GameHelper.getDataByItemID(ShipManager.instance, 1300) as ShipConfig, null);
    }
}
