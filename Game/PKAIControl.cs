/*
 * Runs the computer-controlled opponent in a one-on-one PK duel. It is a per-frame state machine
 * over PKAIState that chooses moves, attacks, blocks, rolls and skills, and it simulates hurt
 * knockback and airborne arcs inside the camera's screen bounds. init builds the role model and
 * pet and enters 出场. Update then dispatches on the current state, and ActionJudgement, fired on
 * randomized reaction timers, picks the next state through SetState, which resets speeds and
 * forwards the matching action to PKAIAction. Incoming damage arrives through the
 * CheckHurt/OnHurt, CheckPKSkillHurt/OnHurtSkill, OnPKFinishHurt and OnHurtBullet entry points.
 * Each writes curHP, which lives in DataSaveManger, and at zero HP sets PKEND and the player's win
 * flag.
 */
using Chronos;
using UnityEngine;
using System.Collections.Generic;

public class PKAIControl : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so with several instances it points at whichever one woke last.
    /// </summary>
    public static PKAIControl Instance;
    /// <summary>
    /// Probability used in ActionJudgement to choose the defend-back or roll branch, and every 0.2
    /// s during normal hurt to attempt an escape roll.
    /// </summary>
    [HowinInspectorLabel("防御或翻滚概率（0-1）")]
    public float defendRate = 0;
    /// <summary>
    /// Only consulted when the player is farther than nearDistance; on a miss the AI falls through
    /// to ranged attack, stand or defend chances.
    /// </summary>
    [HowinInspectorLabel("向前移动概率（0-1）")]
    public float moveRate = 0.5f;
    /// <summary>
    /// Only consulted when the player is inside nearDistance; a hit picks normal attack 80% of the
    /// time and special attack otherwise (always normal while isStopPKAISkill is set).
    /// </summary>
    [HowinInspectorLabel("进入距离后攻击概率（0-1）")]
    public float attackRate = 0.5f;
    /// <summary>
    /// Rolled inside CanUseSkill on each judgement that reaches the skill check, and only once both
    /// cooldowns have run out.
    /// </summary>
    [HowinInspectorLabel("使用大技能概率（0-1）")]
    public float skillRate = 0.2f;
    /// <summary>
    /// Every reaction interval is drawn uniformly from 0.7× to 1.3× this value, so 0.3 gives waits
    /// of 0.21–0.39 s between decisions.
    /// </summary>
    [HowinInspectorLabel("反应间隔时间")]
    public float reactionDelay = 0.3f;
    /// <summary>
    /// Chance per judgement of starting the finisher, tested only while angerPower sits at exactly
    /// 100.
    /// </summary>
    [HowinInspectorLabel("PK终结技施展概率")]
    public float PKFinishAttackRate = 0.1f;
    /// <summary>
    /// Read only in Awake, where it is squared into sqrtNearDistance; changing it afterwards has no
    /// effect on distance checks.
    /// </summary>
    [HowinInspectorLabel("多远的距离算近距离")]
    public float nearDistance = 2.5f;
    /// <summary>
    /// Target speed for 防御后退; moveSpeed eases toward it through Lerp rather than jumping to it.
    /// </summary>
    [HowinInspectorLabel("后退移动速度")]
    public float defentMoveBackSpeed = 2;
    /// <summary>
    /// Written straight into moveSpeed when 前冲 starts, with no easing.
    /// </summary>
    [HowinInspectorLabel("终结技前冲速度")]
    public float pkFinishRushSpeed = 8;
    /// <summary>
    /// Becomes currentSpeed for the roll, and UpdateRoll applies it directly with no easing.
    /// </summary>
    [HowinInspectorLabel("翻滚速度")]
    public float pkRollSpeed = 12;
    /// <summary>
    /// Normally changed only through SetState; UpdateDefendBack writes it directly once so that
    /// SetState records a different previous state.
    /// </summary>
    [HideInInspector]
    public PKAIState curPKAIState;
    /// <summary>
    /// Set by SetState to the state being left; the roll direction and the hurt-timer reset both
    /// depend on it.
    /// </summary>
    PKAIState prePKAIState;
    /// <summary>
    /// Shared countdown for the stand, move-forward and defend-back states; SetState and
    /// ActionJudgement both reset it to 0.
    /// </summary>
    float timer = 0;
    /// <summary>
    /// Random 0–1 s delay that defend-back waits, counted only while the player is not attacking,
    /// before it makes its next decision.
    /// </summary>
    float defendBackDelayTime = 0;
    /// <summary>
    /// Current reaction interval; stand and move-forward compare timer against it, and defend-back
    /// compares rollTimerInDefend against it.
    /// </summary>
    float reactionTime = 0;
    /// <summary>
    /// Anger meter, 0 to 100, filled in Update; the finisher can only start at the full value.
    /// </summary>
    public float angerPower = 0;

    /// <summary>
    /// Height above the ground during a knockback arc; while it is positive, skills are not chosen
    /// and bullet kills are deferred.
    /// </summary>
    [HowinInspectorHide]
    public float curHeight;
    /// <summary>
    /// Apex of the current knockback, copied from the hit data; a value above 1.5 routes the hit to
    /// the airborne hurt state.
    /// </summary>
    float maxHeight;
    float gravity;
    /// <summary>
    /// Vertical acceleration for the knockback arcs; every hit overwrites it with the attack's or
    /// skill's gravity.
    /// </summary>
    public float hurtGravity = 25f;
    /// <summary>
    /// Length of the hit-stop in normal hurt, counted down in hurt-motion time once the freeze
    /// frame has been reached.
    /// </summary>
    [HowinInspectorLabel("受伤僵直时间")]
    public float freezeTime = 0.35f;
    /// <summary>
    /// Normalized animation time at which normal hurt pauses the animator and pins the pose.
    /// </summary>
    public float freezeNormalTime = 0.2f;

    [HideInInspector]
    public Transform trans;
    public ModelControl modelCtrl;
    /// <summary>
    /// Square of nearDistance, compared against sqrtDis so that distance checks need no square
    /// root.
    /// </summary>
    float sqrtNearDistance;
    [HideInInspector]
    public int aiID;
    [HideInInspector]
    public int aiWeaponId;
    /// <summary>
    /// Root of the instantiated role model; init destroys the previous one before building a new
    /// one.
    /// </summary>
    public GameObject Player;
    [HideInInspector]
    public PKAIModelController aiModelCtrl;

    [HideInInspector]
    public TurnDir turnDir;
    [HideInInspector]
    public PKAIAction aiAction;
    [HideInInspector]
    public float currentSpeed;
    [HowinInspectorLabel("前进移动速度")]
    public float runSpeed;
    /// <summary>
    /// Marker mirrored on its own x axis by TurnRound whenever the body flips.
    /// </summary>
    public Transform ownerArrow;

    /// <summary>
    /// Skill cooldown in seconds; Update clamps it to exactly 0 because CanUseSkill tests for == 0.
    /// </summary>
    [HideInInspector]
    public float skillCdTimer = 0f;
    /// <summary>
    /// Cooldown after init before the first skill can be chosen.
    /// </summary>
    [HowinInspectorLabel("开场技能CD")]
    public float AISkillStartCD = 10;
    float skillStartCDTimer = 0f;

    [HideInInspector]
    public GameObject Pet = null;
    public GameObject PetContainer = null;

    public bool stopAttack = false;
    /// <summary>
    /// Copied from the player in init; it insets the screen edges and half of it gives the AI's
    /// body width in hit tests.
    /// </summary>
    [HideInInspector]
    public float sideOffset = 0;
    /// <summary>
    /// Speed added back to the reversed velocity on a wall bounce during airborne hurt; larger
    /// values make the rebound weaker.
    /// </summary>
    [HowinInspectorLabel("撞墙速度损失")]
    public float lostSpeedx = 18f;
    /// <summary>
    /// True from the moment a hit lands until the hurt recovery finishes or death starts.
    /// </summary>
    [HideInInspector]
    public bool isInHurt = false;

    /// <summary>
    /// Inspector maximum; init copies it into maxHP and curHP.
    /// </summary>
    public int HP;
    /// <summary>
    /// Screen edges inset by sideOffset, recomputed every Update and used for wall bounces and
    /// camera limits.
    /// </summary>
    float leftSide;
    float rightSide;

    /// <summary>
    /// Horizontal knockback distance from the last hit; it is only used when maxHeight is 0 or
    /// accelerate is 0.
    /// </summary>
    float distance;
    /// <summary>
    /// Horizontal deceleration of the knockback; a bounce negates it so that the reversed velocity
    /// decays back toward 0.
    /// </summary>
    float accelerate;
    /// <summary>
    /// Remaining hit-stop time in normal hurt.
    /// </summary>
    float curFreezeTime;
    /// <summary>
    /// Elapsed time in the current hurt arc; the 胜利 state also reuses it as its own timer.
    /// </summary>
    float curTime;
    /// <summary>
    /// Length of the horizontal and rising part of the arc, derived in SetState.
    /// </summary>
    float totalTime;
    /// <summary>
    /// Time from the hit to the apex; airborne hurt switches to the falling animation once it has
    /// passed.
    /// </summary>
    float upTime;

    /// <summary>
    /// True once the hurt animation has been frozen on its keyframe, which stops the freeze from
    /// being applied twice.
    /// </summary>
    bool isFreezeKeyframe;
    /// <summary>
    /// Unit z direction pointing away from the player, captured when the hurt state begins.
    /// </summary>
    Vector3 curHurtForward;
    /// <summary>
    /// Current vertical speed of the arc, positive upward while rising.
    /// </summary>
    float hurtStartSpeed;
    /// <summary>
    /// Current horizontal speed along curHurtForward.
    /// </summary>
    float hurtInitVelocity;
    /// <summary>
    /// Lets the fall phase zero the vertical speed once, on its first frame.
    /// </summary>
    bool isInAir;
    bool isDownAnimPlayed;
    /// <summary>
    /// True when the player stands at the larger z, so the AI is pushed toward the left edge and
    /// bounces off leftSide.
    /// </summary>
    bool isHurtLeft;

    /// <summary>
    /// +1 rolls toward the facing direction and -1 rolls away from it; see SetState.
    /// </summary>
    int rollDir;
    [HowinInspectorLabel("攻击力")]
    public float attack;
    [HowinInspectorLabel("防御力")]
    public float defend;
    /// <summary>
    /// Fraction of incoming damage actually taken, derived from defend in init.
    /// </summary>
    [HideInInspector]
    public float hurtPercent = 0;
    [HowinInspectorLabel("暴击概率")]
    public float critRate;
    [HowinInspectorLabel("暴击系数")]
    public float critMultiple;
    /// <summary>
    /// Set by every SetState and cleared at the top of Update, so hits checked later in the same
    /// frame as a state change are rejected.
    /// </summary>
    [HideInInspector]
    public bool stateFrameProtect = false;
    /// <summary>
    /// Clock whose localTimeScale SetState restores to 1 on every transition.
    /// </summary>
    [HideInInspector]
    public GlobalClock AIAttackEffectGlobalClock;

    /// <summary>
    /// Accumulates time during normal hurt; each 0.2 s it triggers one escape-roll roll.
    /// </summary>
    float normalHurtTimer = 0;

    /// <summary>
    /// Lerp factor per second for easing moveSpeed; with 5 and a 0.02 s frame, each frame closes
    /// 10% of the gap.
    /// </summary>
    [HowinInspectorLabel("缓动速率")]
    public float moveDamp = 5;
    /// <summary>
    /// Eased speed actually applied to movement, reset to 0 by every SetState.
    /// </summary>
    [HideInInspector]
    public float moveSpeed = 0;
    public bool hasWin = false;
    [HideInInspector]
    public bool isBeSkillHurting = false;
    //AI技能相关
    int skillId;
    /// <summary>
    /// Role attributes, skill config and level are chosen once in SetConfig and then reused for
    /// every skill cast.
    /// </summary>
    RoleAttr roleAttr;
    SkillConfig skillCfg;
    int skillLevel;
    /// <summary>
    /// Cooldown between rolls; rolls are allowed only when it is exactly 0, so Update clamps it to
    /// 0.
    /// </summary>
    [HideInInspector]
    public float rollDelayTimer = 0f;
    public Collider col;
    public PetControl pkPetCtrl;
    /// <summary>
    /// Three weighted skill slots from the config, read in order in SetConfig.
    /// </summary>
    PKAISkillRandom[] skillRandoms;

    /// <summary>
    /// Latches true once the roll animation tag has been seen, so that leaving the tag can be
    /// detected as the end of the roll.
    /// </summary>
    bool isRoll = false;
    [HideInInspector]
    public bool isHavePet = false;
    int petId;
    /// <summary>
    /// Squared distance to the player, refreshed every Update before any decision is made.
    /// </summary>
    float sqrtDis;
    /// <summary>
    /// Separate timer for the periodic roll chance while backing off.
    /// </summary>
    float rollTimerInDefend = 0;
    /// <summary>
    /// Bounds computed by PositionFix on each call.
    /// </summary>
    float minZValue;
    float maxZValue;
    /// <summary>
    /// Player attack span along z and the AI's body span, filled by CheckHurt for the overlap test.
    /// </summary>
    float minAtkX = 0;
    float maxAtkX = 0;
    float minAtkXE = 0;
    float maxAtkXE = 0;

    /// <summary>
    /// Scratch vector reused for read-modify-write of the position.
    /// </summary>
    Vector3 tempPos;
    float tempAnimatorSpeed;

    /// <summary>
    /// Position saved just before a skill cast, so ResetPlayerPosBeforeSkill can return the AI
    /// there.
    /// </summary>
    Vector3 skillStartPos;

    /// <summary>
    /// Cache of skill knockback components, keyed by skill type name.
    /// </summary>
    Dictionary<string, SkillEnemyData> skillEnemyDataDict = new Dictionary<string, SkillEnemyData>();
    SkillBase m_skillbase;

    /// <summary>
    /// Set when ActionJudgement starts a skill; while it is true, SeekPlayer is skipped and
    /// CheckHurt and OnHurtBullet ignore hits.
    /// </summary>
    [HideInInspector]
    public bool isPKSkilling = false;
    /// <summary>
    /// Caches components and squared distances; it must run before init, which relies on aiAction.
    /// </summary>
    void Awake()
    {
        angerPower = 0;
        trans = transform;
        // Squared once here, so later edits to nearDistance are not picked up.
        sqrtNearDistance = nearDistance * nearDistance;
        Instance = this;
        aiAction = GetComponent<PKAIAction>();
        isBeSkillHurting = false;
        col = GetComponent<Collider>();
    }

    [HideInInspector]
    public bool isWinState = false;
    [HideInInspector]
    public Vector3 PKFinishHurtPos;
    [HideInInspector]
    public Vector3 PKFinishHurtScale;
    [HideInInspector]
    public int beAttackedKeyId;

    /// <summary>
    /// Resets per-match state, loads stats, builds the role model and its controller, and enters
    /// the intro state. The model must exist before aiModelCtrl is added, and aiAction.Init must
    /// run before SetState(出场) so that the intro action can start.
    /// </summary>
    public void init(int playerId, int PKWeaponId, bool hasWing, bool hasSkin, int petId)
    {
        // The player's margin is copied so that both fighters use the same screen insets and body
        // width.
        sideOffset = PlayerControl.Instance.sideOffset;
        skillStartCDTimer = AISkillStartCD;
        rollDelayTimer = 0;
        isBeSkillHurting = false;
        hasWin = false;
        attackEnd = false;

        aiID = playerId;
        aiWeaponId = PKWeaponId;
        this.petId = petId;
        // maxHP is set before curHP because the curHP setter caps values at maxHP.
        maxHP = HP;
        curHP = HP;
        
        skillCdTimer = 0;

        angerPower = 0;

        // Goes through the TempAttack property, so the backing field stores the offset form of 0.
        TempAttack = 0;
        if(GameHelper.isGame)
        {
            critRate = DataSaveManger.instance.GetValf(GameData_Type.PKCritRate);
            critMultiple = DataSaveManger.instance.GetValf(GameData_Type.PKCritValue);
            attack = DataSaveManger.instance.GetVal(GameData_Type.PKAttack);
            defend = DataSaveManger.instance.GetVal(GameData_Type.PKDefend);
            // Damage fraction falls with the square root of defend; for example, defend 25 with a
            // transform value of 100 gives 1 − 0.5 = 0.5, so half of each hit is taken.
            hurtPercent = 1f - Mathf.Sqrt(defend / GameControl.instance.PKDefendTransValue);
        }

        // Model data and resources are numbered from 1, so role 0 loads PlayerModelData_1.
        modelCtrl.playerID = aiID + 1;
        ModelControlData modelCtrlData = XMLReader<ModelControlData>.ImportXMLDataInPlayingMode("data/PlayerModelData_" + modelCtrl.playerID);
        if (modelCtrlData != null)
        {
            modelCtrlData.Deserialize(modelCtrl);
        }

        if (Singleton<Timekeeper>.instance != null)
        {
            // Stays null when no Timekeeper exists; SetState checks for null before touching it.
            AIAttackEffectGlobalClock = Singleton<Timekeeper>.instance.Clock("AIAttackEffect");
        }
        // The old model is destroyed so that re-running init, including the fallback call below,
        // does not stack models.
        if (Player != null)
        {
            Destroy(Player);
            Player = null;
        }
        GameModelHelper gameModelHelper = null;
        // Outside the game, or when no helper is found, the model is assembled from the Resources
        // prefab and body instead.
        if (GameHelper.isGame)
            gameModelHelper = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Role);
        if (gameModelHelper == null)
        {
            Player = Instantiate(Resources.Load("Players/Prefab/PlayerPrefab", typeof(GameObject))) as GameObject;
            var bodyModel = Instantiate(Resources.Load("Players/Model/Player_" + (aiID + 1), typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
            // The body is parented with an identity local transform so it sits exactly at the
            // prefab root.
            bodyModel.transform.parent = Player.transform;
            bodyModel.transform.localPosition = Vector3.zero;
            bodyModel.transform.localRotation = Quaternion.identity;
            bodyModel.transform.localScale = Vector3.one;
        }
        else
        {
            // When model loading fails, init runs again with the default role (0), its model data
            // included, as ShipsControl.createPlayer does; only if that also fails are aiModelCtrl,
            // turnDir, the action state and the pet left not set up.
            ModelInfoItem item = gameModelHelper.loadModle(aiID < Constant.ROLE_ID_FIX ? aiID + Constant.ROLE_ID_FIX : aiID);
            if (item.modelObj == null)
            {
                HowinLog.Error("人物模型加载失败！！！");
                if (UIManager.instance != null)
                    UIManager.instance.showAlertTip("当前选择角色发生错误，使用默认角色进行游戏！");
                // The playerId check ends the recursion: if the default role fails too, init
                // returns without a second retry.
                if (playerId != 0)
                    init(0, PKWeaponId, hasWing, hasSkin, petId);
                return;
            }
            Player = item.modelObj;
        }

        // The model is placed under modelCtrl with an identity local transform, so flips of
        // trans.localScale mirror it too.
        Player.transform.parent = modelCtrl.transform;
        Player.transform.localPosition = Vector3.zero;
        Player.transform.localRotation = Quaternion.identity;
        Player.transform.localScale = Vector3.one;

        var curAIModel = Player.GetComponent<PlayerModelController>();
        // DestroyImmediate removes the player controller at once rather than at frame end, before
        // the AI controller is added to the same object.
        DestroyImmediate(curAIModel);

        aiModelCtrl = Player.AddComponent<PKAIModelController>();
        if (aiModelCtrl != null)
        {
            aiModelCtrl.init();
            aiModelCtrl.LoadAndShowEffect(aiID);
            aiModelCtrl.ChangeAnimatorController(aiID);
            aiModelCtrl.PutOnWeapon(PKWeaponId);
            aiModelCtrl.ShowGoldDress(hasSkin);
            if (GameHelper.isGame)
                aiModelCtrl.isWingShow = DataController.instance.GetWingStatus();
            aiModelCtrl.ShowWing(hasWing);
            aiModelCtrl.SetPlayerId(aiID);

            //设置武器ID
            aiModelCtrl.SetInteger("weaponId", PKWeaponId);
        }

        // Starts facing Left without calling TurnRound, so the current scale is taken as the
        // left-facing pose.
        turnDir = TurnDir.Left;
        aiAction.Init();
        SetState(PKAIState.出场);
        // -1 ensures the first melee key id received is never mistaken for a repeat hit.
        beAttackedKeyId = -1;

        //宠物
        createPet();

        // The pet stays hidden during the intro; Update shows it when 出场 finishes.
        HidePet();

    }

    /// <summary>
    /// Replaces any previous pet with the one for petId and attaches it under PetContainer. It sets
    /// isHavePet only once the pet is fully wired, so every failure path leaves it false and the
    /// container hidden.
    /// </summary>
    void createPet()
    {
        isHavePet = false;
        if (Pet != null)
        {
            Destroy(Pet);
            Pet = null;
        }
        //没有宠物
        if (petId < 0)
        {
            // A negative petId means no pet for this match.
            PetContainer.SetActive(false);
        }
        //有宠物
        else
        {
            GameModelHelper gameModelHelper = null;
            if (GameHelper.isGame) gameModelHelper = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Pet);
            if (gameModelHelper == null)
            {
                Pet = Instantiate(Resources.Load("Pets/Prefab/PetPrefab", typeof(GameObject))) as GameObject;
                var bodyModel = Instantiate(Resources.Load("Pets/Model/Pet_" + (petId + 1), typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
                bodyModel.transform.parent = Pet.transform;
                bodyModel.transform.localPosition = Vector3.zero;
                bodyModel.transform.localRotation = Quaternion.identity;
                bodyModel.transform.localScale = Vector3.one;
            }
            else
            {
                // Pet ids below PET_ID_FIX are offset by it, the same way role ids are offset in
                // init.
                ModelInfoItem item = gameModelHelper.loadModle(petId < Constant.PET_ID_FIX ? petId + Constant.PET_ID_FIX : petId);
                if (item.modelObj == null)
                {
                    PetContainer.SetActive(false);
                    return;
                }
                Pet = item.modelObj;
            }
            // Covers the Resources path, where Instantiate of a missing prefab leaves Pet null.
            if (Pet)
            {
                PetContainer.SetActive(true);

                Pet.transform.parent = PetContainer.transform;
                Pet.transform.localPosition = Vector3.zero;
                Pet.transform.localRotation = Quaternion.identity;
                Pet.transform.localScale = Vector3.one;
                
                // The skin and init are applied only if the model has a PetModelController;
                // pkPetCtrl.Init runs either way.
                pkPetCtrl.petModelCtrl = Pet.GetComponent<PetModelController>();
                if(pkPetCtrl.petModelCtrl != null)
                {
                    pkPetCtrl.petModelCtrl.init();
                    if (GameHelper.isGame)   pkPetCtrl.petModelCtrl.ChangeSkin(DataSaveManger.instance.GetVal(GameData_Type.PetSkin));
                }

                pkPetCtrl.Init(petId);
                isHavePet = true;

                Pet.SetActive(true);
                if (GameControl.instance.isPKMode)
                {
                    // In PK mode the pet is moved to the Player layer along with its children.
                    HowinMonoUtil.SetLayer(Pet, LayerMask.NameToLayer("Player"));
                }
            }
            else
            {
                PetContainer.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Per-frame driver: clears frame protection, updates timers, anger and screen bounds,
    /// dispatches on curPKAIState, and finally turns to face the player unless the AI is locked in
    /// an action.
    /// </summary>
    void Update()
    {
        // Cleared first so that only a SetState made during this frame protects against hits.
        stateFrameProtect = false;
        if (PlayerControl.Instance.trans == null) return;

        if (Master.GameState != GameState.Running) return;

        // The collider is enabled only while the player's PK skill is running, so outside skills
        // it stays off.
        if (PlayerControl.Instance.IsPKSkilling())
        {
            col.enabled = true;
        }
        else col.enabled = false;
        sqrtDis = Vector3.SqrMagnitude(PlayerControl.Instance.trans.position - trans.position);

        UpdateCameraLimit();

        // Clamped to exactly 0 because roll checks compare rollDelayTimer == 0f.
        if (rollDelayTimer > 0)
        {
            rollDelayTimer -= Time.deltaTime;
            if (rollDelayTimer <= 0)
            {
                rollDelayTimer = 0;
            }
        }

        leftSide = CameraFollow.Instance.leftScreenSide + sideOffset;
        rightSide = CameraFollow.Instance.rightScreenSide - sideOffset;

        if (isHavePet)
        {
            // The pet is limited by the raw screen edges, without this AI's sideOffset inset.
            pkPetCtrl.SetPetLimited(CameraFollow.Instance.leftScreenSide, CameraFollow.Instance.rightScreenSide);
        }
        //更新怒气  6秒内
        if (!TutorialManager.instance.isTutorial && PlayerControl.Instance.isPKStartGame && !GameControl.instance.isStopPKAISkill)
        {
            // Base gain is 10/6 ≈ 1.67 per second, scaled by 1.5 − 0.5·(curHP/maxHP): at full HP
            // 100 takes 60 s, and at half HP the rate is ×1.25, so it takes 48 s.
            angerPower += Time.deltaTime * 10 / 6 * (1 + ((-0.5f * ((float)curHP / (float)maxHP)) + 0.5f));
        }

        // Clamping to exactly 100 lets ActionJudgement's equality test for the finisher succeed.
        if (angerPower > 100f)
            angerPower = 100f;

        // Clamped to exactly 0 because CanUseSkill requires skillCdTimer == 0f.
        if (skillCdTimer > 0)
        {
            skillCdTimer -= Time.deltaTime;
            if (skillCdTimer < 0)
            {
                skillCdTimer = 0;
            }
        }

        if (skillStartCDTimer > 0)
        {
            skillStartCDTimer -= Time.deltaTime;
            if (skillStartCDTimer < 0)
            {
                skillStartCDTimer = 0;
            }
        }


        switch (curPKAIState)
        {
            case PKAIState.出场:
                // The intro ends when its animation has run past normalized time 1.
                if (aiModelCtrl.aniControl.GetCurrentStateNormalTime() > 1)
                {
                    SetState(PKAIState.站立);
                    //视觉对象下移
                    tempPos = trans.position;
                    // The AI is moved 2 units along z when the intro ends, and the pet is
                    // re-placed relative to the new z.
                    tempPos.z += 2;
                    trans.position = tempPos;
                    aiModelCtrl.aniControl.animator.Play("Stand");
                    ShowPet();
                    if (isHavePet)
                    {
                        pkPetCtrl.ResetPosZ(tempPos.z - pkPetCtrl.runTargetOffset);
                    }
                }
                break;
            case PKAIState.防御后退:
                UpdateDefendBack();
                break;
            case PKAIState.技能攻击:
                UpdateSkill();
                break;
            case PKAIState.前移:
                UpdateMoveForward();
                break;
            case PKAIState.普通攻击:
                aiAction.UpdateAttack();
                break;
            case PKAIState.受伤:
                UpdateNormalHurt();
                break;
            case PKAIState.受伤浮空:
                UpdateFlyHurt();
                break;
            case PKAIState.站立:
                UpdateStand();
                break;
            case PKAIState.特殊攻击:
                aiAction.UpdateSpecialAttack();
                break;

            case PKAIState.翻滚:
                UpdateRoll();
                break;
            case PKAIState.PK终结技受伤:
                // PK finish hurt ends when the rise animation completes; recovery then goes to
                // stand 10% of the time and to defend-back otherwise.
                if (aiModelCtrl.aniControl.IsName(aiAction.riseAnimName) &&
                    aiModelCtrl.aniControl.GetCurrentStateNormalTime() >= 1)
                {
                    var temp = UnityEngine.Random.Range(0f, 1f);
                    if (temp < 0.1f)
                    {
                        SetState(PKAIState.站立);
                    }
                    else
                    {
                        SetState(PKAIState.防御后退);
                    }
                }
                break;
            case PKAIState.PK终结技起手:
                aiAction.UpdatePKFinishStart();
                break;
            case PKAIState.PK终结技前冲:
                aiAction.UpdatePKFinishRush();
                break;
            case PKAIState.PK终结技施展:
                aiAction.UpdatePKFinishAction();
                break;
            case PKAIState.胜利:
                curTime += Time.deltaTime;
                // After 4 s of victory the result panel is shown in game, and curTime goes back to
                // 0.
                if (curTime >= 4)
                {
                    curTime = 0;
                    if(GameHelper.isGame)
                        PKResultPanel.Show();
                }
                break;
        }
        // Facing is re-evaluated only when the AI is not attacking, rolling, skilling, or playing
        // the player's finisher or skill, so those actions keep their direction.
        if (!aiAction.IsAttackState() && !IsRoll() && !PlayerControl.Instance.playerAction.IsPKFinishHurt() && !IsPKSkilling() && !PlayerControl.Instance.IsPKSkilling())
        {
            SeekPlayer();
        }        
    }

    /// <summary>
    /// Moves the AI during the roll animation and returns to stand when the roll ends. It clamps
    /// only to the screen edges, not with PositionFix, so the AI can roll past the player.
    /// </summary>
    void UpdateRoll()
    {
        var isRollState = aiModelCtrl.aniControl.IsTag("PKRoll");
        // Latched because the state is entered before the animator may show the roll tag; see
        // SetState.
        if (!isRoll)
        {
            isRoll = isRollState;
        }
        // Movement stops after 75% of the roll animation so the recovery frames play in place.
        if (isRollState && aiModelCtrl.aniControl.GetCurrentStateNormalTime() < 0.75f)
        {
            // GetForwardDirect is -forward when facing Left, so both branches move rollDir ×
            // facing direction: +1 rolls ahead and -1 rolls back.
            if (turnDir == TurnDir.Left)
            {
                trans.position += (-rollDir) * trans.forward * Time.deltaTime * currentSpeed;
            }
            else
            {
                trans.position += rollDir * trans.forward * Time.deltaTime * currentSpeed;
            }
            tempPos = trans.position;
            tempPos.z = Mathf.Clamp(tempPos.z, CameraFollow.Instance.leftScreenSide + sideOffset, CameraFollow.Instance.rightScreenSide - sideOffset);
            trans.position = tempPos;
        }
        // The roll ends either when the tag is left after having been seen, or when the roll clip
        // passes normalized time 1.
        if ((isRoll && isRollState == false) ||
           (isRollState && aiModelCtrl.aniControl.GetCurrentStateNormalTime() > 1))
        {
            // Facing is updated before PositionFix so that the clamp uses the side the AI ends on
            // after passing the player.
            SeekPlayer();
            tempPos = trans.position;
            tempPos = PositionFix(tempPos);
            trans.position = tempPos;
            aiModelCtrl.SetAnimatorSpeed(1);
            SetState(PKAIState.站立);
        }
    }

    /// <summary>
    /// Clamps pos.z so that the AI stays on its facing side of the player and inside the screen.
    /// The allowed range stops short of the player by both sideOffsets minus pkAiOffset; during a
    /// player roll only the screen edges apply. For example, facing Right with the player at z 10,
    /// offsets 0.5 each and pkAiOffset 0.2, the maximum is 9.2.
    /// </summary>
    public Vector3 PositionFix(Vector3 pos)
    {
        if (turnDir == TurnDir.Right)
        {
            minZValue = CameraFollow.Instance.leftScreenSide + sideOffset;
            if (PlayerControl.Instance.playerAction.IsRoll())
            {
                maxZValue = (CameraFollow.Instance.rightScreenSide - sideOffset);
            }
            else
            {
                maxZValue = Mathf.Clamp(PlayerControl.Instance.trans.position.z - PlayerControl.Instance.sideOffset - sideOffset + PlayerControl.Instance.pkAiOffset,
                    CameraFollow.Instance.leftScreenSide + sideOffset, (CameraFollow.Instance.rightScreenSide - sideOffset));
            }
            // When the player is pinned near an edge the range can collapse, and the AI is then
            // placed at the screen-side bound.
            if (minZValue < maxZValue)
            {
                pos.z = Mathf.Clamp(pos.z, minZValue, maxZValue);
            }
            else
            {
                pos.z = minZValue;
            }
        }
        else
        {
            if (PlayerControl.Instance.playerAction.IsRoll())
            {
                minZValue = CameraFollow.Instance.leftScreenSide + sideOffset;
            }
            else
            {
                minZValue = Mathf.Clamp(PlayerControl.Instance.trans.position.z + PlayerControl.Instance.sideOffset + sideOffset - PlayerControl.Instance.pkAiOffset,
                    CameraFollow.Instance.leftScreenSide + sideOffset, (CameraFollow.Instance.rightScreenSide - sideOffset));
            }
            maxZValue = (CameraFollow.Instance.rightScreenSide - sideOffset);
            if (minZValue < maxZValue)
            {
                pos.z = Mathf.Clamp(pos.z, minZValue, maxZValue);
            }
            else
            {
                pos.z = maxZValue;
            }
        }
        return pos;
    }

    /// <summary>
    /// Waits a random reaction interval and, once the match has started, makes the next decision.
    /// </summary>
    void UpdateStand()
    {
        timer += Time.deltaTime;
        if (timer >= reactionTime && PlayerControl.Instance.isPKStartGame)
        {
            timer = 0;
            // A new interval is drawn on each decision, so stand timing varies between 0.7× and
            // 1.3× reactionDelay.
            reactionTime = UnityEngine.Random.Range(reactionDelay * 0.7f, reactionDelay * 1.3f);
            ActionJudgement();
        }
    }

    /// <summary>
    /// Editor gizmos: green spheres mark the screen sides, red spheres the camera limits, and blue
    /// the camera target, all at the AI's height.
    /// </summary>
    void OnDrawGizmos() 
    {
        if (trans != null)
        {

            Gizmos.color = Color.green;
            Vector3 pos1 = trans.position;
            Vector3 pos2 = trans.position;
            pos1.z = CameraFollow.Instance.leftScreenSide;
            pos2.z = CameraFollow.Instance.rightScreenSide;
            Gizmos.DrawSphere(pos1, 0.1f);
            Gizmos.DrawSphere(pos2, 0.1f);

            pos1.z = CameraFollow.Instance.leftLimited;
            pos2.z = CameraFollow.Instance.rightLimited;
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(pos1, 0.1f);
            Gizmos.DrawSphere(pos2, 0.1f);

            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(CameraFollow.Instance.target.position, 0.1f);
        }
    }

    /// <summary>
    /// Adjusts the camera's scroll limits from the fighters' positions. Facing Left means the AI is
    /// on the larger-z side: if the AI is within 0.1 of the right screen side, the upper limit is
    /// set to the AI's z (at most the ground end), and if the player is within 0.1 of the left
    /// side, the lower limit is set to the player's z (at least the ground start). Otherwise the
    /// full ground range is used. Facing Right mirrors this.
    /// </summary>
    void UpdateCameraLimit()
    {
        if (turnDir == TurnDir.Left)
        {
            if ((rightSide - trans.position.z) <= 0.1f)
            {
                CameraFollow.Instance.SetCameraLimited(CameraFollow.Instance.transform.position.z, Mathf.Min(trans.position.z, GroundManager.instance.EndPoint().z));
            }
            else if ((PlayerControl.Instance.trans.position.z - leftSide) <= 0.1f)
            {
                CameraFollow.Instance.SetCameraLimited(Mathf.Max(PlayerControl.Instance.trans.position.z, GroundManager.instance.StartPoint().z), CameraFollow.Instance.transform.position.z);
            }
            else
            {
                CameraFollow.Instance.SetCameraLimited(GroundManager.instance.StartPoint().z, GroundManager.instance.EndPoint().z);
            }
        }
        else
        {
            if ((trans.position.z - leftSide) <= 0.1f)
            {
                CameraFollow.Instance.SetCameraLimited(Mathf.Max(trans.position.z, GroundManager.instance.StartPoint().z), CameraFollow.Instance.transform.position.z);
            }
            else if ((rightSide - PlayerControl.Instance.trans.position.z) <= 0.1f)
            {
                CameraFollow.Instance.SetCameraLimited(CameraFollow.Instance.transform.position.z, Mathf.Min(PlayerControl.Instance.trans.position.z, GroundManager.instance.EndPoint().z));
            }
            else
            {
                CameraFollow.Instance.SetCameraLimited(GroundManager.instance.StartPoint().z, GroundManager.instance.EndPoint().z);
            }
        }
    }

    /// <summary>
    /// Airborne knockback in three phases. First it flies along the precomputed arc until
    /// totalTime, bouncing off the screen sides. Then it falls any remaining height. Then it waits
    /// for the stand-up animation before recovering to stand (10%) or defend-back. Death is entered
    /// on landing when HP is 0.
    /// </summary>
    void UpdateFlyHurt()
    {
        if (curTime < totalTime)
        {
            float tempTime;
            // The step is clipped so that the arc never integrates past totalTime.
            if (curTime + Time.deltaTime <= totalTime)
            {
                tempTime = Time.deltaTime;
            }
            else
            {
                tempTime = totalTime - curTime;
            }

            curTime += Time.deltaTime;

            if (maxHeight > 0)
            {
                // The falling animation starts once the apex time has passed.
                if (isDownAnimPlayed == false && curTime >= upTime)
                {
                    isDownAnimPlayed = true;
                    aiAction.SetState(AIActionState.HurtFlyFall);
                }

                // Exact constant-acceleration step s = v·t − ½·g·t², followed by the matching
                // velocity update.
                float tempHeight = hurtStartSpeed * tempTime - 0.5f * hurtGravity * tempTime * tempTime;
                hurtStartSpeed -= hurtGravity * tempTime;
                // Reaching the ground early ends the arc: the height is zeroed and curTime jumps
                // to totalTime.
                if (curHeight + tempHeight < 0)
                {
                    tempHeight = -curHeight;
                    curTime = totalTime;
                    curHeight = 0;

                    if (curHP > 0)
                    {
                        aiModelCtrl.aniControl.Play(aiAction.hurtFlyStandAnimName);
                    }
                    else
                    {
                        isInHurt = false;
                        SetState(PKAIState.死亡, 1);
                    }
                }
                else
                {
                    curHeight += tempHeight;
                }

                trans.position += Vector3.up * tempHeight;
                // With deceleration the slide slows to a stop; with 0 it moves at constant speed
                // along the push direction.
                if (accelerate != 0f)
                {
                    float temp = hurtInitVelocity * tempTime - 0.5f * accelerate * tempTime * tempTime;
                    hurtInitVelocity -= accelerate * tempTime;
                    trans.position += curHurtForward * temp;
                }
                else if (accelerate == 0f)
                {
                    trans.position += curHurtForward * tempTime * hurtInitVelocity;
                }
            }
            else if (distance > 0)
            {
                float temp = hurtInitVelocity * tempTime - 0.5f * accelerate * tempTime * tempTime;
                hurtInitVelocity -= accelerate * tempTime;
                trans.position += curHurtForward * temp;
            }
            
            // On hitting a side, the position is pulled back along curHurtForward onto the edge.
            // The dot product is the z change per unit of travel, so dividing the overshoot by it
            // gives the distance to undo.
            if (isHurtLeft)
            {
                if (trans.position.z <= leftSide)
                {
                    float temp = Vector3.Dot(Vector3.back, curHurtForward);
                    if (temp != 0)
                    {
                        float vec = (leftSide - trans.position.z) / temp;
                        trans.position -= curHurtForward * vec;
                    }

                    isHurtLeft = false;
                    // The bounce reverses speed and removes lostSpeedx, capped at 0. With a speed
                    // of 20 and 18 lost it rebounds at -2; a speed of 10 gives 8, which is capped
                    // to 0 and means no rebound. Negating accelerate makes the reversed speed
                    // decay, totalTime becomes its stopping time, and zero vertical speed starts a
                    // free fall.
                    hurtInitVelocity = -hurtInitVelocity + lostSpeedx;
                    if (hurtInitVelocity > 0)
                        hurtInitVelocity = 0;
                    accelerate = -accelerate;
                    totalTime = Mathf.Abs(hurtInitVelocity / accelerate);
                    curTime = 0;
                    hurtStartSpeed = 0;

                    isDownAnimPlayed = true;
                    aiAction.SetState(AIActionState.HurtFlyFall);
                }
            }
            else
            {
                if (trans.position.z >= rightSide)
                {
                    float temp = Vector3.Dot(Vector3.forward, curHurtForward);
                    if (temp != 0)
                    {
                        float vec = (trans.position.z - rightSide) / temp;
                        trans.position -= curHurtForward * vec;
                    }

                    // Flipping the side means the next bounce is checked against the opposite
                    // edge.
                    isHurtLeft = true;

                    hurtInitVelocity = -hurtInitVelocity + lostSpeedx;
                    if (hurtInitVelocity > 0)
                        hurtInitVelocity = 0;
                    accelerate = -accelerate;
                    totalTime = Mathf.Abs(hurtInitVelocity / accelerate);
                    curTime = 0;
                    hurtStartSpeed = 0;

                    isDownAnimPlayed = true;
                    aiAction.SetState(AIActionState.HurtFlyFall);
                }
            }
        }
        else if (curHeight > 0)
        {
            // Vertical speed is reset once, so the fall after the arc starts from rest.
            if (isInAir)
            {
                isInAir = false;
                hurtStartSpeed = 0;
            }

            // Falling step s = v·t + ½·g·t², clamped so the AI never goes below the ground.
            float tempHeight = hurtStartSpeed * Time.deltaTime + 0.5f * hurtGravity * Time.deltaTime * Time.deltaTime;
            hurtStartSpeed += hurtGravity * Time.deltaTime;

            if ((curHeight - tempHeight) >= 0)
            {
                curHeight -= tempHeight;
            }
            else
            {
                tempHeight = curHeight;
                curHeight = 0;
            }
            trans.position -= Vector3.up * tempHeight;

            if (curHeight <= 0)
            {
                if (curHP > 0)
                {
                    aiModelCtrl.aniControl.Play(aiAction.hurtFlyStandAnimName);
                }
                else
                {
                    isInHurt = false;
                    SetState(PKAIState.死亡, 1);
                }
            }
        }
        else if (aiModelCtrl.aniControl.IsName(aiAction.hurtFlyStandAnimName))
        {
            if (!(curHP > 0))
            {
                isInHurt = false;
                SetState(PKAIState.死亡, 1);
            }
            else if (aiModelCtrl.aniControl.GetCurrentStateNormalTime() >= 1)
            {
                isInHurt = false;
                if (UnityEngine.Random.Range(0f, 1f) < 0.1f)
                {
                    SetState(PKAIState.站立);
                }
                else
                {
                    SetState(PKAIState.防御后退);
                }
            }
        }

        // Runs every frame so that no phase can push the AI past the player or off screen.
        tempPos = trans.position;
        tempPos = PositionFix(tempPos);
        trans.position = tempPos;
    }
   
    float hurtMotionSpeed;
    /// <summary>
    /// Normal hurt: an optional short arc or slide with a hit-stop freeze, all scaled by
    /// hurtMotionSpeed. Afterwards it recovers to stand, or to a counterattack in the tutorial, or
    /// hands the death animation to PKAIAction. While the hurt plays it may escape by rolling.
    /// </summary>
    void UpdateNormalHurt()
    {
        var tempTime = Time.deltaTime * hurtMotionSpeed;
        if (curFreezeTime > 0)
        {
            if (isFreezeKeyframe == false)
            {
                // The freeze is applied once, when the Hurt clip reaches freezeNormalTime; the
                // pose is pinned at that time while paused.
                if (aiModelCtrl.aniControl.IsTag("Hurt") && aiModelCtrl.aniControl.GetCurrentStateNormalTime() >= freezeNormalTime)
                {
                    isFreezeKeyframe = true;
                    aiModelCtrl.aniControl.FreezePauseAnimator();
                    aiModelCtrl.aniControl.SetAnimAtTime(freezeNormalTime);
                }
            }
            else
            {
                // The freeze counts down in hurt-motion time and resumes the animator when it
                // expires.
                curFreezeTime -= tempTime;
                if (curFreezeTime <= 0)
                {
                    aiModelCtrl.aniControl.FreezeResumeAnimator();
                }
            }
        }

        if (curTime < totalTime)
        {
            if (curTime + Time.deltaTime * hurtMotionSpeed <= totalTime)
            {
                tempTime = Time.deltaTime * hurtMotionSpeed;
            }
            else
            {
                tempTime = totalTime - curTime;
            }

            curTime += Time.deltaTime * hurtMotionSpeed;
            if (maxHeight > 0)
            {
                // At the end of the arc the AI is snapped down by its whole remaining height,
                // landing exactly on the ground.
                if (curTime >= totalTime)
                {
                    trans.position -= Vector3.up * curHeight;
                    curHeight = 0;
                }
                else
                {
                    float tempHeight = hurtStartSpeed * tempTime - 0.5f * hurtGravity * tempTime * tempTime;
                    hurtStartSpeed -= hurtGravity * tempTime;

                    curHeight += tempHeight;

                    trans.position += Vector3.up * tempHeight;
                }

                // With positive deceleration the slide eases to a stop; with 0 it moves at
                // constant speed.
                if (accelerate > 0f)
                {
                    float temp = hurtInitVelocity * tempTime - 0.5f * accelerate * tempTime * tempTime;
                    hurtInitVelocity -= accelerate * tempTime;
                    trans.position += curHurtForward * temp;
                }
                else if (accelerate == 0f)
                {
                    trans.position += curHurtForward * tempTime * hurtInitVelocity;
                }
            }
            else if (distance > 0)
            {
                float temp = hurtInitVelocity * tempTime - 0.5f * accelerate * tempTime * tempTime;
                hurtInitVelocity -= accelerate * tempTime;
                trans.position += curHurtForward * temp;
            }
        }
        else if (curHeight > 0)
        {
            if (isInAir)
            {
                isInAir = false;
                hurtStartSpeed = 0;
            }

            float tempHeight = hurtStartSpeed * tempTime + 0.5f * hurtGravity * tempTime * tempTime;
            hurtStartSpeed += hurtGravity * tempTime;

            if ((curHeight - tempHeight) >= 0)
            {
                curHeight -= tempHeight;
            }
            else
            {
                tempHeight = curHeight;
                curHeight = 0;
            }
            trans.position -= Vector3.up * tempHeight;
        }
        else if (aiModelCtrl.aniControl.GetCurrentStateNormalTime() >= 1)
        {
            isInHurt = false;
            // A clip still tagged Hurt means the AI survived. In the tutorial it counterattacks at
            // once unless the player is attacking; otherwise the finished clip is the death clip,
            // and the action is set to PKDead directly.
            if (aiModelCtrl.aniControl.IsTag("Hurt"))
            {
                if (TutorialManager.instance.isTutorial && PlayerControl.Instance.playerAction.curState != PlayerAction.ActionState.Attack)
			    {
				    SetState(PKAIState.普通攻击);
			    }
			    else
			    {
				    SetState(PKAIState.站立);
			    }
            }
            else
            {
                aiAction.curState = AIActionState.PKDead;
            }
        }

        tempPos = trans.position;
        tempPos = PositionFix(tempPos);
        trans.position = tempPos;
        // While the hurt clip plays and HP remains, every 0.2 s there is a defendRate chance to
        // break out with a roll, gated by the roll cooldown and the player's skill.
        if (aiModelCtrl.aniControl.GetCurrentStateNormalTime() < 1 && curHP > 0)
        {
            normalHurtTimer += Time.deltaTime;
            if (normalHurtTimer > 0.2)
            {
                normalHurtTimer = 0;
                if (UnityEngine.Random.Range(0f, 1f) < defendRate && rollDelayTimer == 0f && !PlayerControl.Instance.IsPKSkilling())
                {
                    SetState(PKAIState.翻滚);
                    rollDelayTimer = GameControl.instance.PKRollDelay;
                }
            }
        }
    }

    /// <summary>
    /// Turns to face the player when the player crosses to the other side. If the AI was advancing
    /// at that moment it switches to defend-back instead of running the wrong way.
    /// </summary>
    public void SeekPlayer()
    {
        if (turnDir == TurnDir.Left)
        {
            if (PlayerControl.Instance.trans.position.z > (trans.position.z))
            {
                turnDir = TurnDir.Right;
                TurnRound();
                if (curPKAIState == PKAIState.前移)
                {
                    SetState(PKAIState.防御后退);
                }
                
            }
        }
        else
        {
            if (PlayerControl.Instance.trans.position.z < (trans.position.z))
            {
                turnDir = TurnDir.Left;
                TurnRound();
                if (curPKAIState == PKAIState.前移)
                {
                    SetState(PKAIState.防御后退);
                }
            }
        }
    }

    /// <summary>
    /// Turns only when needed, because TurnRound toggles the scale and a second call would undo the
    /// first.
    /// </summary>
    public void TurnLeft()
    {
        if (turnDir != TurnDir.Left)
        {
            turnDir = TurnDir.Left;
            TurnRound();
        }
    }

    public void TurnRight()
    {
        if (turnDir != TurnDir.Right)
        {
            turnDir = TurnDir.Right;
            TurnRound();
        }
    }

    /// <summary>
    /// Mirrors the body by negating scale.z, and mirrors ownerArrow on its x axis. Every call
    /// toggles, so callers must check turnDir first.
    /// </summary>
    public void TurnRound()
    {
        Vector3 scale = trans.localScale;
        scale.z = scale.z * -1;
        trans.localScale = scale;
        if (ownerArrow != null)
        {
            scale = ownerArrow.localScale;
            scale.x = scale.x * -1;
            ownerArrow.localScale = scale;
        }
    }

    /// <summary>
    /// Advances toward the player and re-decides every reaction interval. During a player roll,
    /// moveSpeed is not eased, and only the screen clamp is applied so the AI can follow through.
    /// </summary>
    void UpdateMoveForward()
    {
        timer += Time.deltaTime;

        if (PlayerControl.Instance.playerAction.IsRoll())
        {
            MoveForward(true);
        }
        else
        {
            moveSpeed = Mathf.Lerp(moveSpeed, currentSpeed, Time.deltaTime * moveDamp);
			// The animator receives the speed as a fraction of the target; 0 is replaced by a tiny
			// positive value so MoveSpeed never reaches exactly 0.
			tempAnimatorSpeed = moveSpeed / currentSpeed;
            if (tempAnimatorSpeed == 0) tempAnimatorSpeed = 0.00001f;
            aiModelCtrl.aniControl.SetFloat("MoveSpeed", tempAnimatorSpeed);
			
			MoveForward(false);
        }

        if (timer >= reactionTime)
        {
            reactionTime = UnityEngine.Random.Range(reactionDelay * 0.7f, reactionDelay * 1.3f);
            timer = 0;
            ActionJudgement();
        }
    }

    /// <summary>
    /// Same easing and animator update as the move-forward state, applied with PositionFix so the
    /// move cannot cross the player.
    /// </summary>
    public void AttackMove()
    {
        moveSpeed = Mathf.Lerp(moveSpeed, currentSpeed, Time.deltaTime * moveDamp);
        tempAnimatorSpeed = moveSpeed / currentSpeed;
        if (tempAnimatorSpeed == 0) tempAnimatorSpeed = 0.00001f;
        aiModelCtrl.aniControl.SetFloat("MoveSpeed", tempAnimatorSpeed);
        MoveForward(false);
    }

    /// <summary>
    /// Moves one frame at moveSpeed in the facing direction; the flag chooses a plain screen clamp
    /// instead of PositionFix.
    /// </summary>
    public void MoveForward(bool checkScreenSide)
    {
        tempPos = trans.position;
        tempPos += GetForwardDirect() * Time.deltaTime * moveSpeed;

        if (checkScreenSide)
        {
            tempPos.z = Mathf.Clamp(tempPos.z, CameraFollow.Instance.leftScreenSide + sideOffset, (CameraFollow.Instance.rightScreenSide - sideOffset));
        }
        else
        {
            tempPos = PositionFix(tempPos);
        }
        trans.position = tempPos;
    }

    //在不同朝向下，获取向前移动的方向
    public Vector3 GetForwardDirect()
    {
        // Flipping scale.z in TurnRound does not change trans.forward, so the facing direction has
        // to come from turnDir.
        if (turnDir == TurnDir.Left)
            return -trans.forward;
        else
            return trans.forward;
    }

    void UpdateSkill()
    {
       
    }

    /// <summary>
    /// Backs away from the player at eased speed. Each player attack resets timer, so the AI keeps
    /// retreating while the player swings and decides only after defendBackDelayTime of calm. A
    /// separate reaction timer gives a 50% roll chance each interval.
    /// </summary>
    void UpdateDefendBack()
    {
        moveSpeed = Mathf.Lerp(moveSpeed, currentSpeed, Time.deltaTime * moveDamp);
        tempAnimatorSpeed = moveSpeed / currentSpeed;
        if (tempAnimatorSpeed == 0) tempAnimatorSpeed = 0.00001f;
        aiModelCtrl.aniControl.SetFloat("MoveSpeed", tempAnimatorSpeed);

        tempPos = trans.position;
        tempPos += -1 * GetForwardDirect() * Time.deltaTime * moveSpeed;
        tempPos = PositionFix(tempPos);
        trans.position = tempPos;

        // Judgement is also skipped while the player is attacking, so defend-back lasts at least
        // as long as the player's attack.
        if (!PlayerControl.Instance.playerAction.IsAttackState())
        {
            timer += Time.deltaTime;
            if (timer >= defendBackDelayTime)
            {
                ActionJudgement();
            }
        }
        else
        {
            timer = 0;
        }

        rollTimerInDefend += Time.deltaTime;
        if (rollTimerInDefend >= reactionTime)
        {
            rollTimerInDefend = 0;
            reactionTime = UnityEngine.Random.Range(reactionDelay * 0.7f, reactionDelay * 1.3f);
            if (UnityEngine.Random.Range(0f, 1f) < 0.5f && rollDelayTimer == 0f)
            {
                // Within 1 unit of a screen side, half of the time curPKAIState is set to 站立
                // first. SetState then records 站立 as the previous state, rollDir becomes +1, and
                // the AI rolls forward past the player instead of backward into the edge.
                if ((Mathf.Abs(trans.position.z - leftSide) < 1f ||
                    Mathf.Abs(trans.position.z - rightSide) < 1f) && UnityEngine.Random.Range(0f, 1f) < 0.5f)
                {
                    curPKAIState = PKAIState.站立;
                }
                SetState(PKAIState.翻滚, 0);
                rollDelayTimer = GameControl.instance.PKRollDelay;
            }
        }

    }
    //重置技能前位置
    public void ResetPlayerPosBeforeSkill()
    {
        // Restores the position saved when the last skill was chosen.
        trans.position = skillStartPos;
    }
    //行动判断
    public void ActionJudgement()
    {
        // Picks the next state in priority order: win, scripted stop, finisher, skill, reaction to
        // a player attack, then distance-based options. Each branch draws its own random numbers,
        // so the probabilities multiply along a path.
        timer = 0;
        if (hasWin == true)
        {
            SetState(PKAIState.胜利);
        }
        else if (stopAttack == true)
        {
            if (TutorialManager.instance.isTutorial)
            {
                if (!(curPKAIState == PKAIState.站立))
                {
                    SetState(PKAIState.站立);
                }
            }
            else
            {
                if (sqrtDis > sqrtNearDistance)
                {
                    if (!(curPKAIState == PKAIState.前移)) SetState(PKAIState.前移);
                }
                else
                {
                    if (!(curPKAIState == PKAIState.站立))
                    {
                        SetState(PKAIState.站立);
                    }
                }
            }
        }
        else
        {
            
            // The finisher needs anger exactly at 100, which the clamp in Update produces.
            if (angerPower == 100 && UnityEngine.Random.Range(0f, 1f) < PKFinishAttackRate)
            {
                SetState(PKAIState.PK终结技起手);
            }
            else
            {
                // The skill path runs only in game, with neither side skilling or in a finisher,
                // skills not globally stopped, and the AI on the ground; CanUseSkill's random roll
                // happens only after the earlier conditions hold.
                if (GameHelper.isGame && !PlayerControl.Instance.IsPKSkilling() && CanUseSkill() && !aiAction.CheckPKFinish() && !PlayerControl.Instance.playerAction.CheckPKFinish()
                    &&!GameControl.instance.isStopPKAISkill && curHeight <= 0)
                {

                    // The cooldown is the comma-separated entry at skillLevel − 1; for example
                    // "5,4,3" at level 2 gives 4 s.
                    skillCdTimer = float.Parse(GameHelper.SplitByIndex(skillCfg.cdTimeStr, skillLevel - 1, ','));
                    //Set state to skill when ai is skilling
                    skillStartPos = trans.position;
                    // The state itself changes later, in the callback given to UseSkill.
                    isPKSkilling = true;
                    UseSkill((SkillManage.TypeSkill)skillCfg.skillType, false, skillCfg);
                }
                else
                {
                    // Against an attacking player, with defendRate 0.3, the AI retreats with 0.3 ×
                    // 0.8 = 0.24 probability and tries a roll with 0.06. A roll blocked by its
                    // cooldown falls through to the distance checks.
                    if (PlayerControl.Instance.playerAction.IsAttackState())
                    {
                        if (UnityEngine.Random.Range(0f, 1f) < defendRate)
                        {
                            if (UnityEngine.Random.Range(0f, 1f) < 0.8f)
                            {
                                SetState(PKAIState.防御后退);
                                return;
                            }
                            else
                            {
                                if (rollDelayTimer == 0f)
                                {
                                    SetState(PKAIState.翻滚);
                                    rollDelayTimer = GameControl.instance.PKRollDelay;
                                    return;
                                }
                            }
                        }
                    }

                    // In range, attack first; failing that, a defend chance; failing that, retreat
                    // if closer than 1.6 units, otherwise keep advancing.
                    if (sqrtDis < sqrtNearDistance)
                    {
                        if (UnityEngine.Random.Range(0f, 1f) < attackRate)
                        {
                            if (UnityEngine.Random.Range(0f, 1f) < (GameControl.instance.isStopPKAISkill ? 1f : 0.8f))
                            {
                                SetState(PKAIState.普通攻击);
                            }
                            else
                            {
                                SetState(PKAIState.特殊攻击);
                            }
                        }
                        else if (UnityEngine.Random.Range(0f, 1f) < defendRate)
                        {
                            if (UnityEngine.Random.Range(0f, 1f) < 0.8f)
                            {
                                SetState(PKAIState.防御后退);
                            }
                            else if (rollDelayTimer == 0f)
                            {
                                SetState(PKAIState.翻滚);
                                rollDelayTimer = GameControl.instance.PKRollDelay;
                            }
                        }
                        else
                        {
                            if (sqrtDis < 1.6f * 1.6f)
                            {
                                SetState(PKAIState.防御后退);
                            }
                            else if (!(curPKAIState == PKAIState.前移))
                            {
                                SetState(PKAIState.前移);
                            }
                        }
                    }
                    else
                    {
                        // Out of range with moveRate 0.5: 50% advance, then of the rest 30%
                        // attack, 49% stand (0.7 × 0.7), and the remaining 21% get a defend
                        // chance.
                        if (UnityEngine.Random.Range(0f, 1f) < moveRate)
                        {
                            if (!(curPKAIState == PKAIState.前移)) SetState(PKAIState.前移);
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0f, 1f) < 0.3f)
                            {
                                if (UnityEngine.Random.Range(0f, 1f) < (GameControl.instance.isStopPKAISkill ? 1f : 0.8f))
                                {
                                    SetState(PKAIState.普通攻击);
                                }
                                else
                                {
                                    SetState(PKAIState.特殊攻击);
                                }
                            }
                            else if (UnityEngine.Random.Range(0f, 1f) < 0.7f)
                            {
                                SetState(PKAIState.站立);
                            }
                            else
                            {
                                if (UnityEngine.Random.Range(0f, 1f) < defendRate)
                                {
                                    if (UnityEngine.Random.Range(0f, 1f) < 0.8f)
                                    {
                                        SetState(PKAIState.防御后退);
                                    }
                                    else if (rollDelayTimer == 0f)
                                    {
                                        SetState(PKAIState.翻滚);
                                        rollDelayTimer = GameControl.instance.PKRollDelay;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates and starts the skill; SkillBase calls back to enter 技能攻击 with the skill's animation
    /// id. The instance is kept in m_skillbase.
    /// </summary>
    void UseSkill(SkillManage.TypeSkill type, bool isPet, SkillConfig skill)
    {
        SkillBase tempSkill = SkillBase.create(type, skill, true, isPet, (SkillBase param) =>
        {
            SetState(PKAIState.技能攻击, param.m_animationID);
        }, true);
        tempSkill.initSkill();
        m_skillbase = tempSkill;
    }

    /// <summary>
    /// Requires both cooldowns to be over, and draws one skillRate roll per call.
    /// </summary>
    bool CanUseSkill()
    {
        if (skillCdTimer == 0f && UnityEngine.Random.Range(0f, 1f) < skillRate && skillStartCDTimer <= 0)
        {
            return true;
        }
        return false;
    }
	
	/// <summary>
	/// Central state change. After a win, while the end-camera effect plays, every state except 站立
	/// is dropped, and 胜利 only marks isWinState. stopAttack blocks defend-back and roll. Otherwise
	/// the call records the previous state, zeroes speeds, protects this frame from hits, restores
	/// the effect clock and the animator MoveSpeed, and then sets up the new state.
	/// </summary>
	public void SetState(PKAIState state, int param = 0)
	{
		if (hasWin && CameraFollow.Instance.isPKEndCameraEffectPlaying && state != PKAIState.站立)
		{
			if (state == PKAIState.胜利)
				isWinState = true;
		}
		else
		{
			if (stopAttack)
			{
				if (state == PKAIState.防御后退 || state == PKAIState.翻滚)
					return;
			}
			
            prePKAIState = curPKAIState;
			curPKAIState = state;
			// Speeds are zeroed before the switch, so only states that assign currentSpeed or
			// moveSpeed below will move.
			currentSpeed = 0;
            moveSpeed = 0;
            stateFrameProtect = true;

            if (AIAttackEffectGlobalClock != null)
                ((Clock)AIAttackEffectGlobalClock).localTimeScale = 1f;
            aiModelCtrl.aniControl.SetFloat("MoveSpeed", 1);
			switch (state)
			{
                case PKAIState.技能攻击:
                    aiAction.SetState(AIActionState.Skill, param);
                    break;
				case PKAIState.胜利:
					curTime = 0;
					aiAction.SetState(AIActionState.PKWin);
					break;
			    case PKAIState.出场:
					aiAction.SetState(AIActionState.PKStart);
					break;
			    case PKAIState.站立:
				    timer = 0;
				    reactionTime = UnityEngine.Random.Range(reactionDelay * 0.7f, reactionDelay * 1.3f);
				    aiAction.SetState(AIActionState.Stand);
				    break;
			    case PKAIState.防御后退:
				    timer = 0;
				    rollTimerInDefend = 0;
				    currentSpeed = defentMoveBackSpeed;
				    defendBackDelayTime = UnityEngine.Random.Range(0f, 1f);

				    aiAction.SetState(AIActionState.DefendMoveBack);

				    reactionTime = UnityEngine.Random.Range(reactionDelay * 0.7f, reactionDelay * 1.3f);
				    break;
                case PKAIState.翻滚:
                    timer = 0;
					currentSpeed = pkRollSpeed;
                    // Rolling out of defend-back goes backward (-1); rolling from any other state
                    // goes toward the facing direction (+1).
                    rollDir = prePKAIState == PKAIState.防御后退 ? -1 : 1;
                    aiModelCtrl.aniControl.FreezeResumeAnimator();
                    aiModelCtrl.SetAnimatorSpeed(1);
                    aiAction.SetState(AIActionState.Roll, rollDir);
                    // Captures whether the animator already shows the roll tag; UpdateRoll latches
                    // it later if not.
                    isRoll = aiModelCtrl.aniControl.IsTag("PKRoll");
                    break;
                case PKAIState.普通攻击:
				    timer = 0;
				    aiAction.SetState(AIActionState.Attack);
                    if (GameControl.instance.isPKMode && TutorialManager.instance.isTutorial)
                    {
                        aiAction.aiAttackCount = 4;
                    }
                    else
                    {
                        // The integer overload of Random.Range excludes its maximum, so combos run
                        // 1 to 4 hits.
                        aiAction.aiAttackCount = UnityEngine.Random.Range(1, 5);
                    }
                    break;
                case PKAIState.特殊攻击:
				    timer = 0;
				    aiAction.SetState(AIActionState.SpecialAttack);
				    break;
                case PKAIState.前移:
				    timer = 0;
					currentSpeed = runSpeed;
				    reactionTime = UnityEngine.Random.Range(reactionDelay * 0.7f, reactionDelay * 1.3f);
				    aiAction.SetState(AIActionState.Run);
				    break;
                case PKAIState.受伤:
                    aiAction.HidePKFinishEffect();
                    curFreezeTime = freezeTime; 
                    curTime = 0;
                    totalTime = 0;
                    // Kept across consecutive hurts, so chained hits do not restart the 0.2 s
                    // escape-roll window.
                    if (prePKAIState != PKAIState.受伤)
                        normalHurtTimer = 0;
                    isFreezeKeyframe = false;
				
				    aiModelCtrl.aniControl.FreezeResumeAnimator();
                    aiModelCtrl.SetAnimatorSpeed(1);
                    // At 0 HP the ground death animation plays instead of the hurt clip, and the
                    // knockback is still computed.
                    if (curHP > 0)
                    {
                        aiAction.SetState(AIActionState.Hurt, param);
                    }
                    else
                    {
                        aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.PKDead_Ground, 0, 0));
                        if (MusicManager.instance)
                        {
                            MusicManager.PlayOneShotGame("PK死亡音");
                        }
                    }

                    hurtMotionSpeed = 1f;
                    
                    if (maxHeight > 0f)
                    {
                        // Rise time from the current height to the apex plus fall time from the
                        // apex. With apex 2, gravity 25 and a start on the ground, this is 0.4 +
                        // 0.4 = 0.8 s, and the start speed (½·25·0.64 − 0)/0.8 = 10 reaches
                        // exactly 2 m.
                        totalTime = Mathf.Sqrt(2 * maxHeight / hurtGravity) + Mathf.Sqrt(2 * (maxHeight - curHeight) / hurtGravity);
                        hurtStartSpeed = (0.5f * hurtGravity * totalTime * totalTime - curHeight) / totalTime;
                        // Positive deceleration gets the speed that stops exactly at totalTime;
                        // with none, the distance is covered at constant speed.
                        if (accelerate > 0)
                            hurtInitVelocity = accelerate * totalTime;
                        else if (accelerate == 0)
                            hurtInitVelocity = distance / totalTime;

                    }
                    else if (distance > 0f)
                    {
                        // A ground slide stops after covering distance: with 0.3 and deceleration
                        // 3, it takes √0.2 ≈ 0.45 s at a start speed of ≈ 1.34.
                        totalTime = Mathf.Sqrt(2 * distance / accelerate);
                        hurtInitVelocity = accelerate * totalTime;
                    }

                    // The push direction points along z away from the player.
                    curHurtForward = PlayerControl.Instance.GetRelativeForwardDirect(trans);
                    isInAir = true;
                    break;
                case PKAIState.受伤浮空:
                    aiAction.HidePKFinishEffect();
                    curTime = 0;
                    totalTime = 0;
				
				    isDownAnimPlayed = false;
                    if (maxHeight > 0f)
                    {
                        // Rise time is stored separately, so airborne hurt knows when to switch to
                        // the falling animation.
                        upTime = Mathf.Sqrt(2 * (maxHeight - curHeight) / hurtGravity);
                        totalTime = Mathf.Sqrt(2 * maxHeight / hurtGravity) + upTime;
                        hurtStartSpeed = (0.5f * hurtGravity * totalTime * totalTime - curHeight) / totalTime;
                        if (accelerate > 0)
                            hurtInitVelocity = accelerate * totalTime;
                        else if (accelerate == 0)
                            hurtInitVelocity = distance / totalTime;

                    }
                    else if (distance > 0f)
                    {
                        totalTime = Mathf.Sqrt(2 * distance / accelerate);
                        hurtInitVelocity = accelerate * totalTime;
                    }

                    curHurtForward = PlayerControl.Instance.GetRelativeForwardDirect(trans);
                    isInAir = true;

                    // Decides which screen side the bounce check watches.
                    isHurtLeft = PlayerControl.Instance.trans.position.z > trans.position.z;
                    
                    aiAction.SetState(AIActionState.HurtFlyUp);
					//播放【被击飞】音效
					GameEventDispatcher.dispatcherEvent(this, new PKAudienceEvent(PKAudienceEvent.AudienceMotion.欢呼));
                    break;
                case PKAIState.PK终结技受伤:
                    aiAction.HidePKFinishEffect();
                    // Position and world scale are captured when the finisher lands.
                    PKFinishHurtPos = trans.position;
                    PKFinishHurtScale = trans.lossyScale;
                    aiAction.SetState(AIActionState.PKFinishHurt, GameControl.instance.playerId);
                    break;
                case PKAIState.PK终结技起手:
				    timer = 0;
				    aiAction.SetState(AIActionState.PKFinishStart);
                    if (MusicManager.instance)
					    MusicManager.instance.PKUtimateStart();
				    break;
                case PKAIState.PK终结技施展:
				    timer = 0;
				    aiAction.SetState(AIActionState.PKFinishAction);
				    break;
                case PKAIState.PK终结技前冲:
                    timer = 0;
				    // Set after the general zeroing, so the rush moves at full speed from its
				    // first frame.
				    moveSpeed = pkFinishRushSpeed;
				
				    aiAction.SetState(AIActionState.PKFinishRush);
				    break;
				case PKAIState.死亡:
				    aiAction.SetState(AIActionState.PKDead, param);
				    break;
			}
		}
	}
	
	/// <summary>
	/// Decides whether a player melee swing hits. The player's reach along z, from the facing
	/// direction, is compared with the AI body span z ± sideOffset/2. In defend-back, an
	/// overlapping hit deals 10% chip damage and plays the block. Other protected states reject
	/// silently. Repeated key ids and hits too far above the player are also rejected. It returns
	/// true only for a fresh hit in range.
	/// </summary>
	public bool CheckHurt(PlayerAttackData attackData, int beAtkKeyId)
	{
        if (GameControl.instance.PKEND)
            return false;
        if (PlayerControl.Instance.IsDirectLeft())
        {
            // Facing left, reach extends toward smaller z; with the player at 5, min 0.5 and max
            // 2, the span is [3, 4.5].
            minAtkX = PlayerControl.Instance.trans.position.z - attackData.maxAttackDistance;
            maxAtkX = PlayerControl.Instance.trans.position.z - attackData.minAttackDistance;
        }
        else
        {
            minAtkX = PlayerControl.Instance.trans.position.z + attackData.minAttackDistance;
            maxAtkX = PlayerControl.Instance.trans.position.z + attackData.maxAttackDistance;
        }
        minAtkXE = trans.position.z - sideOffset * 0.5f;
        maxAtkXE = trans.position.z + sideOffset * 0.5f;

        if (curPKAIState == PKAIState.防御后退 ||
            curPKAIState == PKAIState.翻滚 ||
            curPKAIState == PKAIState.受伤浮空 ||
            stateFrameProtect ||
            IsPKSkilling())
        {
            if (curPKAIState == PKAIState.防御后退)
            {
                if (curHP > 0 && HasMixed(minAtkX, maxAtkX, minAtkXE, maxAtkXE))
                {
                    bool isCrit;
                    // The player's attack value, which may crit, times damageMultiple and a ±5%
                    // jitter, truncated and raised to at least 1, then scaled by hurtPercent ×
                    // 0.1. For example, 200 with hurtPercent 0.5 deals 10.
                    int hurtValue = (int)(PlayerControl.Instance.shipsContrl.healthy.GetAttackValue(PlayerControl.Instance.shipsContrl.healthy.GetAttack(), true, out isCrit) * attackData.damageMultiple * UnityEngine.Random.Range(0.95f, 1.05f));
                    if (hurtValue <= 0) hurtValue = 1;
                    hurtValue = (int)(hurtValue * hurtPercent * 0.1f);
                    curHP -= hurtValue;
                    if (curHP < 0)
                    {
                        curHP = 0;
                    }
                    if (PKGameRunPanel.instance)
                        PKGameRunPanel.instance.OnAIDropBlood(hurtValue);
                }
                // The kill check runs even when the swing missed, so HP already at 0 still ends
                // the match here.
                if (curHP == 0)
                {
                    SetState(PKAIState.死亡);
                    PlayerControl.Instance.hasWin = true;

                    GameControl.instance.StartSlow();
                    GameControl.instance.PKEND = true;

                    if(GameHelper.isGame)
                    {
                        PKGameRunPanel.Hide();
                    }

                    return false;
                }
            }
            // The block reaction plays only if the hit overlaps and the block clip is not already
            // playing.
            if (curPKAIState == PKAIState.防御后退 && !aiModelCtrl.aniControl.IsName(aiAction.defendHurtAnimName))
            {
                if (HasMixed(minAtkX, maxAtkX, minAtkXE, maxAtkXE))
                {
                    aiModelCtrl.aniControl.playDefendHurt();
                    aiAction.ShowDefendHurtEffect();
                    if (MusicManager.instance)
                    {
                        MusicManager.instance.OnPKDefendSound();
                        MusicManager.instance.PlayHuman(MusicManager.Human.Defend, 0f, false);
                    }
                }
            }
            return false;
        }
        else if (beAtkKeyId == beAttackedKeyId)
		    return false;
	    else
	    {
            // Height difference above the player along world up.
            var dis = Vector3.Dot(Vector3.up, trans.position - PlayerControl.Instance.trans.position);
            if (dis > attackData.maxAttackHeight)
            {
                return false;
            }
		    else if (HasMixed(minAtkX, maxAtkX, minAtkXE, maxAtkXE))
		    {
                // The key id is remembered so that the same swing cannot register twice.
                beAttackedKeyId = beAtkKeyId;
                return true;
            }
            return false;
        }
	}

    float minValue;
    float maxValue;
    /// <summary>
    /// Tests whether intervals [A1,A2] and [B1,B2] overlap in either endpoint order: they overlap
    /// when their total span is at most the sum of their lengths. [3,4.5] and [4.75,5.25] span 2.25
    /// against 2, so they do not; touching intervals count as overlapping.
    /// </summary>
    public bool HasMixed(float A1, float A2, float B1, float B2)
    {
        minValue = Mathf.Min(A1, A2, B1, B2);
        maxValue = Mathf.Max(A1, A2, B1, B2);
        if (maxValue - minValue >  (Mathf.Abs(A1 - A2) + Mathf.Abs(B1 - B2)))
        {
            return false;
        }

        return true;
    }
    [HideInInspector]
    public int maxHP;
    /// <summary>
    /// HP lives in DataSaveManger under PKHealth rather than in a field; the setter caps at maxHP,
    /// and callers clamp negatives to 0 themselves.
    /// </summary>
    public int curHP
    {
        get
        {
            return DataSaveManger.instance.GetVal(GameData_Type.PKHealth);
        }
        set
        {
            if(value > maxHP)
            {
                DataSaveManger.instance.SetVal(GameData_Type.PKHealth, maxHP);
            }
            else
            {
                DataSaveManger.instance.SetVal(GameData_Type.PKHealth, value);
            }
        }
    }

    float leftLimited;
    float rightLimited;

    bool attackEnd = false;
    int tmpAttack;
    /// <summary>
    /// Applies a melee hit that CheckHurt accepted and starts the knockback. A killing blow flagged
    /// attackEnd latches this.attackEnd; later hits then return right after damage, without further
    /// knockback. It always returns true.
    /// </summary>
    public bool OnHurt(PlayerAttackData attackData, bool attackEnd)
    {
        SeekPlayer();

        isInHurt = true;
        if (curHP > 0)
        {
            
            bool isCrit;
            var hurtValue = (int)(PlayerControl.Instance.shipsContrl.healthy.GetAttackValue(PlayerControl.Instance.shipsContrl.healthy.GetAttack(), true, out isCrit) * attackData.damageMultiple * UnityEngine.Random.Range(0.95f, 1.05f));
            if (hurtValue <= 0) hurtValue = 1;
            // The full hurtPercent scale, unlike the 10% chip damage applied while blocking.
            hurtValue = (int)(hurtValue * hurtPercent);
            
            curHP -= hurtValue;
            if (curHP < 0)
            {
                curHP = 0;
            }

            if (MusicManager.instance)
                MusicManager.instance.PlayHuman(MusicManager.Human.Hurt, 0f, false);

            if (PKGameRunPanel.instance)
                PKGameRunPanel.instance.OnAIDropBlood(hurtValue);
        }

        if (this.attackEnd) return true;

        if (!(curHP > 0))
        {
            if (attackEnd) this.attackEnd = true;
        }

        // An AI already higher than the new apex keeps its height, so juggles never pull it
        // downward.
        if (curHeight > 0)
            maxHeight = Mathf.Max(curHeight, attackData.enemyFlyHeight);
        else
            maxHeight = attackData.enemyFlyHeight;
        hurtGravity = attackData.enemyFlyGravity;
        distance = attackData.enemyDistance;
        accelerate = attackData.enemyAccelerate;

        if (curHP == 0)
        {
            PlayerControl.Instance.hasWin = true;
                        
            GameControl.instance.StartSlow();
            GameControl.instance.PKEND = true;
            if (GameHelper.isGame)
            {
                PKGameRunPanel.Hide();
            }
        }

        // Apexes above 1.5 use the airborne hurt with wall bounces; lower ones use normal hurt
        // with a hit-stop.
        if (maxHeight > 1.5)
        {
            SetState(PKAIState.受伤浮空);
        }
        else
        {
            SetState(PKAIState.受伤, attackData.hurtId);
        }
        return true;
    }

    /// <summary>
    /// Refreshes the enemy-area limits after every Update.
    /// </summary>
    void LateUpdate()
    {
        leftLimited = EnemyManager.instance.GetLeftLimited(sideOffset);
        rightLimited = EnemyManager.instance.GetRightLimited(sideOffset);
    }

    public bool IsRoll()
    {
        return curPKAIState == PKAIState.翻滚;
    }

    /// <summary>
    /// Scales attack by TempAttack percent; 20 gives ×1.2.
    /// </summary>
    public int GetAttack()
    {
        return (int)(attack * (1 + TempAttack / 100f));
    }

    /// <summary>
    /// Stored with a constant offset that the getter removes and the setter adds, so reads return
    /// exactly what was written; the backing field never holds the plain value.
    /// </summary>
    public int TempAttack
    {
        get
        {
            return tmpAttack - 1157;
        }
        set
        {
            tmpAttack = value + 1157;
        }
    }

    /// <summary>
    /// One crit roll per call; a crit multiplies by critMultiple and, when requested, shakes the
    /// camera if a shake id is configured.
    /// </summary>
    public float GetAttackValue(float attack, bool needShake, out bool isCrit)
    {
        isCrit = UnityEngine.Random.Range(0f, 1f) < critRate;
        if (isCrit)
        {
            if (needShake && CameraFollow.Instance.critSmoothShakeId > 0)
            {
                CameraFollow.Instance.ShowSmoothCameraShake(CameraFollow.Instance.critSmoothShakeId);
            }

            return critMultiple * attack;
        }
        return attack;
    }

    /// <summary>
    /// Copies the target's x and y, so the result is the unit z direction from this AI to the
    /// target; when both share z, it falls back to the facing direction.
    /// </summary>
    public Vector3 GetRelativeForwardDirect(Transform target)
    {
        Vector3 a = trans.position;
        a.x = target.position.x;
        a.y = target.position.y;

        Vector3 dir = (target.position - a).normalized;
        if (dir != Vector3.zero)
        {
            return dir;
        }
        return GetForwardDirect();
    }

    public bool IsPKFinishHurt()
    {
        return curPKAIState == PKAIState.PK终结技受伤;
    }

    public bool IsPKFinishAction()
    {
        return curPKAIState == PKAIState.PK终结技施展;
    }

    public bool IsDirectLeft()
    {
        return turnDir == TurnDir.Left;
    }

    /// <summary>
    /// Copies behaviour rates and, in game, picks one of the role's skills by weighted slot: the
    /// first slot whose rate exceeds one random draw, else slot 0. With rates 0.5, 0.8, 1.0 and a
    /// draw of 0.6, slot 1 is chosen. The level range excludes its maximum, so min 1 and max 4 give
    /// levels 1–3.
    /// </summary>
    public void SetConfig(PKAIConfig cfg)
    {
        defendRate = cfg.defendRate;
        moveRate = cfg.moveRate;
        attackRate = cfg.attackRate;
        reactionDelay = cfg.reactionDelay;
        PKFinishAttackRate = cfg.PKFinishAttackRate;
        skillRate = cfg.skillRate;

        skillRandoms = new PKAISkillRandom[] { cfg.skillRadom1, cfg.skillRadom2, cfg.skillRadom3 };
        if (GameHelper.isGame)
        {
            int state = 0;
            roleAttr = RoleManager.instance.getRoleAttr(aiID);
            float result = UnityEngine.Random.Range(0f, 1f);
            for (int i = 0; i < skillRandoms.Length; i++)
            {
                if (result < skillRandoms[i].rate)
                {
                    state = i;
                    break;
                }
            }
            skillId = roleAttr.skillInfoIds[state];
            skillCfg = SkillManager.instance.getSkillAttrsBySkillID(skillId);
            skillLevel = UnityEngine.Random.Range(skillRandoms[state].minLevel, skillRandoms[state].maxLevel);
        }
    }

    /// <summary>
    /// Stores the speed used by normal hurt's timing; the animator is updated only when not frozen,
    /// so a pinned freeze frame stays paused.
    /// </summary>
    public void TrySetHurtAnimaterSpeed(float speed)
    {
        hurtMotionSpeed = speed;
        if (curPKAIState == PKAIState.受伤 && !isFreezeKeyframe)
        {
            aiModelCtrl.SetAnimatorSpeed(hurtMotionSpeed);
        }
    }

    /// <summary>
    /// Applies a skill hit: damage comes from the current skill config's hurtValue, and the
    /// parameter m_skillbase only gates whether damage is dealt. Tornado-style skills use a fixed
    /// knockback, the others listed read it from their component, and any other type keeps the
    /// previous hit's knockback values.
    /// </summary>
    public void OnHurtSkill(SkillManage.TypeSkill m_typeSkill, SkillBase m_skillbase, Transform transform = null, bool isLastAttack = false)
    {
        if (SkillBase.s_skillConfig == null)
            return;

        isInHurt = true;
        if (curHP > 0 &&
                m_skillbase != null)
        {
            var hurtValue = (int)(SkillBase.s_skillConfig.hurtValue * UnityEngine.Random.Range(0.95f, 1.05f));
            if (hurtValue <= 0) hurtValue = 1;
            hurtValue = (int)(hurtValue * hurtPercent);
            curHP -= hurtValue;
            if (curHP < 0)
            {
                curHP = 0;
            }

            if (MusicManager.instance)
                MusicManager.instance.PlayHuman(MusicManager.Human.Hurt, 0f, false);

            if (PKGameRunPanel.instance)
                PKGameRunPanel.instance.OnAIDropBlood(hurtValue);
        }
        SkillEnemyData skillEnemyData = GetSkillEnemyData(m_typeSkill);

        switch (m_typeSkill)
        {
            case SkillManage.TypeSkill.火龙卷:
            case SkillManage.TypeSkill.飓风:
            case SkillManage.TypeSkill.龙卷风:
            case SkillManage.TypeSkill.雷霆万钧:
            case SkillManage.TypeSkill.龙卷风群:
                // Fixed knockback: apex 2.5 or the current height if higher, gravity 30, and a 0.3
                // slide at deceleration 3.
                if (curHeight > 0)
                    maxHeight = Mathf.Max(curHeight, 2.5f);
                else
                    maxHeight = 2.5f;
                hurtGravity = 30;
                distance = 0.3f;
                accelerate = 3f;
                break;
            case SkillManage.TypeSkill.激光炮:
            case SkillManage.TypeSkill.暴风雪:
            case SkillManage.TypeSkill.大海无量:
            case SkillManage.TypeSkill.雪饮刀:
            case SkillManage.TypeSkill.元气弹:
            case SkillManage.TypeSkill.箭雨:
            case SkillManage.TypeSkill.毒弹:
            case SkillManage.TypeSkill.陨石天降:
            case SkillManage.TypeSkill.电光一闪:
            case SkillManage.TypeSkill.万剑诀:
            case SkillManage.TypeSkill.龙卷风移动:
            case SkillManage.TypeSkill.未命名技能:
            case SkillManage.TypeSkill.龟派气功:
            case SkillManage.TypeSkill.圆球弹:
            case SkillManage.TypeSkill.千剑诀:
                // These skills keep their knockback on a SkillEnemyDataFSM component found by
                // skill name.
                SkillEnemyDataFSM tempData = (SkillEnemyDataFSM)skillEnemyData;
                if (curHeight > 0)
                    maxHeight = Mathf.Max(curHeight, tempData.m_maxHeight);
                else
                    maxHeight = tempData.m_maxHeight;
                hurtGravity = tempData.m_gravity;
                distance = tempData.m_distance;
                accelerate = tempData.m_accelerate;
                break;
        }

        if (curHP == 0)
        {
            PlayerControl.Instance.hasWin = true;

            GameControl.instance.StartSlow();
            GameControl.instance.PKEND = true;

            if (GameHelper.isGame)
            {
                PKGameRunPanel.Hide();
            }
        }

        // The same 1.5 apex threshold as melee hits decides between airborne and normal hurt.
        if (maxHeight > 1.5)
        {
            SetState(PKAIState.受伤浮空);
        }
        else
        {
            SetState(PKAIState.受伤);
        }
    }
    /// <summary>
    /// Looks up the component named after the skill and caches it by name, including a null result,
    /// so each name is searched only once.
    /// </summary>
    public SkillEnemyData GetSkillEnemyData(SkillManage.TypeSkill type)
    {
        if (type == SkillManage.TypeSkill.None) return null;

        string tempKey = ((SkillManage.TypeSkillName)type).ToString();
        if (skillEnemyDataDict.ContainsKey(tempKey))
        {
            return skillEnemyDataDict[tempKey];
        }
        else
        {
            SkillEnemyData skillEnemyData = SkillManage.instance.GetComponent(tempKey) as SkillEnemyData;
            skillEnemyDataDict.Add(tempKey, skillEnemyData);
            return skillEnemyData;
        }
    }

    public bool IsPKSkilling()
    {
        return isPKSkilling;
    }

    /// <summary>
    /// Skill version of the hit check. In defend-back it takes 30% chip damage and always plays the
    /// block, with no range test. In roll or a freshly changed state it simply rejects the hit. It
    /// returns true otherwise.
    /// </summary>
    public bool CheckPKSkillHurt()
    {
        if (GameControl.instance.PKEND)
            return false;

        if (SkillBase.s_skillConfig == null)
            return false;

        if(curPKAIState == PKAIState.防御后退 || curPKAIState == PKAIState.翻滚 ||
            stateFrameProtect)
        {
            if(curPKAIState == PKAIState.防御后退)
            {
                if (curHP > 0)
                {
                    int hurtValue = (int)(SkillBase.s_skillConfig.hurtValue * UnityEngine.Random.Range(0.95f, 1.05f));
                    if (hurtValue <= 0) hurtValue = 1;
                    hurtValue = (int)(hurtValue * hurtPercent * 0.3f);
                    curHP -= hurtValue;
                    if (curHP < 0)
                    {
                        curHP = 0;
                    }
                    if (PKGameRunPanel.instance)
                        PKGameRunPanel.instance.OnAIDropBlood(hurtValue);
                }
                if (curHP == 0)
                {
                    SetState(PKAIState.死亡);
                    PlayerControl.Instance.hasWin = true;

                    GameControl.instance.StartSlow();
                    GameControl.instance.PKEND = true;

                    if (GameHelper.isGame)
                    {
                        PKGameRunPanel.Hide();
                    }

                    return false;
                }
            }
            if (curPKAIState == PKAIState.防御后退 && !aiModelCtrl.aniControl.IsName(aiAction.defendHurtAnimName))
            {
                aiModelCtrl.aniControl.playDefendHurt();
                aiAction.ShowDefendHurtEffect();
                if (MusicManager.instance)
                {
                    MusicManager.instance.OnPKDefendSound();
                    MusicManager.instance.PlayHuman(MusicManager.Human.Defend, 0f, false);
                }
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Finisher damage is applied as given, without hurtPercent, and death uses parameter 2.
    /// </summary>
    public void OnPKFinishHurt(int attackValue)
    {
        if (curHP > 0)
        {
            curHP -= attackValue;
            if (curHP < 0)
            {
                curHP = 0;
            }
            if (PKGameRunPanel.instance)
                PKGameRunPanel.instance.OnAIDropBlood(attackValue);
        }

        if (curHP == 0)
        {
            SetState(PKAIState.死亡, 2);
            PlayerControl.Instance.hasWin = true;

            GameControl.instance.StartSlow();
            GameControl.instance.PKEND = true;

            if (GameHelper.isGame)
            {
                PKGameRunPanel.Hide();
            }
        }
    }

    /// <summary>
    /// Bullet damage is applied as given, without hurtPercent, and is ignored while blocking,
    /// rolling, skilling or in either finisher state. Death waits until the AI is on the ground.
    /// </summary>
    public void OnHurtBullet(int attackValue)
    {
        if (GameControl.instance.PKEND) return;

        if (curPKAIState == PKAIState.防御后退 || curPKAIState == PKAIState.翻滚 || IsPKSkilling() ||
            curPKAIState == PKAIState.PK终结技受伤 ||
            curPKAIState == PKAIState.PK终结技施展)
            return;

        if (curHP > 0)
        {
            curHP -= attackValue;
            if (curHP < 0)
            {
                curHP = 0;
            }
            if (PKGameRunPanel.instance)
                PKGameRunPanel.instance.OnAIDropBlood(attackValue);
        }

        if (curHP == 0 && curHeight <= 0)
        {
            SetState(PKAIState.死亡);
            PlayerControl.Instance.hasWin = true;

            GameControl.instance.StartSlow();
            GameControl.instance.PKEND = true;

            if (GameHelper.isGame)
            {
                PKGameRunPanel.Hide();
            }
        }
    }

    /// <summary>
    /// Only touches the container when a pet was created, since createPet already hid it in every
    /// other case.
    /// </summary>
    public void HidePet()
    {
        if (isHavePet)
        {
            PetContainer.SetActive(false);
        }
    }

    public void ShowPet()
    {
        if (isHavePet)
        {
            PetContainer.SetActive(true);
        }
    }
}
