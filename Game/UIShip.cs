/*
 * Drives the ship selection panel. Show opens it above the top panel, and init starts from the
 * current ship, showing a first-time description until the player acknowledges it. Left and right
 * navigation wraps m_index over the 1-based ship list. Each such change, and each ItemUpgradeEvent
 * for a ship item, calls Refresh to redraw the model, pay button, property texts and page points.
 * Starting a game with an owned ship charges up to m_coinCost coins, stores the ship as current,
 * saves and closes the panels; an unowned ship prompts for purchase instead.
 */
using UnityEngine;
using System.Collections.Generic;
using GMGSDKAldeNia;
using DG.Tweening;
using UnityEngine.UI;
using howin.analysis.platform_dcn;

public class UIShip : MonoBehaviour
{
    private const string c_name = "UIShip";
    /// <summary>
    /// OnClickKnow saves this key as 1; while it reads 0, init opens the description panel.
    /// </summary>
    private const string c_key = "is_ship_first_time_open";

    /// <summary>
    /// Assigned in Awake; Show calls init through it right after ShowPanelPoor, so that call must
    /// already have awakened the panel.
    /// </summary>
    private static UIShip s_instance = null;
    public static UIShip instance
    {
        get
        {
            return s_instance;
        }
    }

    /// <summary>
    /// 1-based index into the ship list; m_shipConfig resolves it again on every access.
    /// </summary>
    private int m_index;

    // Variable []
    public UIModelHelper m_model;
    public ButtonPayConfig m_buttonUnlock;
    public string m_stringUnlock;
    public string m_stringUpgrade;
    public string m_stringUpgradeMax;
    public List<Text> m_listProperty;
    public UIPositionPoint m_positionPoint;

    // Animation
    public GameObject m_objectDescription;
    public GameObject m_objectIconDescirption;
    public GameObject m_objectIconShip;
    public float m_intervalIcon;

    public int m_coinCost;

    private ShipConfig m_shipConfig
    {
        get
        {
            return ShipManager.instance.getShipConfigByIndex(m_index);
        }
    }

    // Unity Frame
    public void Awake()
    {
        s_instance = this;

        GameHelper.addTouchListener(this, OnClickPreviousShip, OnClickNextShip);
    }

    // Function

    // Public
    public static void Show()
    {
        // Placing the panel one above the current top keeps it in front.
        int z = UIManager.instance.GetTopPanelZ();
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, z + 1);

        s_instance.init();
    }

    // Private
    private void init()
    {
        ShipConfig ship = ShipManager.instance.getShipConfigByItemID(ShipManager.instance.getCurrentShip());
        m_index = ship.index;
        if (PlayerUtils.GetInt(c_key) == 0)
        {
            // first time opened
            OnClickDescription();
        }
        else
        {
            m_objectDescription.SetActive(false);
            m_objectIconShip.SetActive(true);
        }
        
        Refresh();
    }

    public void OnClickDescription()
    {
        m_objectDescription.SetActive(true);
        m_objectIconShip.SetActive(false);
    }

    public void OnClickKnow()
    {
        PlayerUtils.Save(c_key, 1);

        m_objectDescription.SetActive(false);
        m_objectIconShip.SetActive(true);
        // From() tweens the ship icon from the description icon's position back to its own
        // position over m_intervalIcon seconds.
        m_objectIconShip.transform.DOMove(m_objectIconDescirption.transform.position, m_intervalIcon).From();
    }

    private void Refresh()
    {
		RefreshModel();
        RefreshButton();
        RefreshUpgrade();
		RefreshNode();
    }

	private void RefreshNode()
	{
		// The point indicator takes a 0-based index, hence m_index - 1.
		m_positionPoint.init (m_index - 1, ShipManager.instance.getShipCount ());
	}

    private void RefreshUpgrade()
    {
        // The first property line uses the owned level, or the minimum level for an unowned ship;
        // the second line reads the item's level directly.
        AdditionItem item = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyDataByLevel(m_shipConfig.isGet() ? m_shipConfig.Iitem.Level : m_shipConfig.getMinLevel(), 0));
        m_listProperty[0].text = item.desc;
        item = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyDataByLevel(m_shipConfig.Iitem.Level, 1));
        m_listProperty[1].text = item.desc;
    }

    private void RefreshModel()
    {
        m_model.init(m_shipConfig.Iitem, false);
    }

    private void RefreshButton()
    {
        // An owned ship gets a game-coin upgrade button that stays active below max level and is
        // told the remaining level count; an unowned ship gets its unlock pay config.
        if (m_shipConfig.isGet())
        {
            m_buttonUnlock.init(null, () =>
                {
                    return m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel();
                }, m_stringUpgrade, m_stringUpgradeMax, TypeButtonPay.GameCoin, m_shipConfig.getMaxLevel() - m_shipConfig.Iitem.Level);
        }
        else
        {
            m_buttonUnlock.init(m_shipConfig.getPayConfigIDUnlock(), () =>
                {
                    return true;
                }, m_stringUnlock);
        }
    }

    public void OnEnable()
    {
        GameEventDispatcher.addListener("ItemUpgradeEvent", onLevelEvent);
    }

    public void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", onLevelEvent);
    }

    private void onLevelEvent(object sender, GameEvent evt)
    {
        // Only items tagged "ship" trigger a redraw, and any ship does, not only the one shown.
        ItemUpgradeEvent _evt = (ItemUpgradeEvent)evt;
        Item item = ItemManager.instance.GetItem(_evt.itemId);
        switch (item.tag)
        {
            case "ship":
                Refresh();
                break;
        }
    }

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
    }

    public void OnClickUnlockUpgrade()
    {
        HowinLog.Log("OnClickUnlockUpgrade");
        if (m_shipConfig.isGet())
        {
			UIShipUpgrade.Show( m_shipConfig, 1000);
        }
        else
        {
            GameHelper.dealPay(m_shipConfig, DealReason.Unlock,(int)PayPosCustom.StartUp_ShipUnlock);
        }
    }

    public void OnClickPreviousShip()
    {
        // Wraps backwards, so with 4 ships index 1 goes to 4.
        if (m_index > 1)
        {
            --m_index;
        }
        else
        {
            m_index = ShipManager.instance.getShipCount();
        }
        Refresh();
    }

    public void OnClickNextShip()
    {
        // Wraps forwards, so with 4 ships index 4 goes to 1.
        if (m_index < ShipManager.instance.getShipCount())
        {
            ++m_index;
        }
        else
        {
            m_index = 1;
        }
        Refresh();
    }

    private void callback_startGame()
    {
        setVal();
        hideAllPanel();
        ModelLevelUIController.ModelLevelImpl.EndEndless();
    }

    public void OnClickStarGame()
    {
        if (m_shipConfig.isGet())
        {
            // When UIMain exists, its role check decides whether callback_startGame runs;
            // otherwise the game starts at once.
            if (UIMain.instance)
            {
                UIMain.instance.checkRoleAvailable(callback_startGame);
            }
            else
            {
                callback_startGame();
            }
        }
        else
        {
            UIUniversalView.Show("提 示", "是否购买当前船只", m_shipConfig.Iitem.spriteName, "是", "否", callback_ship, false, false, false, 1000);
        }
    }

    void callback_ship(int type)
    {
        // Button 0 buys the ship, and the dialog hides only when the payment callback reports
        // success; any other button just hides it.
        if (type == 0)
		{
			GameHelper.dealPay(m_shipConfig, DealReason.Unlock,(int)PayPosCustom.StartUp_ShipUnlock, param => {
				if (param) {
					UIUniversalView.Hide ();
				}
			});
        }
        else
        {
            UIUniversalView.Hide();
        }
    }

    void setVal()
    {
        // The charge is capped at the coins held: with m_coinCost 100 and 60 coins, 60 is recorded
        // as start coins and 60 is used.
        ShipManager.instance.setStartCoins(Mathf.Min(m_coinCost, ItemManager.instance.GetItem(ItemID.Coin).Count));
        LogSender.SaveIntentPayInfo(PayReason.ShipUnlock, (int)ItemID.Coin, -1, -1, PayPos.StartUp_ShipUnlock);
        ItemManager.instance.UseItem(ItemID.Coin, Mathf.Min(m_coinCost, ItemManager.instance.GetItem(ItemID.Coin).Count));
        ShipManager.instance.setCurrentShipByItemID(m_shipConfig.itemID);
        GameDataManager.setVal(G_DataType.Role, RoleType.ActiveRoleShip);
        DataController.instance.SaveGameData(false);
        return;
    }

    void hideAllPanel()
    {
        UIModelShow.Hide();
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
    }

    public void OnClickFish()
    {
        HowinLog.Log("OnClickFish");
        UIFish.Show();
    }

	public void OnClickOpenUrl()
	{
		AldeniaManager.instance.aldeniaSDK.openOldRank ("giftReward", "normal");
	}

}
