/*
 * Runs the action side of the PK opponent. SetState switches a state machine and sends each new
 * state's animator event. Public update methods use Time.deltaTime and are meant to run once per
 * frame; they follow the animator's normalized time to fire hit keyframes against the player, hold
 * hit-stops, move the character and show effects. Init must run first, because it fetches the
 * controller, the animator wrapper and the model, and builds through ChangeWeaponEffect the effect
 * tables the update methods index. An attack ends by setting curState to None and calling
 * aiCtrl.ActionJudgement, which picks the next action.
 */
using UnityEngine;

public class PKAIAction : MonoBehaviour
{
    [@HideInInspector]
    public PKAIControl aiCtrl;
    private PlayerAnimatorControl aniControl;

    //人物模型接口
    private ModelControl modelControl;

    [@HideInInspector]
    public AIActionState curState;//当前状态

    public string standAnimName = "Stand";

    public string runAnimName = "Run";

    /// <summary>
    /// Prefix for the combo step state names: the 1-based step number is appended, so "Attack"
    /// gives "Attack1", "Attack2" and so on. HasState checks on these built names decide how far a
    /// chain can go before attackId falls back to 0.
    /// </summary>
    public string attackAnimName = "Attack";

    /// <summary>
    /// UpdateSpecialAttack matches this value as an animator tag, not a state name, so any state
    /// carrying this tag counts as the special attack.
    /// </summary>
    public string specialAttackAnimName = "SpecialAttack";

    public string hurt1AnimName = "Hurt1";

    public string hurt2AnimName = "Hurt2";

    public string QTEArmWeakFailAnimName = "QTE_Fail";

    public string QTEActionAnimName = "QTE_出场_player";

    public string QTEHeadWeakFailAnimName = "QTE_QTE2_player";

    public bool openAutoRun = false;

    public float hurtHeight = 0f;

    public float hurtDistance = 0f;

    /// <summary>
    /// Order in which attack configs are used, cycled by CheckAttackGroupId. Entering Attack
    /// indexes it with no length check, so it needs at least one entry.
    /// </summary>
    public int[] attackGroupId;

    /// <summary>
    /// Width of the combo window in seconds. A follow-up step is queued only when the time left in
    /// the current step, meaning the rest of the clip plus the end freeze, lies between 0 and this
    /// value.
    /// </summary>
    public float doubleAttackTime = .1f;

    public float hurtKeyframe = 1f;

    public float bounceFallAnimTime = 0.433f;

    //循环播放Stand动画时显示等待时间
    public float goAnimShowTime = 5f;

    /// <summary>
    /// UpdatePKFinishRush ends the rush when the animator is in this state and its normalized time
    /// reaches 1, so the name must match the state that the wind-up plays.
    /// </summary>
    public string PKFinishStartAnimName = "PK终结技试探";

    /// <summary>
    /// UpdatePKFinishAction waits for this state to reach normalized time 1 before it restores the
    /// arena.
    /// </summary>
    public string PKFinishActionAnimName = "PK终结技施展";

    public string PKFinishHurtAnimName = "PK终结技受伤";

    /// <summary>
    /// Played by name through aniControl.Play on entering RiseUp, not through an animator event
    /// like most other states.
    /// </summary>
    public string riseAnimName = "倒地起身";

    public string hurtFlyStandAnimName = "PK受伤浮空落地起身";

    public string defendHurtAnimName = "防御中受击";

    [HowinInspectorLabel("终结技爆气时长")]
    public float PKFinishStartTime = 0.5f;

    /// <summary>
    /// attackId is the step queued to play next and is advanced by the combo window. curAttackId is
    /// the step whose data is being played. curAttackId takes the value of attackId only when the
    /// current step's end freeze is over.
    /// </summary>
    private int attackId;//下一环节攻击
    private int curAttackId;//当前环节攻击
    /// <summary>
    /// Index into the current data array's attackData. It only moves forward within a step and goes
    /// back to 0 when the clip reaches its end.
    /// </summary>
    private int attackKeyId;//下一个Keyframe
    private string curAttackAniName;//当前攻击环节
    private string nextAttackAniName;//下一个攻击环节
    /// <summary>
    /// A hit-stop and an end-of-step freeze both use this pair: each sets freezeTime to 0 and
    /// freezeTotalTime to its length, and the update methods add Time.deltaTime until freezeTime
    /// reaches freezeTotalTime.
    /// </summary>
    private float freezeTime;//顿帧累计
    private float freezeTotalTime;//顿帧总时间
    /// <summary>
    /// During a hit-stop the update methods return at once and do nothing else. During the end
    /// freeze they still move the character through UpdateAttackSpeed.
    /// </summary>
    private bool isAttackFrameFreeze;//是否攻击顿帧
    private bool isLastFrameFreeze;//是否攻击帧顿帧
    /// <summary>
    /// Set true at the start of every step, so the next UpdateAttackSpeed call reads that step's
    /// delay, speed and effects once.
    /// </summary>
    private bool isInitAttackSpeed;//是否已经初始化攻击速度
    private float accelerate;//加速度
    /// <summary>
    /// Holds two different timers: the movement time left in an attack step, and the wind-up length
    /// while in PKFinishStart.
    /// </summary>
    private float totalTime;//剩余时间
    /// <summary>
    /// Read as 1 for TurnLeft and 2 for TurnRight. The turn is applied and cleared only when a step
    /// or special attack ends.
    /// </summary>
    private int turnId;//是否需要翻身

    /// <summary>
    /// Seconds before the step's movement starts. UpdateAttackSpeed counts it down while it holds
    /// the speed at 0.
    /// </summary>
    private float delay;//延迟

    private bool autoRun;

    /// <summary>
    /// Becomes true once the animator is fully inside the step's state. Before that, keyframes run
    /// on the next state's time during the blend.
    /// </summary>
    private bool isAttack;//是否开启连击

    /// <summary>
    /// Set when the combo window has queued a follow-up. If it is still false when the step's end
    /// freeze finishes, the attack ends.
    /// </summary>
    private bool isDoubleAttack;//是否开启二连击

    /// <summary>
    /// Set on entering Hurt together with hurtId, which keeps the param given to SetState.
    /// </summary>
    private bool isHurt;//是否被攻击

    /// <summary>
    /// Indexed by config, step and effect. ChangeWeaponEffect fills these tables from the weapon's
    /// attack data. A slot stays null when its name is empty or is not found under the model.
    /// </summary>
    private GameObject[][][] attackEffects = null;
    private EffectComponentInfo[][][] attackEffectsComp = null;

    private int hurtId;//受击动作

    private bool isInitHurt;//是否已经初始化击退

    private string curQTEAnimName;//当前QTE环节
    private bool isQTEPlaying;//是否正处于QTE环节

    /// <summary>
    /// Holds two different values: it is set to goAnimShowTime on entering Stand, and it is the
    /// wind-up clock counting up from 0 in PKFinishStart.
    /// </summary>
    private float curTime;//当前时间

    //攻击数据类型
    private int curAttackCfgId;
    private int preAttackGroupId = 0;
    private int curAttackGroupId = 0;
    private int attackGroupIndex = 0;

    //攻击数据配置
    private PlayerAttackDataConfig[] attackDataCfg;

    /// <summary>
    /// effectsTime[config][step] is the longest remaining play time of that step's shown effects.
    /// effectsDelayTime[config][step][effect] is each effect's remaining start delay.
    /// </summary>
    private float[][] effectsTime;
    private float[][][] effectsDelayTime;

    private EnemyTrackInfo trackInfo;//取当前追踪对象

    private float gravity;
    private float startSpeed;

    /// <summary>
    /// Single-step counterpart of the combo effect tables, used for the weapon's special attack.
    /// </summary>
    private GameObject[] specialAttackEffects = null;
    private EffectComponentInfo[] specialAttackEffectsComp = null;

    private PlayerAttackDataArray specialAttackDataArray;

    private float specialEffectsTime;
    private float[] specialEffectDelayTime;
    private bool attackEnd = false;
    private bool haveBigEnemy = false;
    private bool haveBoss = false;

    private bool initEnemyAbsorb = true;

    private EnemyBase curHurtEnemy = null;

    private bool isShakeCamera = false;

    /// <summary>
    /// Public budget for extra combo steps. Each queued follow-up uses one, and a follow-up is
    /// queued only while the count is above 1.
    /// </summary>
    public int aiAttackCount = 0;

    private bool isPlayerDefendTutorial;

    /// <summary>
    /// Time left in the current step, as worked out by the combo check. UpdateAttack and
    /// ComboAttack both write it.
    /// </summary>
    private float lastTime;

    private float defendHurtEffectTime;

    /// <summary>
    /// Fetches the controller singleton, the animator wrapper and the model, starts in Stand, and
    /// builds the effect tables for the current AI weapon. SetState(Stand) comes before
    /// modelControl is assigned; this works because entering Stand only sends an animator event.
    /// </summary>
    public void Init()
    {
        aiCtrl = PKAIControl.Instance;
        aniControl = aiCtrl.aiModelCtrl.aniControl;

        SetState(AIActionState.Stand);

        //初始化人物模型接口
        modelControl = aiCtrl.modelCtrl;

        //更换武器特效
        ChangeWeaponEffect(aiCtrl.aiWeaponId);

        // The prefab path ends with the PK AI id; for example, id 3 loads
        // "PKFinishCamera/PKFinish_3". The camera object stays inactive until PKFinishAction turns
        // it on.
        PKFinishCameraObj = Instantiate(Resources.Load("PKFinishCamera/PKFinish_" + GameControl.instance.PKAIID)) as GameObject;
        PKFinishCameraObj.SetActive(false);
        if (GameHelper.isGame)
        {
            // In game mode the countdown is resumed here. PKFinishAction pauses it again, and
            // UpdatePKFinishAction resumes it.
            PKGameRunPanel.instance.ContinueCountDown();
        }
    }

    #region 终结技起手参数
    /// <summary>
    /// Effect tables for the finisher wind-up. pkFinishStartTime keeps the longest play time of the
    /// wind-up effects that have been started, and UpdatePKFinishStartEffectsTime counts it down.
    /// </summary>
    private GameObject[] pkFinishStartAttackEffects = null;
    private EffectComponentInfo[] pkFinishStartAttackEffectsComp = null;
    private PlayerAttackDataArray pkFinishStartAttackDataArray;
    private float pkFinishStartTime;
    private float[] pkFinishStartEffectDelayTime;
    #endregion
    [@HideInInspector]
    public Vector3 PKFinishActionPos;
    [@HideInInspector]
    public Vector3 PKFinishActionScale;
    #region 受击参数   
    /// <summary>
    /// hurtEffects is indexed by the hurtEffectId in the attack data. Entries stay null where a
    /// name is empty or not found.
    /// </summary>
    private GameObject[] hurtEffects = null;
    private EffectComponentInfo[] hurtEffectsComp = null;
    /// <summary>
    /// Child transforms of this model, found by name in ChangeWeaponEffect. KeyframeLogic attaches
    /// hit effects to the player's equivalent array.
    /// </summary>
    [@HideInInspector]
    public Transform[] hurtPoses = null;
    #endregion

    #region 终结技参数
    private GameObject PKFinishCameraObj;

    private GameObject PKFinishStartEffect;
    private GameObject PKFinishRushEffect;

    [@HideInInspector]
    public GameObject PKFinishActionEffect;
    [@HideInInspector]
    public GameObject PKDefendEffect;
    /// <summary>
    /// Particle systems of the defend effect, captured once in ChangeWeaponEffect and played by
    /// ShowDefendHurtEffect.
    /// </summary>
    private ParticleSystem[] pkDefendEffects;
    #endregion

    /// <summary>
    /// Recomputed on each PauseNormalAttack call. While true, the first attack is held at the given
    /// normalized time.
    /// </summary>
    private bool isPauseAttackAnim = true;

    //设置状态
    public void SetState(AIActionState newState, int param = 0)
    {
        // Entering the same state again does nothing, except Hurt, which restarts so that each new
        // hit replays the hurt reaction.
        if (curState != newState || (curState == AIActionState.Hurt && newState == AIActionState.Hurt))
        {
            //离开状态
            if (curState == AIActionState.Attack || curState == AIActionState.SpecialAttack)
            {
                // If an attack is left during a hit-stop, the animator is resumed and its speed
                // reset here; otherwise the next state would start paused or at a curve speed.
                if (isAttackFrameFreeze)
                {
                    isAttackFrameFreeze = false;
                    aniControl.FreezeResumeAnimator();
                    aiCtrl.aiModelCtrl.SetAnimatorSpeed(1);
                }

                // Parks the attack effects while they stay active, so effects from an interrupted
                // step do not remain on screen in the new state.
                HideAttackEffect(false);
            }

            curState = newState;
            // Every change is logged at error level through HowinLog, including each repeated Hurt
            // entry.
            HowinLog.Error("敌方状态: " + curState);
            switch (newState)
            {
                case AIActionState.PKDead:
                    // param 2 chooses the second ground-death variant; any other value plays the
                    // default one.
                    aiCtrl.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.PKDead_Ground, param == 2 ? 1 : 0));
                    if (MusicManager.instance)
                    {
                        MusicManager.PlayOneShotGame("PK死亡音");
                    }
                    break;
                case AIActionState.PKWin:
                    // Win restores the time scale, resumes a paused animator and resets its speed
                    // before playing the win animation, because a hit-stop or speed curve may
                    // still be in effect.
                    GameControl.instance.RestoreTimeScale();

                    aniControl.FreezeResumeAnimator();
                    aiCtrl.aiModelCtrl.SetAnimatorSpeed(1);
                    aiCtrl.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.PKWin));
                    break;
                case AIActionState.PKStart:
                    aiCtrl.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.PKStart));
                    break;
                case AIActionState.Stand:
                    // While the tornado movement skill is running it owns the animation, so Stand
                    // and Run do not override it.
                    if (!SkillManage.isType(SkillManage.TypeSkill.龙卷风移动))
                    {
                        PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.Stand));
                    }
                    // The Stand timer restarts at goAnimShowTime every time Stand is entered.
                    curTime = goAnimShowTime;
                    break;
                case AIActionState.Run:
                    if (!SkillManage.isType(SkillManage.TypeSkill.龙卷风移动))
                    {
                        PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.Run));
                    }
                    break;
                case AIActionState.DefendMoveBack:
                    PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.DefendMoveBack));
                    break;
                case AIActionState.Attack:
                    // Every per-attack counter and flag is reset, so the combo starts at step 0
                    // with no pending freeze, turn, queued step or hit. SpecialAttack and
                    // PKFinishStart repeat the same block.
                    attackId = 0;
                    curAttackId = 0;
                    freezeTime = 0;
                    attackKeyId = 0;
                    turnId = 0;
                    isAttackFrameFreeze = false;
                    isLastFrameFreeze = false;
                    isAttack = false;
                    isDoubleAttack = false;
                    isInitAttackSpeed = true;
                    initEnemyAbsorb = true;
                    haveBigEnemy = false;
                    haveBoss = false;
                    curHurtEnemy = null;

                    isShakeCamera = false;

                    // Combo states are 1-based: attackId 0 plays "Attack1".
                    nextAttackAniName = attackAnimName + (attackId + 1);

                    // Picks the config before the animator event is built, because the event
                    // carries curAttackCfgId. The return value is ignored here, so the event is
                    // sent whether or not the group changed.
                    CheckAttackGroupId();

                    PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.Attack, curAttackCfgId, attackId));
                    break;
                case AIActionState.SpecialAttack:
                    attackId = 0;
                    curAttackId = 0;
                    freezeTime = 0;
                    attackKeyId = 0;
                    turnId = 0;
                    isAttackFrameFreeze = false;
                    isLastFrameFreeze = false;
                    isAttack = false;
                    isDoubleAttack = false;
                    isInitAttackSpeed = true;
                    initEnemyAbsorb = true;
                    haveBigEnemy = false;
                    haveBoss = false;
                    curHurtEnemy = null;

                    isShakeCamera = false;
                    if (MusicManager.instance != null)
                        MusicManager.PlayOneShotGame(GameControl.instance.PKSpecialAttackMusicName, false, GameControl.instance.PKAIID);

                    // The special attack event carries the AI's weapon id, so each weapon can
                    // select its own special animation.
                    PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.SpecialAttack, aiCtrl.aiWeaponId));
                    break;
                case AIActionState.Skill:
                    // Skills and rolls are done on the ground, so any stored height is taken off
                    // the position before the animation starts.
                    if (aiCtrl.curHeight > 0)
                    {
                        aiCtrl.trans.position -= Vector3.up * aiCtrl.curHeight;

                        aiCtrl.curHeight = 0;
                    }
                    PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.Skill, param));
                    break;
                case AIActionState.SkillBQ:
                    if (aiCtrl.curHeight > 0)
                    {
                        aiCtrl.trans.position -= Vector3.up * aiCtrl.curHeight;

                        aiCtrl.curHeight = 0;
                    }
                    PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.SkillBQ, param));
                    break;
                case AIActionState.SkillNext:
                    if (aiCtrl.curHeight > 0)
                    {
                        aiCtrl.trans.position -= Vector3.up * aiCtrl.curHeight;

                        aiCtrl.curHeight = 0;
                    }
                    PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.SkillNext, param));
                    break;
                case AIActionState.Hurt:
                    // Clears the hit and knockback flags and keeps param as hurtId. Because
                    // SetState lets Hurt re-enter itself, each hit sends the event again with its
                    // own param.
                    isHurt = false;
                    hurtId = param;
                    isInitHurt = false;
                    PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.Hurt, param));
                    break;
                case AIActionState.Dead:
                    PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.Dead));
                    break;
                case AIActionState.CG:
                    PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.CG, param));
                    break;
                // Entering Bounce sends no animator event; only curState changes.
                case AIActionState.Bounce:

                    break;
                case AIActionState.Fall:
                    PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.Fall));
                    break;
                case AIActionState.Push:
                    PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.Push));
                    break;
                case AIActionState.Roll:
                    if (aiCtrl.curHeight > 0)
                    {
                        aiCtrl.trans.position -= Vector3.up * aiCtrl.curHeight;

                        aiCtrl.curHeight = 0;
                    }
                    // Roll is grounded the same way as the skill states. Param 1 plays one roll
                    // clip and any other value plays the other.
                    if (param == 1)
                    {
                        PKAIControl.Instance.aiModelCtrl.aniControl.Play("PK前进翻滚");
                    }
                    else
                    {
                        PKAIControl.Instance.aiModelCtrl.aniControl.Play("PK后进翻滚");
                    }
                    break;
                case AIActionState.PKFinishHurt:
                    // The victim state clears any hit-stop, resets the animator speed, hides the
                    // pet and all attack and finisher effects, then takes on the player's
                    // transform.
                    isAttackFrameFreeze = false;
                    aniControl.FreezeResumeAnimator();
                    aiCtrl.aiModelCtrl.SetAnimatorSpeed(1);
                    aiCtrl.HidePet();
                    HideAttackEffect(false);
                    HidePKFinishEffect();

                    // The finisher victim takes over the player's position, rotation and scale, so
                    // the hurt animation lines up with the opposing character.
                    PKAIControl.Instance.trans.position = PlayerControl.Instance.trans.position;
                    PKAIControl.Instance.trans.localEulerAngles = PlayerControl.Instance.trans.localEulerAngles;
                    PKAIControl.Instance.trans.localScale = PlayerControl.Instance.trans.localScale;

                    // Clears the controller's isInHurt flag before the finisher hurt animation
                    // starts.
                    PKAIControl.Instance.isInHurt = false;

                    PKAIControl.Instance.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.PKFinishHurt, param));
                    break;
                case AIActionState.RiseUp:
                    PKAIControl.Instance.aiModelCtrl.aniControl.Play(riseAnimName);
                    break;
                case AIActionState.PKFinishStart:
                    attackId = 0;
                    curAttackId = 0;
                    freezeTime = 0;
                    attackKeyId = 0;
                    turnId = 0;
                    isAttackFrameFreeze = false;
                    isLastFrameFreeze = false;
                    isAttack = false;
                    isDoubleAttack = false;
                    isInitAttackSpeed = true;
                    initEnemyAbsorb = true;
                    haveBigEnemy = false;
                    haveBoss = false;
                    curHurtEnemy = null;
                    isShakeCamera = false;

                    // curTime starts at 0 and totalTime holds the wind-up length, so
                    // UpdatePKFinishStart can compare them each frame.
                    aiCtrl.aiModelCtrl.PlayPKFinishStart();
                    curTime = 0;
                    totalTime = PKFinishStartTime;
                    if (PKFinishStartEffect)
                    {
                        PKFinishStartEffect.SetActive(true);
                    }

                    // Anger is set to a fixed value when the finisher wind-up starts and cleared
                    // to 0 when the finisher is performed.
                    aiCtrl.angerPower = 70;
                    break;
                case AIActionState.PKFinishRush:
                    aiCtrl.aiModelCtrl.PlayPKFinishRush();
                    // On entry the controller's currentSpeed is set to the finisher rush speed.
                    aiCtrl.currentSpeed = aiCtrl.pkFinishRushSpeed;
                    if (PKFinishRushEffect)
                    {
                        PKFinishRushEffect.SetActive(true);
                    }
                    break;
                case AIActionState.PKFinishAction:

                    // Skills are cleared and the follow camera's PK logic is stopped before the
                    // cinematic begins.
                    SkillBase.ClearSkill();
                    CameraFollow.Instance.isPKStopLogic = true;

                    //召唤武器
                    if (GameControl.instance.playerId == 2)
                    {
                        aiCtrl.aiModelCtrl.PutOnWeapon(1);

                        ChangeWeaponEffect(1);
                    }
                    else
                    {
                        aiCtrl.aiModelCtrl.PutOnWeapon(3);

                        ChangeWeaponEffect(3);
                    }

                    aiCtrl.angerPower = 0;

                    // The world position and scale are stored before the model is moved far off
                    // the arena to play the cinematic; UpdatePKFinishAction puts them back when it
                    // ends.
                    PKFinishActionPos = aiCtrl.trans.position;
                    PKFinishActionScale = aiCtrl.trans.lossyScale;

                    aiCtrl.trans.position = new Vector3(0, 2000, 0);
                    aiCtrl.trans.localScale = Vector3.one;

                    aiCtrl.aiModelCtrl.PlayPKFinishAction();

                    // The player enters its finisher-hurt state with this opponent's id in the
                    // same frame, so both sides start the cinematic together.
                    PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.PKFinishHurt, GameControl.instance.PKAIID);

                    // The finisher camera takes the animator transform's position and rotation,
                    // which frame the model after it has been moved off the arena.
                    PKFinishCameraObj.transform.position = aiCtrl.aiModelCtrl.aniControl.animator.transform.position;
                    PKFinishCameraObj.transform.eulerAngles = aiCtrl.aiModelCtrl.aniControl.animator.transform.eulerAngles;

                    if (PKFinishActionEffect != null)
                    {
                        PKFinishActionEffect.SetActive(true);
                    }
                    if (GameHelper.isGame)
                    {
                        // The game countdown is paused for the length of the cinematic.
                        PKGameRunPanel.instance.PauseCountDown();
                    }
                    PKFinishCameraObj.SetActive(true);

                    // During the finisher only its own camera renders; follow camera and UI camera
                    // are switched off, and UpdatePKFinishAction turns them on again.
                    CameraFollow.Instance.SetCameraEnable(false);
                    if (GameHelper.isGame && GameControl.instance.uicamera != null)
                    {
                        GameControl.instance.uicamera.enabled = false;
                    }

                    aiCtrl.HidePet();

                    HidePKFinishEffect();
                    break;
                case AIActionState.HurtFlyUp:
                    // Being launched clears any hit-stop and speed change before the fly-up
                    // animation plays.
                    isAttackFrameFreeze = false;
                    aniControl.FreezeResumeAnimator();
                    aiCtrl.aiModelCtrl.SetAnimatorSpeed(1);
                    aiCtrl.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.HurtFlyUp));
                    break;
                case AIActionState.HurtFlyFall:
                    aiCtrl.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.HurtFlyFall));
                    break;
                case AIActionState.HurtFlyStand:
                    aiCtrl.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.HurtFlyStand));
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Tutorial-only hold on the first combo step. Once Attack1 passes normalTime, each call sets
    /// the clip back to normalTime, so the pose stays until the player is defending. Outside the
    /// tutorial or the Attack state it does nothing.
    /// </summary>
    public void PauseNormalAttack(float normalTime)
    {
        if (TutorialManager.instance.isTutorial && curState == AIActionState.Attack)
        {
            if (PKAIControl.Instance.aiModelCtrl.aniControl.IsName("Attack1"))
            {
                // In the tutorial the first attack holds at normalTime unless the player is
                // already defending, so the player gets time to learn to block.
                isPauseAttackAnim = PlayerControl.Instance.playerAction.curState == PlayerAction.ActionState.DefendMoveBack ? false : true;
                if (PKAIControl.Instance.aiModelCtrl.aniControl.GetCurrentStateNormalTime() > normalTime)
                {
                    if (!isPlayerDefendTutorial)
                    {
                        // The defend tutorial is shown only once per instance.
                        isPlayerDefendTutorial = true;
                        TutorialManager.instance.ShowPKModeTutorial();
                    }

                    if (isPauseAttackAnim)
                    {
                        PKAIControl.Instance.aiModelCtrl.aniControl.SetAnimAtTime(normalTime);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True in any of the four finisher states. Unlike IsAttackState, it includes PKFinishHurt.
    /// </summary>
    public bool CheckPKFinish()
    {
        return (curState == AIActionState.PKFinishStart) || (curState == AIActionState.PKFinishRush) || (curState == AIActionState.PKFinishHurt) ||
            curState == AIActionState.PKFinishAction;
    }

    private bool CheckAttackGroupId()
    {
        // Attack groups are cycled in order and wrap around; e.g. groups {0,2} give 0,2,0,2. Group
        // ids beyond the config are clamped to the last config.
        curAttackGroupId = attackGroupId[attackGroupIndex];
        attackGroupIndex++;
        if (attackGroupIndex >= attackGroupId.Length)
        {
            attackGroupIndex = 0;
        }

        // Returns true only when the group differs from the previous one, which is why
        // ChangeWeaponEffect sets preAttackGroupId to -1 to force the next check.
        if (preAttackGroupId != curAttackGroupId)
        {
            preAttackGroupId = curAttackGroupId;
            // Example: with 3 configs, group 5 uses config 2, and group 1 uses config 1.
            curAttackCfgId = curAttackGroupId < attackDataCfg.Length ? curAttackGroupId : attackDataCfg.Length - 1;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts at -1 so that the first call, made from Init, does not match and the tables are
    /// built.
    /// </summary>
    private int curAttacksDataId = -1;
    public void ChangeWeaponEffect(int weaponId)
    {
        // A weaponId other than 1, 2 or 3 falls back to attack data id 0.
        int tempAttackDataId = 0;
        if (weaponId == 1)
            tempAttackDataId = modelControl.weapon1;
        else if (weaponId == 2)
            tempAttackDataId = modelControl.weapon2;
        else if (weaponId == 3)
            tempAttackDataId = modelControl.weapon3;

        // Switching to a weapon that shares the current attack data does nothing, so effect
        // objects are not looked up again.
        if (curAttacksDataId == tempAttackDataId)
            return;

        curAttacksDataId = tempAttackDataId;

        // The animator's attacksIndex is only set when the model has more than one attack set.
        if (modelControl.PKAllAttacksData.Length > 1)
        {
            aiCtrl.aiModelCtrl.SetInteger("attacksIndex", tempAttackDataId);
        }

        // Effects of the old weapon are reset to their saved local positions and turned off before
        // the arrays are rebuilt.
        HideAttackEffect(true);

        Transform tempAttackEffect;
        //攻击特效
        attackDataCfg = modelControl.PKAllAttacksData[tempAttackDataId].attackDataCfg;
        specialAttackDataArray = modelControl.PKSpecialAttackData[tempAttackDataId];
        pkFinishStartAttackDataArray = modelControl.PKFinishStartAttackData;

        // All tables are rebuilt at the sizes of the new data. Setting preAttackGroupId to -1 and
        // the index to 0 makes the next attack restart the group cycle and send its animator
        // event.
        effectsTime = new float[attackDataCfg.Length][];
        effectsDelayTime = new float[attackDataCfg.Length][][];

        attackEffects = new GameObject[attackDataCfg.Length][][];
        attackEffectsComp = new EffectComponentInfo[attackDataCfg.Length][][];
        preAttackGroupId = -1;
        attackGroupIndex = 0;

        for (int i = 0; i < attackEffects.Length; i++)
        {
            effectsTime[i] = new float[attackDataCfg[i].attackDataArray.Length];
            effectsDelayTime[i] = new float[attackDataCfg[i].attackDataArray.Length][];
            attackEffects[i] = new GameObject[attackDataCfg[i].attackDataArray.Length][];
            attackEffectsComp[i] = new EffectComponentInfo[attackDataCfg[i].attackDataArray.Length][];

            for (int j = 0; j < attackEffects[i].Length; j++)
            {
                attackEffects[i][j] = new GameObject[attackDataCfg[i].attackDataArray[j].effectName.Length];
                attackEffectsComp[i][j] = new EffectComponentInfo[attackDataCfg[i].attackDataArray[j].effectName.Length];
                effectsDelayTime[i][j] = new float[attackDataCfg[i].attackDataArray[j].effectDelayTimes.Length];

                for (int k = 0; k < attackEffects[i][j].Length; k++)
                {
                    if (!string.IsNullOrEmpty(attackDataCfg[i].attackDataArray[j].effectName[k]))
                    {
                        // Effects are found by name anywhere under the model and left active.
                        // Their local position at this moment is saved as the place they go back
                        // to whenever they are shown.
                        tempAttackEffect = CommonTools.FindChildByName(modelControl.transform, attackDataCfg[i].attackDataArray[j].effectName[k]);
                        if (tempAttackEffect)
                        {
                            attackEffects[i][j][k] = tempAttackEffect.gameObject;
                            CommonTools.SetSafeActive(attackEffects[i][j][k], true);
                            attackEffectsComp[i][j][k] = new EffectComponentInfo();
                            attackEffectsComp[i][j][k].particles = attackEffects[i][j][k].GetComponentsInChildren<ParticleSystem>(true);

                            for (int n = 0; n < attackEffectsComp[i][j][k].particles.Length; n++)
                            {
                                // Each particle system gets a helper tied to the "AIAttackEffect"
                                // clock, so attack effects follow the speed set by KeyframeLogic.
                                TimelineParticleSystemHelper temp = attackEffectsComp[i][j][k].particles[n].gameObject.AddComponent<TimelineParticleSystemHelper>();
                                temp.GlobalClockKeyName = "AIAttackEffect";
                                temp.psystem = attackEffectsComp[i][j][k].particles[n];
                            }

                            attackEffectsComp[i][j][k].animators = attackEffects[i][j][k].GetComponentsInChildren<Animator>(true);
                            attackEffectsComp[i][j][k].localPos = attackEffects[i][j][k].transform.localPosition;
                        }
                        else
                        {
                            Debug.LogError("Player attack effect error: " + attackDataCfg[i].attackDataArray[j].effectName[k]);
                        }
                    }
                }
            }
        }

        // Unlike combo effects, special and finisher wind-up effects get no
        // TimelineParticleSystemHelper.
        specialAttackEffects = new GameObject[specialAttackDataArray.effectName.Length];
        specialAttackEffectsComp = new EffectComponentInfo[specialAttackDataArray.effectName.Length];
        specialEffectDelayTime = new float[specialAttackDataArray.effectDelayTimes.Length];
        for (int i = 0; i < specialAttackEffects.Length; i++)
        {
            if (!string.IsNullOrEmpty(specialAttackDataArray.effectName[i]))
            {
                tempAttackEffect = CommonTools.FindChildByName(modelControl.transform, specialAttackDataArray.effectName[i]);
                if (tempAttackEffect)
                {
                    specialAttackEffects[i] = tempAttackEffect.gameObject;
                    CommonTools.SetSafeActive(specialAttackEffects[i], true);
                    specialAttackEffectsComp[i] = new EffectComponentInfo();
                    specialAttackEffectsComp[i].particles = specialAttackEffects[i].GetComponentsInChildren<ParticleSystem>(true);
                    specialAttackEffectsComp[i].animators = specialAttackEffects[i].GetComponentsInChildren<Animator>(true);

                    specialAttackEffectsComp[i].localPos = specialAttackEffects[i].transform.localPosition;
                }
                else
                {
                    Debug.LogError("Player attack effect error: " + specialAttackDataArray.effectName[i]);
                }
            }
        }

        pkFinishStartAttackEffects = new GameObject[pkFinishStartAttackDataArray.effectName.Length];
        pkFinishStartAttackEffectsComp = new EffectComponentInfo[pkFinishStartAttackDataArray.effectName.Length];
        pkFinishStartEffectDelayTime = new float[pkFinishStartAttackDataArray.effectDelayTimes.Length];
        for (int i = 0; i < pkFinishStartAttackEffects.Length; i++)
        {
            if (!string.IsNullOrEmpty(pkFinishStartAttackDataArray.effectName[i]))
            {
                tempAttackEffect = CommonTools.FindChildByName(modelControl.transform, pkFinishStartAttackDataArray.effectName[i]);
                if (tempAttackEffect)
                {
                    pkFinishStartAttackEffects[i] = tempAttackEffect.gameObject;
                    CommonTools.SetSafeActive(pkFinishStartAttackEffects[i], true);
                    pkFinishStartAttackEffectsComp[i] = new EffectComponentInfo();
                    pkFinishStartAttackEffectsComp[i].particles = pkFinishStartAttackEffects[i].GetComponentsInChildren<ParticleSystem>(true);
                    pkFinishStartAttackEffectsComp[i].animators = pkFinishStartAttackEffects[i].GetComponentsInChildren<Animator>(true);

                    pkFinishStartAttackEffectsComp[i].localPos = pkFinishStartAttackEffects[i].transform.localPosition;
                }
                else
                {
                    Debug.LogError("Player attack effect error: " + pkFinishStartAttackDataArray.effectName[i]);
                }
            }
        }

        //受击特效
        if (modelControl.hurtEffectNames != null)
        {
            hurtEffects = new GameObject[modelControl.hurtEffectNames.Length];
            hurtEffectsComp = new EffectComponentInfo[modelControl.hurtEffectNames.Length];
            for (int i = 0; i < hurtEffects.Length; i++)
            {
                if (!string.IsNullOrEmpty(modelControl.hurtEffectNames[i]))
                {
                    tempAttackEffect = CommonTools.FindChildByName(modelControl.transform, modelControl.hurtEffectNames[i]);

                    if (tempAttackEffect)
                    {
                        // Hurt effects are detached from the model because KeyframeLogic
                        // re-parents them onto the player's hurt points.
                        tempAttackEffect.parent = null;
                        // Hurt effects start inactive, unlike attack effects, and KeyframeLogic
                        // turns one on with SetActive(true) when a hit lands.
                        hurtEffects[i] = tempAttackEffect.gameObject;
                        CommonTools.SetSafeActive(hurtEffects[i], false);
                        hurtEffectsComp[i] = new EffectComponentInfo();
                        hurtEffectsComp[i].particles = hurtEffects[i].GetComponentsInChildren<ParticleSystem>(true);
                        hurtEffectsComp[i].animators = hurtEffects[i].GetComponentsInChildren<Animator>(true);

                        hurtEffectsComp[i].localPos = hurtEffects[i].transform.localPosition;
                    }
                    else
                    {
                        Debug.LogError("Hurt effect error: " + modelControl.hurtEffectNames[i]);
                    }
                }
            }
        }

        if (modelControl.hurtPosNames != null)
        {
            //受击位置

            hurtPoses = new Transform[modelControl.hurtPosNames.Length];

            // Entries whose name is empty stay null in hurtPoses.
            for (int i = 0; i < hurtPoses.Length; i++)
            {
                if (!string.IsNullOrEmpty(modelControl.hurtPosNames[i]))
                {
                    hurtPoses[i] = CommonTools.FindChildByName(modelControl.transform, modelControl.hurtPosNames[i]);
                }
            }
        }

        // An empty or missing name leaves the finisher start effect null, and each use of it in
        // this class checks for null first. The rush effect below is handled the same way.
        if (!string.IsNullOrEmpty(modelControl.PKFinishStartEffectName))
        {
            tempAttackEffect = CommonTools.FindChildByName(modelControl.transform, modelControl.PKFinishStartEffectName);
            if (tempAttackEffect)
            {
                PKFinishStartEffect = tempAttackEffect.gameObject;
                PKFinishStartEffect.SetActive(false);
            }
            else
            {
                PKFinishStartEffect = null;
            }
        }
        else
        {
            PKFinishStartEffect = null;
        }

        if (!string.IsNullOrEmpty(modelControl.PKFinishRushEffectName))
        {
            tempAttackEffect = CommonTools.FindChildByName(modelControl.transform, modelControl.PKFinishRushEffectName);
            if (tempAttackEffect)
            {
                PKFinishRushEffect = tempAttackEffect.gameObject;
                PKFinishRushEffect.SetActive(false);
            }
            else
            {
                PKFinishRushEffect = null;
            }
        }
        else
        {
            PKFinishRushEffect = null;
        }

        // The finisher action effect and the defend effect come from the AI model controller, not
        // from a name lookup under the model.
        var go = aiCtrl.aiModelCtrl.pkEndSkillEffect;
        if (go)
        {
            PKFinishActionEffect = go;
            PKFinishActionEffect.SetActive(false);
        }
        else
        {
            PKFinishActionEffect = null;
        }

        go = aiCtrl.aiModelCtrl.pkDefendEffect;
        if (go)
        {
            PKDefendEffect = go;
            // The defend effect is turned on briefly so GetComponentsInChildren, which skips
            // inactive objects here, finds its particle systems.
            PKDefendEffect.SetActive(true);
            pkDefendEffects = PKDefendEffect.GetComponentsInChildren<ParticleSystem>();
            PKDefendEffect.SetActive(false);
        }
        else
        {
            PKDefendEffect = null;
        }

        // Everything starts parked at y 1000 rather than turned off; showing an effect later only
        // moves it back to its local position.
        HideAttackEffect(false);
    }

    /// <summary>
    /// Rebind returns each effect animator to its default state, so the effect plays from the
    /// start. A null array is skipped.
    /// </summary>
    private void RebindAnimators(Animator[] animators)
    {
        if (animators != null)
        {
            for (int i = 0; i < animators.Length; ++i)
            {
                animators[i].Rebind();
            }
        }
    }

    /// <summary>
    /// Both branches also set the play timers effectsTime and specialEffectsTime back to 0, so
    /// UpdateEffectsTime will not park these effects later. Null slots, left by names that were
    /// empty or not found, are skipped.
    /// </summary>
    private void HideAttackEffect(bool active)
    {
        if (attackEffects != null && attackEffects.Length > 0)
        {
            for (int i = 0; i < attackEffects.Length; i++)
            {
                for (int j = 0; j < attackEffects[i].Length; j++)
                {
                    effectsTime[i][j] = 0;
                    for (int k = 0; k < attackEffects[i][j].Length; k++)
                    {
                        if (attackEffects[i][j][k] == null)
                            continue;
                        if (active)
                        {
                            attackEffects[i][j][k].transform.localPosition = attackEffectsComp[i][j][k].localPos;
                            attackEffects[i][j][k].SetActive(false);
                        }
                        else
                        {
                            // Passing false parks effects far above the arena while keeping them
                            // active; true resets the position and turns them off.
                            attackEffects[i][j][k].transform.position = new Vector3(0, 1000, 0);
                        }
                    }
                }
            }
        }
        if (specialAttackEffects != null && specialAttackEffects.Length > 0)
        {
            specialEffectsTime = 0;
            for (int i = 0; i < specialAttackEffects.Length; i++)
            {
                if (specialAttackEffects[i] == null)
                    continue;
                if (active)
                {
                    specialAttackEffects[i].transform.localPosition = specialAttackEffectsComp[i].localPos;
                    specialAttackEffects[i].SetActive(false);
                }
                else
                {
                    specialAttackEffects[i].transform.position = new Vector3(0, 1000, 0);
                }
            }
        }
    }

    #region 特殊攻击
    /// <summary>
    /// Per-frame driver for the special attack, with phases checked in order: hit-stop wait,
    /// end-freeze wait, blend into the tagged state, then play until normalized time 1. There is a
    /// single data array, so there is no combo window and no group cycling.
    /// </summary>
    public void UpdateSpecialAttack()
    {
        // Passing true counts down only the special effects' play time.
        UpdateEffectsTime(true);

        if (isAttackFrameFreeze)
        {
            if (freezeTime < freezeTotalTime)
            {
                freezeTime += Time.deltaTime;
                return;
            }

            // When the hit-stop ends, the animator resumes and the rest of the method runs in the
            // same frame.
            isAttackFrameFreeze = false;
            aniControl.FreezeResumeAnimator();
        }
        if (isLastFrameFreeze)
        {
            if (freezeTime < freezeTotalTime)
            {
                freezeTime += Time.deltaTime;

                UpdateAttackSpeed(specialAttackDataArray, PlayerAttackDataType.特殊攻击);

                return;
            }

            isLastFrameFreeze = false;
            // Setting curState directly skips SetState's exit handling on purpose; ActionJudgement
            // then chooses the next state.
            curState = AIActionState.None;
            // A pause returns here with curState already None but with the flags and the pending
            // turn not yet reset.
            if (Master.GameState == GameState.Pause)
                return;
            isAttack = false;
            isInitAttackSpeed = true;
            isDoubleAttack = false;
            initEnemyAbsorb = true;

            // Turn requests made during the attack are applied only once it ends, so the facing
            // does not flip mid-swing.
            if (turnId == 1)
                aiCtrl.TurnLeft();
            else if (turnId == 2)
                aiCtrl.TurnRight();
            turnId = 0;

            aiCtrl.aiModelCtrl.SetAnimatorSpeed(1);

            aiCtrl.ActionJudgement();
        }

        if (!isAttack)
        {
            if (aniControl.IsTag(specialAttackAnimName))
            {
                isAttack = true;

                curAttackAniName = specialAttackAnimName;
            }
            else if (aniControl.IsTag(specialAttackAnimName, true))
            {
                // During the blend into the attack state the next state's time drives keyframes,
                // so hits that land early in the clip are not missed.
                KeyframeLogic(aniControl.GetNextStateNormalTime(), specialAttackDataArray);
                UpdateAttackSpeed(specialAttackDataArray, PlayerAttackDataType.特殊攻击);
            }
            else
                return;
        }
        else
        {
            // Normalized time 1 means the clip has finished; the end-of-attack freeze then runs
            // before the state is released.
            if (aniControl.GetCurrentStateNormalTime() >= 1)
            {
                // attackKeyId goes back to 0 so the next special attack starts from its first
                // keyframe. The freeze length comes from the special data array.
                freezeTime = 0;
                attackKeyId = 0;
                isLastFrameFreeze = true;
                freezeTotalTime = GetLastFrameFreezeTime(true);
            }
            else
            {
                KeyframeLogic(aniControl.GetCurrentStateNormalTime(), specialAttackDataArray);
                UpdateAttackSpeed(specialAttackDataArray, PlayerAttackDataType.特殊攻击);
            }
        }
    }
    #endregion
    #region 攻击
    /// <summary>
    /// Per-frame driver for the combo. It waits out a hit-stop, then either counts the step's end
    /// freeze or plays the step. When a step's end freeze finishes, curAttackId moves to the queued
    /// attackId, and the chain either continues or the attack ends.
    /// </summary>
    public void UpdateAttack()
    {
        UpdateEffectsTime();

        if (isAttackFrameFreeze)
        {
            if (freezeTime < freezeTotalTime)
            {
                freezeTime += Time.deltaTime;

                return;
            }

            isAttackFrameFreeze = false;
            aniControl.FreezeResumeAnimator();
        }

        if (isLastFrameFreeze)
        {
            if (freezeTime < freezeTotalTime)
            {
                freezeTime += Time.deltaTime;

                // curAttackId is checked against the step count before indexing, because the
                // animator can hold more Attack states than the config has steps.
                if (curAttackId < attackDataCfg[curAttackCfgId].attackDataArray.Length)
                {
                    UpdateAttackSpeed(attackDataCfg[curAttackCfgId].attackDataArray[curAttackId], PlayerAttackDataType.普通攻击);
                }
            }
            else
            {
                isLastFrameFreeze = false;
                // attackId + 1 gives the 1-based animator state name; attackId 1 looks for
                // "Attack2".
                nextAttackAniName = attackAnimName + (attackId + 1);

                // Without a queued follow-up or a matching state the attack ends (state None),
                // which lets ActionJudgement pick the next action further down.
                if (!aniControl.HasState(nextAttackAniName) || (!isDoubleAttack))
                {
                    curState = AIActionState.None;
                }
                // While the game is paused the step end is handled, but the animator and the combo
                // are left as they are.
                if (Master.GameState == GameState.Pause)
                    return;
                // The queued step is passed to the animator as its attackId integer parameter
                // before the flags are reset.
                aniControl.SetInteger("attackId", attackId);

                // A chain that returned to step 0 starts a new attack group; the Attack animator
                // event is sent again only if the group changed, since otherwise the animator
                // already plays that config.
                if (attackId == 0)
                {
                    haveBigEnemy = false;
                    haveBoss = false;
                    curHurtEnemy = null;

                    if (CheckAttackGroupId())
                    {
                        aiCtrl.aiModelCtrl.DoAnimator(new PlayerAnimatorEvent(PlayerAnimatorEventType.Attack, curAttackCfgId, attackId));
                    }
                }

                isAttack = false;
                isInitAttackSpeed = true;
                isDoubleAttack = false;
                initEnemyAbsorb = true;
                // From here on, KeyframeLogic and UpdateAttackSpeed read the data of the new
                // curAttackId.
                curAttackId = attackId;
                if (turnId == 1)
                    aiCtrl.TurnLeft();
                else if (turnId == 2)
                    aiCtrl.TurnRight();
                turnId = 0;

                // Restores normal animator speed after a curve or a freeze may have changed it.
                aniControl.FreezeResumeAnimator();
                aiCtrl.aiModelCtrl.SetAnimatorSpeed(1);

                // ActionJudgement runs only after every reset, so the next action starts with
                // clean combo flags and normal animator speed.
                if (curState == AIActionState.None)
                    aiCtrl.ActionJudgement();
            }
        }
        else
        {
            if (!isAttack)
            {
                // Keyframes of the new step run only after the animator reports nextAttackAniName,
                // either as the current state or, during a blend, as the next one.
                if (aniControl.IsName(nextAttackAniName))
                {
                    isAttack = true;

                    curAttackAniName = nextAttackAniName;
                    if (MusicManager.instance)
                        MusicManager.instance.PalyRoleAttack(aiCtrl.aiID, curAttackId);
                }
                else if (aniControl.IsName(nextAttackAniName, true))
                {
                    KeyframeLogic(aniControl.GetNextStateNormalTime());

                    if (curAttackId < attackDataCfg[curAttackCfgId].attackDataArray.Length)
                    {
                        UpdateAttackSpeed(attackDataCfg[curAttackCfgId].attackDataArray[curAttackId], PlayerAttackDataType.普通攻击);
                    }
                }
                else
                    return;
            }
            else
            {
                if (aniControl.GetCurrentStateNormalTime() >= 1)
                {
                    freezeTime = 0;
                    attackKeyId = 0;
                    isLastFrameFreeze = true;
                    freezeTotalTime = GetLastFrameFreezeTime();
                }
                else
                {
                    KeyframeLogic(aniControl.GetCurrentStateNormalTime());

                    if (curAttackId < attackDataCfg[curAttackCfgId].attackDataArray.Length)
                    {
                        UpdateAttackSpeed(attackDataCfg[curAttackCfgId].attackDataArray[curAttackId], PlayerAttackDataType.普通攻击);
                    }

                    // Example: an aiAttackCount of 3 allows two follow-ups. The count drops from 3
                    // to 2 and then to 1, after which the window is no longer checked.
                    if (aiAttackCount > 1)
                    {
                        #region 连击
                        //获取上一帧的剩余时间
                        if (isAttackFrameFreeze && freezeTime < freezeTotalTime)
                        {
                            lastTime = freezeTotalTime - freezeTime;
                        }
                        else
                        {
                            // Time left in the current step is the remaining clip time plus the
                            // end-of-step freeze; e.g. clip 0.8 s at 0.75 s with a 0.05 s freeze
                            // leaves 0.1 s.
                            lastTime = aniControl.GetCurrentStateTotalTime() -
                                aniControl.GetCurrentStateTime() + GetLastFrameFreezeTime();
                        }

                        // The next combo step is queued only in the last doubleAttackTime seconds
                        // of the step, and only once per step because isDoubleAttack is set.
                        if (lastTime >= 0 && lastTime <= doubleAttackTime)
                        {
                            if (!isDoubleAttack)
                            {
                                attackId++;
                                // aiAttackCount limits how many further steps the AI may chain;
                                // with a count of 1 or less no extra step is queued.
                                aiAttackCount--;

                                #region 修复玩家二连斩框架
                                // If the animator has no state for the following step, attackId
                                // falls back to 0, so the chain restarts from the first attack.
                                if (!aniControl.HasState(attackAnimName + (attackId + 1)))
                                {
                                    //没有二连斩
                                    attackId = 0;
                                }
                                #endregion

                                isDoubleAttack = true;
                            }
                        }
                        #endregion
                    }
                }
            }
        }
    }
    private float tempCurveSpeed;
    /// <summary>
    /// Runs every frame of a step with the clip's normalized time. It sets animator and effect
    /// speed from an optional curve, fires the current hit keyframe against the player, and starts
    /// hit-stop and camera shake on a hit.
    /// </summary>
    private void KeyframeLogic(float normalTime, PlayerAttackDataArray atkDataArray = null)
    {
        // Either an explicit data array (special attack or finisher) is used, or the normal combo
        // step at curAttackId; if curAttackId has run past the configured steps and no array is
        // given, nothing happens this frame.
        if (atkDataArray != null || curAttackId < attackDataCfg[curAttackCfgId].attackDataArray.Length)
        {
            PlayerAttackDataArray dataArray = atkDataArray != null ? atkDataArray : attackDataCfg[curAttackCfgId].attackDataArray[curAttackId];
            if (dataArray.animationSpeedCurveId > 0)
            {
                // Curve ids are 1-based so that 0 means no curve; id 3 reads curves[2]. The
                // sampled value drives the animator speed, the attack effect clock and, in PK
                // mode, the player's hurt animation, so all three stay in step.
                tempCurveSpeed = AnimationSpeedCurveManager.instance.curves[dataArray.animationSpeedCurveId - 1].Evaluate(normalTime);
                aiCtrl.aiModelCtrl.SetAnimatorSpeed(tempCurveSpeed);

                if (aiCtrl.AIAttackEffectGlobalClock != null)
                {
                    aiCtrl.AIAttackEffectGlobalClock.localTimeScale = tempCurveSpeed;
                }
                if (GameControl.instance.isPKMode)
                {
                    PlayerControl.Instance.playerAction.TrySetHurtAnimaterSpeed(tempCurveSpeed);
                }
            }
            else
            {
                if (aiCtrl.AIAttackEffectGlobalClock != null)
                {
                    // Without a curve, the effect clock and the player's hurt animation follow the
                    // speed of the animator's current state.
                    aiCtrl.AIAttackEffectGlobalClock.localTimeScale = aniControl.animator.GetCurrentAnimatorStateInfo(0).speed;
                }
                if (GameControl.instance.isPKMode)
                {
                    PlayerControl.Instance.playerAction.TrySetHurtAnimaterSpeed(aniControl.animator.GetCurrentAnimatorStateInfo(0).speed);
                }
            }
            
            // Hit keyframes are consumed in order, one attackKeyId at a time; a later keyframe is
            // not checked until the current one has passed its maxKeyframe.
            if (attackKeyId < dataArray.attackData.Length)
            {
                PlayerAttackData tempAttackData;
                tempAttackData = dataArray.attackData[attackKeyId];
                // A hit fires on every frame where normalTime lies between keyframe and
                // maxKeyframe, as long as CheckHurt allows it; attackKeyId is passed so the player
                // side can tell repeated frames of the same key apart.
                if (normalTime >= tempAttackData.keyframe)
                {
                    // OnRewardBoxHurt receives the keyframe data on every frame inside the window,
                    // before the player check.
                    LevelModelManager.Instance.OnRewardBoxHurt(tempAttackData);

                    if (atkDataArray != null)
                    {
                        // attackEnd marks the final hit: for a single data array it is its last
                        // keyframe, for a combo it is the last keyframe of the last step, e.g.
                        // step 2 of 3 steps and key 1 of 2 keys.
                        attackEnd = attackKeyId == dataArray.attackData.Length - 1;
                    }
                    else
                        attackEnd = curAttackId == attackDataCfg[curAttackCfgId].attackDataArray.Length - 1 &&
                        attackKeyId == dataArray.attackData.Length - 1;

                    // CheckHurt decides whether this key may hit the player on this frame, and
                    // attackEnd is passed on with the hurt call.
                    if (PlayerControl.Instance.CheckHurt(tempAttackData, attackKeyId))
                    {
                        PlayerControl.Instance.OnPKHurt(tempAttackData, attackEnd);

                        //受击特效
                        if (hurtEffects != null && PlayerControl.Instance.playerAction.hurtPoses != null)
                        {
                            // The effect is re-parented onto the player's hurt point and its local
                            // transform is reset, so it appears on the victim wherever the player
                            // stands.
                            if (hurtEffects[tempAttackData.hurtEffectId])
                            {
                                // hurtEffectId and hurtEffectPosId index the effect array and the
                                // player's hurt points directly, so both must be in range for the
                                // configured data.
                                hurtEffects[tempAttackData.hurtEffectId].transform.parent =
                                PlayerControl.Instance.playerAction.hurtPoses[tempAttackData.hurtEffectPosId];
                                hurtEffects[tempAttackData.hurtEffectId].transform.localPosition = Vector3.zero;

                                hurtEffects[tempAttackData.hurtEffectId].transform.localEulerAngles = Vector3.one;
                                hurtEffects[tempAttackData.hurtEffectId].transform.localScale = Vector3.one;
                                hurtEffects[tempAttackData.hurtEffectId].SetActive(true);

                                CommonTools.PlayEffect(hurtEffectsComp[tempAttackData.hurtEffectId].particles);

                                RebindAnimators(hurtEffectsComp[tempAttackData.hurtEffectId].animators);
                            }
                        }
                        // A positive freezeTime pauses the animator for a hit-stop; the update
                        // loops count freezeTime up to freezeTotalTime before resuming.
                        if (tempAttackData.freezeTime > 0)
                        {
                            isAttackFrameFreeze = true;
                            freezeTime = 0;
                            freezeTotalTime = tempAttackData.freezeTime;
                            aniControl.FreezePauseAnimator();
                        }

                        // The camera shakes at most once per keyframe; isShakeCamera is cleared
                        // only when the keyframe window ends.
                        if (!isShakeCamera)
                        {
                            isShakeCamera = true;
                            if (tempAttackData.smoothShakeId > 0)
                            {
                                // A smoothShakeId of 0 or less gives no shake, but the
                                // once-per-key flag is still set.
                                CameraFollow.Instance.ShowSmoothCameraShake(tempAttackData.smoothShakeId);
                            }
                        }
                    }

                    // Leaving the window moves on to the next key and clears the player's
                    // beAttackedKeyId, so the next key can hit again.
                    if (normalTime >= tempAttackData.maxKeyframe)
                    {
                        attackKeyId++;
                        isShakeCamera = false;
                        PlayerControl.Instance.beAttackedKeyId = -1;
                    }
                }
            }

            // Absorb tracking is one-shot per step: initEnemyAbsorb is turned off once the absorb
            // keyframe is reached and is set back to true when a new step or attack starts.
            if (initEnemyAbsorb && dataArray.isEnemyAbsorb)
            {
                if (normalTime >= dataArray.enemyAbsorbData.keyframe)
                {
                    initEnemyAbsorb = false;
                }
            }
        }
    }

    /// <summary>
    /// Counts down the play time of shown effects. When a step's longest time runs out, every
    /// effect of that step is parked together at y 1000. Special effects count in plain
    /// Time.deltaTime, with no clock scale.
    /// </summary>
    private void UpdateEffectsTime(bool isSpecial = false)
    {
        if (isSpecial)
        {
            if (specialEffectsTime > 0)
            {
                specialEffectsTime -= Time.deltaTime;
                if (specialEffectsTime <= 0)
                {
                    specialEffectsTime = 0;
                    for (int i = 0; i < specialAttackEffects.Length; i++)
                    {
                        specialAttackEffects[i].transform.position = new Vector3(0, 1000, 0);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < effectsTime.Length; i++)
            {
                for (int j = 0; j < effectsTime[i].Length; j++)
                {
                    if (effectsTime[i][j] > 0)
                    {
                        // Effect lifetimes count down in the AI attack clock's time scale, so
                        // hit-stops and speed curves also stretch the effects.
                        effectsTime[i][j] -= (Time.deltaTime * (aiCtrl.AIAttackEffectGlobalClock != null ? aiCtrl.AIAttackEffectGlobalClock.timeScale : 1f));
                        if (effectsTime[i][j] <= 0)
                        {
                            effectsTime[i][j] = 0;
                            for (int k = 0; k < attackEffects[i][j].Length; k++)
                            {
                                attackEffects[i][j][k].transform.position = new Vector3(0, 1000, 0);
                            }
                        }
                    }
                }
            }
        }
    }

    private void UpdateAttackSpeed(PlayerAttackDataArray atkDataArray, PlayerAttackDataType atkDataType)
    {
        if (atkDataArray == null)
            return;

        // The first frame of a step reads the step's movement and starts the effects; later frames
        // count down the delay, then slow the move down.
        if (isInitAttackSpeed)
        {
            isInitAttackSpeed = false;
            delay = atkDataArray.delay;
            // A delay of 0 or less starts the movement at once. Otherwise the character stands
            // still until the delay has run out.
            if (delay <= 0)
                InitAttackSpeed(atkDataArray);
            else
                aiCtrl.currentSpeed = 0;

            // Effects start on the first frame even during a movement delay; only the movement
            // waits.
            InitAttackEffect(atkDataType);
        }
        else
        {
            if (delay > 0)
            {
                delay -= Time.deltaTime;
                if (delay <= 0)
                {
                    InitAttackSpeed(atkDataArray);
                }
                // The return also skips UpdateAttackEffect and AttackMove, so configured effect
                // delays only start counting after the movement delay is over.
                return;
            }

            if (totalTime > 0)
            {
                // The last partial frame uses only the time that was left, so speed stops close to
                // 0 rather than overshooting into negative values.
                float currentTime = totalTime - Time.deltaTime >= 0 ? Time.deltaTime : totalTime;
                totalTime -= Time.deltaTime;

                if (totalTime <= 0)
                    aiCtrl.currentSpeed = 0;
                else
                    aiCtrl.currentSpeed += accelerate * currentTime;
            }

            UpdateAttackEffect(atkDataType);
        }

        // Called on the first frame of a step and on every frame after the delay, including during
        // the end freeze.
        aiCtrl.AttackMove();
    }

    /// <summary>
    /// Copies the configured delays into the working arrays, then shows at once every effect whose
    /// delay is about one frame or less; UpdateAttackEffect starts the rest. For combo attacks,
    /// delays are copied for all configs and steps, but only the current config and step are shown.
    /// </summary>
    private void InitAttackEffect(PlayerAttackDataType attackDataType)
    {
        if (attackDataType == PlayerAttackDataType.特殊攻击)
        {
            for (int i = 0; i < specialAttackDataArray.effectDelayTimes.Length; i++)
            {
                specialEffectDelayTime[i] = specialAttackDataArray.effectDelayTimes[i];
            }

            for (int i = 0; i < specialEffectDelayTime.Length; i++)
            {
                // Delays of about one 60 fps frame (0.016 s) or less play the effect at once
                // instead of waiting for the next frame.
                if (specialEffectDelayTime[i] <= 0.016f)
                {
                    specialEffectDelayTime[i] = 0;

                    specialAttackEffects[i].transform.localPosition = specialAttackEffectsComp[i].localPos;

                    specialEffectsTime = Mathf.Max(specialEffectsTime, CommonTools.PlayEffect(specialAttackEffectsComp[i].particles));

                    RebindAnimators(specialAttackEffectsComp[i].animators);
                }
            }
        }
        else if (attackDataType == PlayerAttackDataType.普通攻击)
        {
            for (int i = 0; i < attackDataCfg.Length; i++)
            {
                for (int j = 0; j < attackDataCfg[i].attackDataArray.Length; j++)
                {
                    for (int k = 0; k < attackDataCfg[i].attackDataArray[j].effectDelayTimes.Length; k++)
                    {
                        effectsDelayTime[i][j][k] = attackDataCfg[i].attackDataArray[j].effectDelayTimes[k];
                    }
                }
            }

            if (attackEffects != null && attackEffects.Length > 0)
            {
                for (int i = 0; i < attackEffects.Length; i++)
                {
                    if (i == curAttackCfgId)
                    {
                        for (int j = 0; j < attackEffects[i].Length; j++)
                        {
                            if (j == curAttackId)
                            {
                                for (int k = 0; k < attackEffects[i][j].Length; k++)
                                {
                                    if (effectsDelayTime[i][j][k] <= 0.016f)
                                    {
                                        effectsDelayTime[i][j][k] = 0;

                                        attackEffects[i][j][k].transform.localPosition = attackEffectsComp[i][j][k].localPos;

                                        // effectsTime holds the longest play time of the step's
                                        // effects; when it runs out UpdateEffectsTime parks them.
                                        effectsTime[i][j] = Mathf.Max(effectsTime[i][j], CommonTools.PlayEffect(attackEffectsComp[i][j][k].particles));

                                        RebindAnimators(attackEffectsComp[i][j][k].animators);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (attackDataType == PlayerAttackDataType.终结技起手)
        {
            for (int i = 0; i < pkFinishStartAttackDataArray.effectDelayTimes.Length; i++)
            {
                pkFinishStartEffectDelayTime[i] = pkFinishStartAttackDataArray.effectDelayTimes[i];
            }

            for (int i = 0; i < pkFinishStartEffectDelayTime.Length; i++)
            {
                if (pkFinishStartEffectDelayTime[i] <= 0.016f)
                {
                    pkFinishStartEffectDelayTime[i] = 0;

                    pkFinishStartAttackEffects[i].transform.localPosition = pkFinishStartAttackEffectsComp[i].localPos;

                    // pkFinishStartTime keeps the longest play time so far, which
                    // UpdatePKFinishStartEffectsTime then counts down.
                    pkFinishStartTime = Mathf.Max(pkFinishStartTime, CommonTools.PlayEffect(pkFinishStartAttackEffectsComp[i].particles));

                    RebindAnimators(pkFinishStartAttackEffectsComp[i].animators);
                }
            }
        }
    }

    /// <summary>
    /// Counts down each pending delay in plain Time.deltaTime and shows the effect when the delay
    /// reaches 0. Delays that are already 0 are skipped, so each effect is shown at most once per
    /// step.
    /// </summary>
    private void UpdateAttackEffect(PlayerAttackDataType attackDataType)
    {
        if (attackDataType == PlayerAttackDataType.特殊攻击)
        {
            for (int i = 0; i < specialAttackEffects.Length; i++)
            {
                if (specialEffectDelayTime[i] > 0)
                {
                    specialEffectDelayTime[i] -= Time.deltaTime;
                    if (specialEffectDelayTime[i] <= 0)
                    {
                        specialAttackEffects[i].transform.localPosition = specialAttackEffectsComp[i].localPos;

                        specialEffectsTime = Mathf.Max(specialEffectsTime, CommonTools.PlayEffect(specialAttackEffectsComp[i].particles));

                        RebindAnimators(specialAttackEffectsComp[i].animators);
                    }
                }
            }
        }
        else if (attackDataType == PlayerAttackDataType.普通攻击)
        {
            if (attackEffects != null && attackEffects.Length > 0)
            {
                for (int i = 0; i < attackEffects.Length; i++)
                {
                    if (i == curAttackCfgId)
                    {
                        for (int j = 0; j < attackEffects[i].Length; j++)
                        {
                            if (j == curAttackId)
                            {
                                for (int k = 0; k < attackEffects[i][j].Length; k++)
                                {
                                    if (effectsDelayTime[i][j][k] > 0)
                                    {
                                        effectsDelayTime[i][j][k] -= Time.deltaTime;
                                        if (effectsDelayTime[i][j][k] <= 0)
                                        {
                                            attackEffects[i][j][k].transform.localPosition = attackEffectsComp[i][j][k].localPos;

                                            effectsTime[i][j] = Mathf.Max(effectsTime[i][j], CommonTools.PlayEffect(attackEffectsComp[i][j][k].particles));

                                            RebindAnimators(attackEffectsComp[i][j][k].animators);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (attackDataType == PlayerAttackDataType.终结技起手)
        {
            for (int i = 0; i < pkFinishStartAttackEffects.Length; i++)
            {
                if (pkFinishStartEffectDelayTime[i] > 0)
                {
                    pkFinishStartEffectDelayTime[i] -= Time.deltaTime;
                    if (pkFinishStartEffectDelayTime[i] <= 0)
                    {
                        pkFinishStartAttackEffects[i].transform.localPosition = pkFinishStartAttackEffectsComp[i].localPos;

                        pkFinishStartTime = Mathf.Max(pkFinishStartTime, CommonTools.PlayEffect(pkFinishStartAttackEffectsComp[i].particles));

                        RebindAnimators(pkFinishStartAttackEffectsComp[i].animators);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A time of 0 or less means the step has no movement.
    /// </summary>
    private void InitAttackSpeed(PlayerAttackDataArray attackDataArray)
    {
        totalTime = attackDataArray.time;
        if (totalTime > 0)
        {
            // The step starts at startSpeed and slows down evenly to 0 over time; e.g. speed 10
            // over 0.5 s gives -20 per second.
            accelerate = -attackDataArray.startSpeed / attackDataArray.time;

            aiCtrl.currentSpeed = attackDataArray.startSpeed;
        }
        else
            aiCtrl.currentSpeed = 0;
    }

    /// <summary>
    /// Returns 0 when curAttackId is past the configured steps, so the window and end-freeze
    /// arithmetic still works without data for that step.
    /// </summary>
    private float GetLastFrameFreezeTime(bool isSpecial = false)
    {
        if (isSpecial)
        {
            return specialAttackDataArray.lastFrameFreezeTime;
        }
        else
        {
            if (curAttackId < attackDataCfg[curAttackCfgId].attackDataArray.Length)
                return attackDataCfg[curAttackCfgId].attackDataArray[curAttackId].lastFrameFreezeTime;
            else
                return 0;
        }
    }

    /// <summary>
    /// Public form of the combo window check, using the same lastTime and doubleAttackTime as
    /// UpdateAttack. Example: in a chain with no "Attack4" state, a call in the window on attackId
    /// 2 raises it to 3, finds no state, and sets it back to 0.
    /// </summary>
    public void ComboAttack()
    {
        #region 连击
        //获取上一帧的剩余时间
        if (isAttackFrameFreeze && freezeTime < freezeTotalTime)
        {
            lastTime = freezeTotalTime - freezeTime;
        }
        else
        {
            lastTime = aniControl.GetCurrentStateTotalTime() -
                aniControl.GetCurrentStateTime() + GetLastFrameFreezeTime();
        }

        // This copy of the combo check advances attackId without using aiAttackCount or
        // isDoubleAttack, so every call inside the window moves on by one step.
        if (lastTime >= 0 && lastTime <= doubleAttackTime)
        {
            attackId++;
            if (!aniControl.HasState(attackAnimName + (attackId + 1)))
            {
                attackId = 0;
            }
        }
        #endregion
    }

    #endregion

    /// <summary>
    /// Includes EndSkill and three finisher states but not PKFinishHurt, which CheckPKFinish
    /// covers.
    /// </summary>
    public bool IsAttackState()
    {
        return curState == AIActionState.Attack || curState == AIActionState.EndSkill || 
            curState == AIActionState.SpecialAttack || (curState == AIActionState.PKFinishStart) || curState == AIActionState.PKFinishRush ||
            curState == AIActionState.PKFinishAction;
    }

    /// <summary>
    /// Z ranges for the rush contact test: minAtkX and maxAtkX for the AI, minAtkXE and maxAtkXE
    /// for the player. They are recomputed on every rush frame.
    /// </summary>
    private float minAtkX = 0;
    private float maxAtkX = 0;
    private float minAtkXE = 0;
    private float maxAtkXE = 0;
    public void UpdatePKFinishRush()
    {
        // The rush ends when the wind-up clip has finished without contact; the AI turns to the
        // player and goes back to standing.
        if (aniControl.IsName(PKFinishStartAnimName) && aniControl.GetCurrentStateNormalTime() >= 1)
        {
            aiCtrl.SeekPlayer();

            if (PKFinishRushEffect)
            {
                PKFinishRushEffect.SetActive(false);
            }

            aiCtrl.SetState(PKAIState.站立);
        }
        else
        {
            aiCtrl.MoveForward(true);

            // A rolling player cannot be caught by the rush.
            if (PlayerControl.Instance.playerAction.curState != PlayerAction.ActionState.Roll)
            {
                // The AI's hit range reaches sideOffset ahead in the direction it faces, and the
                // player's range is sideOffset either side; overlap counts as contact.
                if (aiCtrl.IsDirectLeft())
                {
                    // Example: an AI at z 5 facing left with sideOffset 1 covers 4 to 5. A player
                    // at z 3.5 with sideOffset 1 covers 2.5 to 4.5, so the two overlap.
                    minAtkX = aiCtrl.trans.position.z - aiCtrl.sideOffset;
                    maxAtkX = aiCtrl.trans.position.z;
                }
                else
                {
                    minAtkX = aiCtrl.trans.position.z;
                    maxAtkX = aiCtrl.trans.position.z + aiCtrl.sideOffset;
                }

                minAtkXE = PlayerControl.Instance.trans.position.z - PlayerControl.Instance.sideOffset;
                maxAtkXE = PlayerControl.Instance.trans.position.z + PlayerControl.Instance.sideOffset;


                if (aiCtrl.HasMixed(minAtkX, maxAtkX, minAtkXE, maxAtkXE))
                {
                    // A defending player blocks the finisher: the block is shown, and the AI
                    // stands instead of running the cinematic.
                    if (PlayerControl.Instance.playerAction.curState == PlayerAction.ActionState.DefendMoveBack)
                    {
                        PlayerControl.Instance.characterModelCtrl.aniControl.playDefendHurt();
                        PlayerControl.Instance.playerAction.ShowDefendHurtEffect();
                        if (MusicManager.instance)
                            MusicManager.instance.OnPKDefendSound();

                        aiCtrl.SeekPlayer();

                        if (PKFinishRushEffect)
                        {
                            PKFinishRushEffect.SetActive(false);
                        }

                        aiCtrl.SetState(PKAIState.站立);
                    }
                    else
                    {
                        // A hit on a player who is not defending goes through aiCtrl.SetState, not
                        // through this class's SetState.
                        aiCtrl.SetState(PKAIState.PK终结技施展);
                    }
                }
            }
        }
    }

    public void UpdatePKFinishStart()
    {
        curTime += Time.deltaTime;
        // The wind-up lasts PKFinishStartTime seconds, as set in SetState, before the rush begins.
        if (curTime >= totalTime)
        {
            // The start effect is turned off before the switch, so it does not carry over into the
            // rush.
            if (PKFinishStartEffect)
            {
                PKFinishStartEffect.SetActive(false);
            }

            aiCtrl.SetState(PKAIState.PK终结技前冲);
        }
    }

    /// <summary>
    /// Counts down the wind-up effects' longest play time and parks them all at y 1000 when it runs
    /// out, the same way UpdateEffectsTime does for combo effects.
    /// </summary>
    private void UpdatePKFinishStartEffectsTime()
    {
        if (pkFinishStartTime > 0)
        {
            pkFinishStartTime -= Time.deltaTime;
            if (pkFinishStartTime <= 0)
            {
                pkFinishStartTime = 0;
                for (int i = 0; i < pkFinishStartAttackEffects.Length; i++)
                {
                    pkFinishStartAttackEffects[i].transform.position = new Vector3(0, 1000, 0);
                }
            }
        }
    }


    /// <summary>
    /// On other frames it does nothing. Once the finisher clip reaches normalized time 1, it undoes
    /// what entering PKFinishAction set up: transform, cameras, countdown, weapon and pets, and it
    /// also moves the player back.
    /// </summary>
    public void UpdatePKFinishAction()
    {
        if (aniControl.IsName(PKFinishActionAnimName) && aniControl.GetCurrentStateNormalTime() >= 1)
        {
            // The state changes first. Position and scale are then taken back from the values
            // saved on entering PKFinishAction, and Stand is played directly.
            aiCtrl.SetState(PKAIState.站立);

            aiCtrl.trans.position = PKFinishActionPos;

            aiCtrl.trans.localScale = PKFinishActionScale;

            aniControl.Play(standAnimName);

            if (GameHelper.isGame && GameControl.instance.uicamera != null)
            {
                GameControl.instance.uicamera.enabled = true;
            }
            //玩家动画
            PlayerControl.Instance.OnPKFinishHurt((int)(PlayerControl.Instance.shipsContrl.healthy.maxHP * 0.33f));
            // The player rises only if the duel did not end with this hit.
            if (!GameControl.instance.PKEND)
            {
                PlayerControl.Instance.characterModelCtrl.aniControl.Play(
                    PlayerControl.Instance.playerAction.riseAnimName);
            }

            // The player goes back to the position and scale stored when its finisher hurt
            // started.
            PlayerControl.Instance.trans.position = PlayerControl.Instance.playerAction.PKFinishHurtPos;
            PlayerControl.Instance.trans.localScale = PlayerControl.Instance.playerAction.PKFinishHurtScale;

            PlayerControl.Instance.FixDir();

            if (PKFinishActionEffect != null)
            {
                PKFinishActionEffect.SetActive(false);
            }
            if (GameHelper.isGame)
            {
                PKGameRunPanel.instance.ContinueCountDown();
            }
            PKFinishCameraObj.SetActive(false);
            CameraFollow.Instance.SetCameraEnable(true);

            // The weapon and its effect tables switch back to the PK weapon, undoing the swap made
            // when the finisher began.
            aiCtrl.aiModelCtrl.PutOnWeapon(GameControl.instance.PKWeaponId);

            ChangeWeaponEffect(GameControl.instance.PKWeaponId);

            aiCtrl.ShowPet();
            PlayerControl.Instance.ShowPet();
            if (GameControl.instance.isPKMode)
            {
                if (PlayerControl.Instance.groundCircle)
                {
                    PlayerControl.Instance.groundCircle.SetActive(true);
                }
            }

            // Follow-camera logic resumes last, after the player has been moved back into place.
            CameraFollow.Instance.isPKStopLogic = false;
        }
    }

    public void ShowDefendHurtEffect()
    {
        if (PKDefendEffect != null)
        {
            // Turning the effect off and on again restarts it on repeated blocks; the pending hide
            // is cancelled and set again for the new play time.
            PKDefendEffect.SetActive(false);
            PKDefendEffect.SetActive(true);
            CancelInvoke("HideDefendHurtEffect");
            Invoke("HideDefendHurtEffect", CommonTools.PlayEffect(pkDefendEffects));
        }
    }

    /// <summary>
    /// Called by name through Invoke from ShowDefendHurtEffect, so the method name and that string
    /// have to stay the same.
    /// </summary>
    private void HideDefendHurtEffect()
    {
        PKDefendEffect.SetActive(false);
    }

    /// <summary>
    /// Turns off the wind-up and rush effects. Within this class it is called on entering
    /// PKFinishHurt and PKFinishAction.
    /// </summary>
    public void HidePKFinishEffect()
    {
        if (PKFinishStartEffect)
        {
            PKFinishStartEffect.SetActive(false);
        }

        if (PKFinishRushEffect)
        {
            PKFinishRushEffect.SetActive(false);
        }
    }
}
