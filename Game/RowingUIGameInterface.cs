using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of UIInterface (set on LTUIInterface by ProjectControl and GameControl): the
/// interface's questions answered from the game's own state: the player (PlayerControl and its
/// PlayerAction), the run (Master, GameControl, GameDataManager, AssetManager, GroundManager), the
/// items (ItemManager), the tutorial (TutorialManager), the skills (SkillManage, SkillManager) and
/// the preview scene (PreviewScenes). What this game has not (the runner's rides, sharks, dolphins,
/// fish, toy cards, drivers, relays, buffer and red paper props, shooting levels) answers none:
/// false, 0, nothing, or does nothing.
/// </summary>
public class RowingUIGameInterface : UIInterface
{
    private readonly string m_startTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    private readonly float m_startSeconds = Time.time;
    private bool m_isDoubleCoin = false;
    // When each skill the player cast is ready again (its cdTime after the cast), by skill id.
    private readonly Dictionary<int, float> m_skillReadyTime = new Dictionary<int, float>();

    private static PlayerControl player { get { return PlayerControl.Instance; } }

    public bool getRoleDirection() { return player.IsDirectLeft(); }
    // A run request for this frame (PlayerControl.UpdateEvent clears it), as the held A/D keys make.
    public void roleMoveToRight() { player.holdKeyType = HoldDirKey.Right; }
    public void roleMoveToleLeft() { player.holdKeyType = HoldDirKey.Left; }
    public void roleReleaseAttackSkill() { player.playerAction.CheckDoubleAttack(); }
    public bool roleReleaseSpecialAttack() { return player.playerAction.CheckSpecialAttack(); }
    // The finisher is paid with rage: it is released only with the rage bar full.
    public bool roleReleasePKFinishAttack() { return player.angerPower >= 100f && player.playerAction.CheckPKFinishAttack(); }
    public bool roleReleasePKRoll() { return player.playerAction.UsePKRoll(); }
    public void PlayRoleFailAnim() { player.playerAction.UsePKRoll(); }
    public void Resurrection() { player.Resurrection(); }
    public void addPet() { player.ShowPet(); }
    public int getDistance() { return (int)player.transform.position.z; }

    public bool getIsRowing() { return Master.IsGameRun(); }
    public bool IsGameRunState() { return Master.IsGameRun(); }
    public string getStartTime() { return m_startTime; }
    public string getPlayerRunTime() { return ((int)(Time.time - m_startSeconds)).ToString(); }
    public int getPlayerScore() { return GameDataManager.getVali(G_DataType.BASIC_SCORE, false); }
    public int getSingleRoundCoin() { return GameDataManager.getVali(G_DataType.MoneyGolden, false); }
    public int getPlayerSingleRoundCurrencyWithoutEncode() { return GameDataManager.getVali(G_DataType.EnergyCrystal, false); }
    public float getLoadAssetPercent() { return AssetManager.instance.loadedAssetPercent; }
    public bool isAssetLoading() { return AssetManager.instance.loadedAssetPercent < 1f; }
    public bool isTutorial() { return TutorialManager.instance != null && TutorialManager.instance.IsTutorial; }

    public string getObstacleName()
    {
        Obstacles obstacles = GroundManager.instance.curGround == null ? null : GroundManager.instance.curGround.GetComponent<Obstacles>();
        return obstacles == null ? "" : obstacles.GetObstacleName();
    }

    /// <summary>
    /// Pauses a running game; false when it was not running.
    /// </summary>
    public bool PauseGame()
    {
        if (!Master.IsGameRun())
            return false;
        GameControl.instance.Pause();
        Master.GameState = GameState.Pause;
        return true;
    }

    public void ResumeGame()
    {
        GameControl.instance.Resume();
        Master.GameState = GameState.Running;
    }

    public void SaveGameStateAndPause()
    {
        Master.SetPreState(Master.GameState);
        PauseGame();
    }

    public void ReverseGameState()
    {
        if (!PauseGame())
            ResumeGame();
    }

    /// <summary>
    /// Coins to the player (a negative num takes them).
    /// </summary>
    public void addCoin(int num)
    {
        if (num >= 0)
            ItemManager.instance.AddItem(ItemID.Coin, num);
        else
            ItemManager.instance.UseItem(ItemID.Coin, -num);
    }

    public bool isDoubleCoin() { return m_isDoubleCoin; }
    public void setDoubleCoin(bool bl) { m_isDoubleCoin = bl; }

    public bool UseRoleSkill(int skillID, bool release)
    {
        SkillConfig skill = SkillManager.instance.getSkillAttrsBySkillID(skillID);
        bool used = release && skill != null && UseSkill(skill, 0);
        if (release && !used) Debug.Log("技能" + skillID + "未释放" + (CoolDownLeft(skillID) > 0f ? "：冷却中，还有" + CoolDownLeft(skillID).ToString("0.0") + "秒" : ""));
        return used;
    }

    // The seconds until a skill the player cast is ready again (0 once its cool-down is over, or never cast).
    private float CoolDownLeft(int skillID)
    {
        float ready;
        return m_skillReadyTime.TryGetValue(skillID, out ready) ? Mathf.Max(0f, ready - Time.time) : 0f;
    }

    public bool UseSkill(int skillId, int skillLevel, ref float duration)
    {
        return UseRoleSkill(skillId, true);
    }

    public int getSkillItemId(int skillId)
    {
        SkillConfig skill = SkillManager.instance.getSkillAttrsBySkillID(skillId);
        return skill == null ? -1 : skill.itemID;
    }

    /// <summary>
    /// A skill can be used in a running game, when no skill is on, the player owns it and its cool-down is over.
    /// </summary>
    public bool CanUseSkill(SkillConfig skill, int buttonID)
    {
        return Master.IsGameRun() && !SkillManage.isSkill() && skill.isGet() && CoolDownLeft(skill.skillID) == 0f;
    }

    public bool UseSkill(SkillConfig skill, int buttonID)
    {
        if (!CanUseSkill(skill, buttonID) || !SkillManage.instance.UseSkill((SkillManage.TypeSkill)skill.skillType, false, skill)) return false;
        m_skillReadyTime[skill.skillID] = Time.time + skill.cdTime;
        return true;
    }

    public bool UseSkillPet(SkillConfig skill)
    {
        return Master.IsGameRun() && SkillManage.instance.UseSkill((SkillManage.TypeSkill)skill.skillType, true, skill);
    }

    // The models of the menus: idle states are tagged "Idle" in their animators.
    private static Animator animatorOf(GameObject model)
    {
        return model == null ? null : model.GetComponentInChildren<Animator>();
    }

    public bool IsIdlePlaying(GameObject model)
    {
        Animator animator = animatorOf(model);
        return animator != null && animator.GetCurrentAnimatorStateInfo(0).IsTag("Idle");
    }

    public bool IsIdlePetPlaying(GameObject pet) { return IsIdlePlaying(pet); }
    public bool IsIdleWeaponPlaying(GameObject model) { return IsIdlePlaying(model); }

    public float getIdleTimePlaying(GameObject model)
    {
        Animator animator = animatorOf(model);
        return animator == null ? 0f : animator.GetCurrentAnimatorStateInfo(0).length;
    }

    public void playIdleAni(GameObject obj, int idle)
    {
        Animator animator = animatorOf(obj);
        if (animator != null)
            animator.Play("Idle" + idle);
    }

    /// <summary>
    /// Whether the role model can play with its pet (its animator has a "TouchPet" state).
    /// </summary>
    public bool isTouchPetAvilable(GameObject obj)
    {
        Animator animator = animatorOf(obj);
        return animator != null && animator.HasState(0, Animator.StringToHash("TouchPet"));
    }

    public void PreviewScenes_Show(bool isShow) { PreviewScenes.Show(isShow); }
    public void PreviewScenes_Destroy() { PreviewScenes.DestroyScenes(); }
    public void PreviewScenes_SetLoop(bool isLoop) { PreviewScenes.instance.SetLoop(isLoop); }
    public void PreviewScenes_initRoleSkill(int roleID, int equipmentID, bool isWing, int skillType, bool showGold) { PreviewScenes.instance.initRoleSkill(roleID, equipmentID, isWing, skillType, showGold); }
    public void PreviewScenes_initRole(int roleID, int equipmentID, bool isWing, int skillType, bool showGold) { PreviewScenes.instance.initRole(roleID, equipmentID, isWing, skillType, showGold); }
    public void PreviewScenes_initWeapon(int roleID, int equmentID, bool isWing, bool showGold) { PreviewScenes.instance.initRoleBattle(roleID, equmentID, isWing, showGold); }
    public void PreviewScenes_initPetSkill(int petID, int skillType) { PreviewScenes.instance.initPetSkill(petID, skillType); }
    public void PreviewScenes_initPet(int petID, int skillType) { PreviewScenes.instance.initPet(petID, skillType); }
    public void PreviewScenes_playSkill() { PreviewScenes.instance.RefreshPreviews(); }
    public void PreviewScenes_playPetSkill() { PreviewScenes.instance.RefreshPreviews(); }
    public void PreviewScenes_playWeapon() { PreviewScenes.instance.RefreshPreviews(); }

    // What this game has not.
    public int getPlayerItemDropAdd() { return 0; }
    public void setXiaobaiDistance(int distance) { }
    public bool isPowerUpShark() { return false; }
    public bool isPowerUpDophin() { return false; }
    public int getPowerUpItemNum() { return 0; }
    public int getRideSharkPropNum() { return 0; }
    public int getRideDolphinPropNum() { return 0; }
    public void overCg() { }
    public void createRoadAndRole(bool bl) { }
    public void PlayHumanAnima(GameObject player) { }
    public void playHumanHello(GameObject player) { }
    public int acquiredToyCardDistance { get; set; }
    public Dictionary<int, Item> costItem() { return new Dictionary<int, Item>(); }
    public Item acquiredToyCard { get; set; }
    public int disCheck { get; set; }
    public bool isPre1000 { get; set; }
    public void OnRide() { }
    public float getCurNum() { return 0f; }
    public bool UseProp(FishRewardType type, ref float duration) { return false; }
    public void UseProp(UIPropInfo propInfo) { }
    public void PlayChoiceAnima(int petId) { }
    public void PlayRoleChoiceAnima(int aniId) { }
    public void PlayNeedPetAni() { }
    public float GetSkillCDTime(int petid, int evoLevel) { return 0f; }
    public void UseBufferProp() { }
    public void UseRedPaperProp() { }
    public bool UseDriverSkill(int skillID) { return false; }
    public void OnClickRetreat() { }
    public void setCallsAndDistance(int count, int money) { }
    public int[][] getRankInfo() { return new int[0][]; }
    public bool setRelay(bool bl) { return false; }
    public bool isShoot(int levelType) { return false; }
    public void HidePlayer() { }
    public void initCacheSkill(List<int> skills) { }
}
