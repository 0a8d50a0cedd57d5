using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ship table (Resources/shipConfig.json) and the ship in use, kept in PlayerPrefs (the
/// first ship until one is chosen).
/// </summary>
public class ShipManager : IPayDataManager
{
    private const string c_fileName = "shipConfig";
    private const string c_keyCurrent = "ShipCurrentItemID";

    private static ShipManager _instance;

    private List<ShipConfig> m_listShip = new List<ShipConfig>();

    public static ShipManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ShipManager();
                if (!FileUtil.loadConfig(c_fileName, ref _instance.m_listShip))
                {
                    HowinLog.Error("加载船只配置文件出错");
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// By the ship's 1-based index.
    /// </summary>
    public ShipConfig getShipConfigByIndex(int index)
    {
        return m_listShip.Find(ship => ship.index == index);
    }

    public ShipConfig getShipConfigByItemID(int itemID)
    {
        return m_listShip.Find(ship => ship.itemID == itemID);
    }

    public int getShipCount()
    {
        return m_listShip.Count;
    }

    /// <summary>
    /// The item id of the ship in use.
    /// </summary>
    public int getCurrentShip()
    {
        return PlayerPrefs.GetInt(c_keyCurrent, m_listShip[0].itemID);
    }

    public void setCurrentShipByItemID(int itemID)
    {
        PlayerPrefs.SetInt(c_keyCurrent, itemID);
    }

    /// <summary>
    /// The coins the player takes into the run, which the run's ship upgrades are paid from
    /// (GameDataManager's ShipUpgrade).
    /// </summary>
    public void setStartCoins(int coins)
    {
        GameDataManager.setVal(G_DataType.ShipUpgrade, coins);
    }

    public IPayData getDataByItemID(int itemID)
    {
        return getShipConfigByItemID(itemID);
    }

    public IPayData getDataCurrent()
    {
        return getShipConfigByItemID(getCurrentShip());
    }

    public List<IPayData> getListData()
    {
        return m_listShip.ConvertAll<IPayData>(ship => ship);
    }
}
