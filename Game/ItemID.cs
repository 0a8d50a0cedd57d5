/// <summary>
/// The ids of the items the code names. One item stands under several names where the callers
/// use several (DIAMOND, item_diamond, Gem and 存档钻石 are the diamond; GOLD, Coin and 存档金币 the
/// gold coin). The ids are those of the item table, Resources/itemConfig.json.
/// </summary>
public enum ItemID
{
    DIAMOND = 1,
    item_diamond = DIAMOND,
    Gem = DIAMOND,
    存档钻石 = DIAMOND,

    GOLD = 2,
    Coin = GOLD,
    存档金币 = GOLD,

    /// <summary>Stamina; PhysicalSystem keeps its recovery.</summary>
    Physical = 3,
    CAOYIN = 4,
    /// <summary>Free video rewards left on the level screen.</summary>
    关卡界面_广告 = 5,
    VIP = 1000,
    /// <summary>Its count is the number of levels cleared: level n opens at n-1.</summary>
    Open_Level = 1150,
}
