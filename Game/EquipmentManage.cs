using System.Collections.Generic;

/// <summary>
/// The weapon table (Resources/equipmentConfig.json).
/// </summary>
public class EquipmentManage
{
    private const string c_fileName = "equipmentConfig";

    private static EquipmentManage _instance;

    private List<EquipmentConfig> m_listEquipment = new List<EquipmentConfig>();

    public static EquipmentManage instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EquipmentManage();
                if (!FileUtil.loadConfig(c_fileName, ref _instance.m_listEquipment))
                {
                    HowinLog.Error("加载武器配置文件出错");
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Null for an item id not in the table.
    /// </summary>
    public EquipmentConfig getEquipmentByItemID(int itemID)
    {
        return m_listEquipment.Find(equipment => equipment.itemID == itemID);
    }

    /// <summary>
    /// The role's next weapon after config; a role's last weapon gives itself.
    /// </summary>
    public EquipmentConfig getNextEquipment(EquipmentConfig config)
    {
        return config.getWeaponStepLv() < 3 ? getEquipmentByItemID(config.itemID + 1) : config;
    }

    /// <summary>
    /// The current weapon of the role in use.
    /// </summary>
    public int getCurEquipmentItemID()
    {
        return RoleManager.instance.getRoleAttrsByItemID(RoleManager.instance.getCurRoleItemID()).getCurWeaponItemID();
    }

    /// <summary>
    /// The current weapon's number among its role's three (1..3), as the run keeps it (LEVEL_WEAPON):
    /// the player model shows Weapon1..3 and plays SpecialAttack1..3 by it.
    /// </summary>
    public int getCurWeaponNumber()
    {
        return getCurEquipmentItemID() - RoleManager.instance.getRoleAttrsByItemID(RoleManager.instance.getCurRoleItemID()).weaponID + 1;
    }
}
