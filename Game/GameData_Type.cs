/// <summary>
/// The keys of DataSaveManger: the pet in use and the PK profiles of the player and of the
/// opponent.
/// </summary>
public enum GameData_Type
{
    Data_Pet,
    Data_PetUseSkin,
    UsingPetID,
    PetSkin,
    宠物攻击力,
    宠物攻击频率,
    对手PK赛宠物攻击力,
    PKHealth,
    PKAttack,
    PKDefend,
    PKCritRate,
    PKCritValue,
    PKAIID,
    PKAIBlood,
    PKAIColour,
    PKAIPetColour,
    PKAIEquipPetID,
    PKAIHasWing,
    PKAIWeaponID,
}
