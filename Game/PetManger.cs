using System.Collections.Generic;

/// <summary>
/// The pet table (Resources/petConfig.json). The pet in use is GameDataManager's LEVEL_PET: a
/// 0-based pet index, -1 for none chosen, when the first pet owned (if any) is the one the menus show.
/// </summary>
public class PetManger : IPayDataManager
{
    private const string c_fileName = "petConfig";

    private static PetManger _instance;

    private List<PetAnimalConfigs> m_listPet = new List<PetAnimalConfigs>();

    public static PetManger instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PetManger();
                if (!FileUtil.loadConfig(c_fileName, ref _instance.m_listPet))
                {
                    HowinLog.Error("加载宠物配置文件出错");
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Null for an item id not in the table.
    /// </summary>
    public PetAnimalConfigs getPetAttrsByItemID(int itemID)
    {
        return m_listPet.Find(pet => pet.itemID == itemID);
    }

    /// <summary>
    /// By the pet's 1-based showIndex.
    /// </summary>
    public PetAnimalConfigs getPetAttrsByItemIDByIndex(int showIndex)
    {
        return m_listPet.Find(pet => pet.showIndex == showIndex);
    }

    public IPayData getDataByItemID(int itemID)
    {
        return getPetAttrsByItemID(itemID);
    }

    public IPayData getDataCurrent()
    {
        int petIndex = GameDataManager.getVali(G_DataType.LEVEL_PET, false);
        return petIndex < 0 ? m_listPet.Find(pet => pet.isGet()) : getPetAttrsByItemID(petIndex + Constant.PET_ID_FIX);
    }

    /// <summary>
    /// Makes pet the pet in use, with its attack and attack rate at its level as the run reads them.
    /// </summary>
    public void setDataCurrent(PetAnimalConfigs pet)
    {
        GameDataManager.setVal(G_DataType.LEVEL_PET, pet.itemID - Constant.PET_ID_FIX);
        DataSaveManger.instance.SetVal(GameData_Type.宠物攻击力, pet.getAttackDataByLevel(pet.Iitem.Level));
        DataSaveManger.instance.SetValf(GameData_Type.宠物攻击频率, pet.getAttackSpeedShowByLevel(pet.Iitem.Level));
    }

    public List<IPayData> getListData()
    {
        return m_listPet.ConvertAll<IPayData>(pet => pet);
    }
}
