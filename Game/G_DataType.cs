/// <summary>
/// The keys of GameDataManager. The run's values (scores, pickups, the level's target and the
/// like) start again every run; the player's choices (role, pet, weapon, ship ...) and progress
/// are kept in PlayerPrefs.
/// </summary>
public enum G_DataType
{
    // The player's choices and progress, saved.
    HERO,
    Role,
    LEVEL_PLAYER,
    LEVEL_PET,
    LEVEL_WEAPON,
    LEVEL_BAG,
    LEVEL_DRIVER,
    LEVEL_GOLDDRESS,
    CRT_WEAPON,
    CRT_TIMERDESS,
    武器,
    CUR_LEVEL,
    CURRENT_LEVEL_ID,
    MODEL_LEVEL_NUMBER,
    SHOW_LEVEL_STORY,
    ShipUpgrade,
    G_MonkeyInfo_Attribute1,

    // The run's values, reset by ResetInGame and not saved.
    BASIC_SCORE,
    LEVEL_TARGET,
    MoneyGolden,
    EnergyCrystal,
    G_MonkeyInfo_NowHp,
    G_NORMAL_ROAD_INDEX,
    enemyIndex,
    isInStory,
}
