using System.Collections.Generic;

/// <summary>
/// Members have no explicit values, so they count up from zero in declaration order. Inserting or
/// reordering one shifts the integer of every member after it, and any stored or compared int would
/// then name a different member.
/// </summary>
public enum TypePos
{
    /// <summary>
    /// None is zero, so default(TypePos) and unassigned TypePos fields read as None.
    /// </summary>
    None,
    封面到选人,
    选人到备战,
    选人到战翅,
    选人到宠物,
    选人到武器,
    游戏到主菜单,
    大地图到主菜单,
    loading到封面,
    PK赛主界面,
    PK赛结算界面
}
/// <summary>
/// An implementing class must supply every member, including both UseSkill overloads and both
/// UseProp overloads. Calls pick an overload by argument types: (int, int, ref float) versus
/// (SkillConfig, int), and (FishRewardType, ref float) versus (UIPropInfo).
/// </summary>
public interface UIInterface
{
    bool getRoleDirection();

    void roleMoveToRight();

    void roleMoveToleLeft();

    void roleReleaseAttackSkill();

    int getPlayerItemDropAdd();

    bool getIsRowing();

    void setXiaobaiDistance(int distance);

    string getStartTime();

    bool isTutorial();

    void addPet();

    int getDistance();

    /// <summary>
    /// 玩家道具使用与释放
    /// </summary>
    /// <param name="skillID">技能Id</param>
    /// <param name="release">是否释放</param>
    /// <returns>成功则返回true</returns>
    bool UseRoleSkill(int skillID,bool release);

    /// <summary>
    /// 是否开启双倍鱼干
    /// </summary>
    bool isDoubleCoin();

    /// <summary>
    /// 是否大鲨鱼道具
    /// </summary>
    bool isPowerUpShark();

    /// <summary>
    /// 是否为牧羊豚道具
    /// </summary>
    bool isPowerUpDophin();

    /// <summary>
    /// 剩余角色装备数量
    /// </summary>
    int getPowerUpItemNum();

    /// <summary>
    /// 大鲨鱼道具数量
    /// </summary>
    int getRideSharkPropNum();

    /// <summary>
    /// 海豚道具数量
    /// </summary>
    int getRideDolphinPropNum();

    void overCg();

    string getObstacleName();

    string getPlayerRunTime();

    int getPlayerScore();

    /// <summary>
    /// 道具使用结束，还原  创建普通角色、宠物、小白【上船】
    /// </summary>
    void createRoadAndRole(bool bl);

    /// <summary>
    /// 游戏中复活 只重置角色和宠物状态，继续游戏。
    /// </summary>
    void Resurrection();

    /// <summary>
    /// 场景资源百分比（异步加载）
    /// </summary>
    float getLoadAssetPercent();

    /// <summary>
    /// 场景资源是否正在加载（异步加载）
    /// </summary>
    bool isAssetLoading();

    /// <summary>
    ///  播放人物动画
    /// </summary>
    void PlayHumanAnima(UnityEngine.GameObject player);

    /// <summary>
    /// ai打招呼
    /// </summary>
    void playHumanHello(UnityEngine.GameObject player);

    /// <summary>
    /// 游戏获得金币  编码之前的
    /// </summary>
    int getSingleRoundCoin();

    /// <summary>
    /// 游戏获得游戏币 编码之前的 
    /// </summary>
    int getPlayerSingleRoundCurrencyWithoutEncode();


    /// <summary>
    /// 增加金币【正数增加 负数减少】
    /// </summary>
    void addCoin(int num);

    /// <summary>
    /// 某些道具使用后获得双倍鱼干
    /// </summary>
    void setDoubleCoin(bool bl);

    /// <summary>
    /// 显示拿到zhiying卡片的距离
    /// </summary>
    int acquiredToyCardDistance { get; set; }

    /// <summary>
    /// 暂时只用到了 玩家被水母蛰了，眩晕后花费道具
    /// </summary>
    Dictionary<int, Item> costItem();

    /// <summary>
    /// 获得 已经拥有的ToyCard
    /// </summary>
    Item acquiredToyCard { get; set; }

    /// <summary>
    /// As get/set properties, both accessors must be implemented, and the UI may write them as well
    /// as read them.
    /// </summary>
    int disCheck { get; set; }

    bool isPre1000 { get; set; }

    void OnRide();

    /// <summary>
    /// 游戏暂停
    /// </summary>
    bool PauseGame();

    float getCurNum();

    /// <summary>
    /// 游戏反转
    /// </summary>
    void ReverseGameState();

    /// <summary>
    /// 游戏存储暂停
    /// </summary>
    void SaveGameStateAndPause();

    /// <summary>
    /// 游戏是否正常运行
    /// </summary>
    bool IsGameRunState();

    /// <summary>
    /// 游戏继续
    /// </summary>
    void ResumeGame();

    /// <summary>
    /// 道具使用
    /// </summary>
    bool UseProp(FishRewardType type, ref float duration);

    /// <summary>
    /// 技能
    /// </summary>
    bool UseSkill(int skillId, int skillLevel, ref float duration);

    /// <summary>
    /// 选择宠物
    /// </summary>
    void PlayChoiceAnima(int petId);

    /// <summary>
    /// 选择角色
    /// </summary>
    void PlayRoleChoiceAnima(int aniId);

    /// <summary>
    /// 无宠物
    /// </summary>
    void PlayNeedPetAni();

    /// <summary>
    /// 技能物品id
    /// </summary>
    int getSkillItemId(int skillId);

    /// <summary>
    /// 获取冷却时间
    /// </summary>
    float GetSkillCDTime(int petid, int evoLevel);

    //翻滚
    void PlayRoleFailAnim();

    //缓冲
    void UseBufferProp();

    //红包
    void UseRedPaperProp();

    //优先级道具-冰冻 眩晕 伤害
    bool UseDriverSkill(int skillID);

    //点击了撤退按钮
    void OnClickRetreat();

    //PK赛结算到翻牌界面 玩家的双方收获
    void setCallsAndDistance(int count, int money);
    /// <summary>
    /// 每一层的起止距离。依次为0层起始距离，0层结束距离，1层起始结束，2层起始结束......n层起始结束
    /// </summary>
    int[][] getRankInfo();

    /// <summary>
    /// 设置图腾技能城堡中继
    /// </summary>
    bool setRelay(bool bl);

    bool IsIdleWeaponPlaying(UnityEngine.GameObject pet);

    bool IsIdlePetPlaying(UnityEngine.GameObject pet);

    float getIdleTimePlaying(UnityEngine.GameObject pet);

    bool IsIdlePlaying(UnityEngine.GameObject pet);

    void playIdleAni(UnityEngine.GameObject obj, int idle);

    bool isTouchPetAvilable(UnityEngine.GameObject obj);

    /// <summary>
    /// This takes the same (SkillConfig, int) pair as the UseSkill overload below, so the same
    /// arguments can be checked here and then passed there.
    /// </summary>
    bool CanUseSkill(SkillConfig skill, int buttonID);

    bool UseSkill(SkillConfig skill, int buttonID);

    bool UseSkillPet(SkillConfig skill);

    /// <summary>
    /// 是否是射击关卡
    /// </summary>
    bool isShoot(int levelType);

    /// <summary>
    ///  装备预览
    /// </summary>
    void PreviewScenes_Show(bool isShow);

    void PreviewScenes_Destroy();

    void PreviewScenes_initRoleSkill(int roleID, int equipmentID, bool isWing, int skillType, bool showGold);

    void PreviewScenes_initPetSkill(int petID, int skillType);

    void PreviewScenes_initRole(int roleID, int equipmentID, bool isWing, int skillType, bool showGold);

    void PreviewScenes_playSkill();

    void PreviewScenes_initPet(int petID, int skillType);

    void PreviewScenes_playPetSkill();

    void PreviewScenes_initWeapon(int roleID, int equmentID, bool isWing, bool showGold);

    void PreviewScenes_playWeapon();
    /// <summary>
    /// 设置循环动画
    /// </summary>
    void PreviewScenes_SetLoop(bool isLoop);

    /// <summary>
    /// 隐藏主角，技能释放
    /// </summary>
    void HidePlayer();

    /// <summary>
    /// Takes a List&lt;int&gt;. A C# list may be empty or hold the same id more than once.
    /// </summary>
    void initCacheSkill(List<int> skills);
    /// <summary>
    /// 使用道具
    /// </summary>
    void UseProp(UIPropInfo propInfo);
    // 主角释放必杀技
    bool roleReleaseSpecialAttack();
    bool roleReleasePKFinishAttack();
    bool roleReleasePKRoll();
}
