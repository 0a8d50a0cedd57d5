using System.Collections.Generic;

/// <summary>
/// The role table (Resources/roleConfig.json). The role in use is GameDataManager's LEVEL_PLAYER
/// (a role item id).
/// </summary>
public class RoleManager : IPayDataManager
{
    private const string c_fileName = "roleConfig";

    private static RoleManager _instance;

    private List<RoleAttr> m_listRole = new List<RoleAttr>();

    public static RoleManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RoleManager();
                if (!FileUtil.loadConfig(c_fileName, ref _instance.m_listRole))
                {
                    HowinLog.Error("加载角色配置文件出错");
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// The role in use, by item id.
    /// </summary>
    public int ICurrentID
    {
        get { return GameDataManager.getVali(G_DataType.LEVEL_PLAYER, false); }
        set { GameDataManager.setVal(G_DataType.LEVEL_PLAYER, value); }
    }

    /// <summary>
    /// id is a role item id or, below ROLE_ID_FIX, a 0-based role index (as the PK opponent's
    /// aiID is); null for no such role.
    /// </summary>
    public RoleAttr getRoleAttr(int id)
    {
        return getRoleAttrsByItemID(id < Constant.ROLE_ID_FIX ? id + Constant.ROLE_ID_FIX : id);
    }

    public RoleAttr getRoleAttrsByItemID(int itemID)
    {
        return m_listRole.Find(role => role.itemID == itemID);
    }

    /// <summary>
    /// By the role's 1-based showIndex.
    /// </summary>
    public RoleAttr getRoleAttrsByItemIDByIndex(int showIndex)
    {
        return m_listRole.Find(role => role.showIndex == showIndex);
    }

    /// <summary>
    /// The role whose weapon model item is itemID.
    /// </summary>
    public RoleAttr getRoleAttrsByWeaponModelID(int itemID)
    {
        return m_listRole.Find(role => role.weaponModelID == itemID);
    }

    /// <summary>
    /// The item id of the golden skin of the role roleItemID.
    /// </summary>
    public int getSkinIDWithRoleID(int roleItemID)
    {
        return GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(getRoleAttrsByItemID(roleItemID).showIndex).itemID;
    }

    /// <summary>
    /// The 0-based role number the models' messages take ("roleID_equipmentID_...").
    /// </summary>
    public int getOldRoleID(int roleItemID)
    {
        return getRoleAttrsByItemID(roleItemID).showIndex - 1;
    }

    public int getCurRoleItemID()
    {
        return ICurrentID;
    }

    public int getRoleCount()
    {
        return m_listRole.Count;
    }

    /// <summary>
    /// The golden skin the role in use wears: its item id when the player owns it, else 0.
    /// </summary>
    public int getNewSkinID()
    {
        GoldenSkinConfig skin = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(getRoleAttrsByItemID(ICurrentID).showIndex);
        return skin.isGet() ? skin.itemID : 0;
    }

    public IPayData getDataByItemID(int itemID)
    {
        return getRoleAttrsByItemID(itemID);
    }

    public IPayData getDataCurrent()
    {
        return getRoleAttrsByItemID(ICurrentID);
    }

    public List<IPayData> getListData()
    {
        return m_listRole.ConvertAll<IPayData>(role => role);
    }
}
