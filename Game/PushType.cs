using UnityEngine;


/// <summary> 推送的类型 </summary>
public enum PushType
{
    none = 0,
    buyRole = 1,//r1
    upgradeRole = 2,//r2
    buyEquipment = 3,//p1
    upgradeEquipment = 4,//p2
    upgradeWeapon = 5,//w2
    buyWeapon = 6,//w1
    /// <summary>
    /// 102, outside the 0–8 range used by the others.
    /// </summary>
    vipUpgrade = 102,//会员升级
    buyPet = 7,//宠物购买
    upgradePet = 8,//宠物升级
}
