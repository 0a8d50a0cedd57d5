/*
 * Runs an enemy whose states live in a PlayMaker FSM. The class caches typed handles to the FSM's
 * variables, writes hit, knock-back, bounds and skill data into them, and sends FSM events to
 * change state. InitFsm must run before any other member touches those handles. Init or
 * InitTutorial then resets them for each spawn. After FieldActive sets isActive, LateUpdate waits
 * out activeDelay, clamps the enemy to the field, animates the hurt tint, absorb pull, model scale
 * and mirrored effects, and recycles the enemy ten seconds after its HP reaches zero. The hit
 * paths (OnHurt, OnHurtBullet, OnHurtSkill with SkillLostBlood, OnHurtEndSkill) lower curHp and
 * clamp it at zero.
 */
using CommLib;
using HutongGames.PlayMaker;
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

public class Enemy : EnemyBase
{
    /// <summary>
    /// These constants are the exact PlayMaker variable names that InitFsm looks up. A name that
    /// differs from the FSM by even one character makes the lookup return null.
    /// </summary>
    private const string Fsm_Variable_IsHurt = "是否受伤";
    private const string Fsm_Variable_CurHeight = "当前上升高度";
    private const string Fsm_Variable_MaxHeight = "受伤最大高度";
    private const string Fsm_Variable_Gravity = "受伤重力加速度";
    private const string Fsm_Variable_Distance = "受伤后退距离";
    private const string Fsm_Variable_Accelerate = "受伤水平加速度";
    private const string Fsm_Variable_FreezeTime = "受伤冻结时间";

    /// <summary>
    /// Event names passed to SendEvent or Fsm.Event. They must match events defined in the FSM.
    /// </summary>
    private const string Fsm_Event_HurtSkill = "进入被技能攻击";

    private const string Fsm_Variable_HP = "血量";
    private const string Fsm_Variable_Attack = "攻击力";
    private const string Fsm_Variable_IsAbsorb = "是否吸怪";
    private const string Fsm_Variable_IsRoll = "是否滚动";

    private const string Fsm_Variable_LeftSide = "左边界";
    private const string Fsm_Variable_RightSide = "右边界";
    private const string Fsm_Variable_UpSide = "上边界";
    private const string Fsm_Variable_IsDead = "允许死亡";
    private const string Fsm_Variable_InFiled = "是否在场内";
	private const string Fsm_Variable_IsFieldActive = "场是否已激活";
	private const string Fsm_Variable_Path = "移动路径";

	private const string Fsm_Variable_ActionID = "出场ID";
	private const string Fsm_Variable_IsActionState = "是否出场状态";
	private const string Fsm_Variable_IsHurtState = "是否受伤状态";

	private const string Fsm_Variable_Stamina = "耐力值";
	private const string Fsm_Variable_MaxStamina = "最大耐力值";
	private const string Fsm_Variable_IsTutorial = "是否教学";
	private const string Fsm_Variable_ActiveObstacle = "激活障碍物";

	private const string Fsm_Variable_StartCurvePoint = "曲线起点";

	private const string Fsm_Variable_EndSkillID = "终结技ID";
	private const string Fsm_Variable_IsPlayerHurt = "主角是否受伤";

    private const string Fsm_Event_SkillHitFly = "技能进入3";
	private const string Fsm_Event_EndSkillEnter = "终结技入口";
	private const string Fsm_Event_OnHurt = "进入受伤状态";

    /// <summary>
    /// Each Fsm* field points at the FSM's own variable object, so setting .Value changes what the
    /// FSM reads. The handles looked up with logging turned off (isHurt, isTutorial,
    /// isActiveObstacle, startCurvePoint, endSkillID, isPlayerHurt) may be null and are
    /// null-checked before use. The other handles are used without a check.
    /// </summary>
    private PlayMakerFSM fsm;
    private FsmBool isHurt;
    private FsmFloat curHeight;
    private FsmFloat maxHeight;
    private FsmFloat gravity;
    private FsmFloat distance;
    private FsmFloat accelerate;
    private FsmFloat freezeTime;
    private FsmInt curHp;
    private FsmInt curAttack;
    private FsmBool isAbsorb;
    private FsmBool isRoll;
    private FsmFloat leftSide;
    private FsmFloat rightSide;
    private FsmFloat upSide;
    private FsmBool canEnterDead;
    private FsmBool isEnterField;
    private FsmBool isFieldActive;
    private FsmObject fsmMoveComponent;

	private FsmInt actionID;
	private FsmBool isActionState;
	private FsmBool isHurtState;

	private FsmInt stamina;
	private FsmInt maxStamina;
	private FsmBool isTutorial;
	private FsmBool isActiveObstacle;

	private FsmVector3 startCurvePoint;

	private FsmInt endSkillID;
	private FsmBool isPlayerHurt;

	public Transform model;

    public float sideOffset = 0.5f;
    public float rollSideDis = 0.5f;
    public float rollRate;
    /// <summary>
    /// Damage multiplier for normal and bullet hits. It applies only while stamina is above zero;
    /// at zero stamina the rate is 1.
    /// </summary>
    public float lostBloodMultiple = 1f;
    /// <summary>
    /// Read by CheckSkillBreakDead. When false, a skill hit on an enemy with zero HP sends no
    /// hurt-skill event.
    /// </summary>
    public bool isSkillBreakDead = true;
    /// <summary>
    /// Seconds between repeated aura hits in OnLightAttackHurt.
    /// </summary>
    public float lightAttackInterval = 2f;
	public bool isBoss;
	public bool isBigEnemy;
	public GameObject rendererObj;
	/// <summary>
	/// The hurt flash climbs to maxAlpha and falls back to 0, with alphaDuration covering both
	/// halves. For example, maxAlpha 0.6 and alphaDuration 0.3 give alphaSpeed 4, which is 0.15 s
	/// up and 0.15 s down.
	/// </summary>
	public float maxAlpha;
	public float alphaDuration;

	/// <summary>
	/// Growth always takes scaleMaxTime seconds whatever the distance. Shrinking moves at the fixed
	/// rate scaleMinSpeed per second.
	/// </summary>
	public float scaleMaxTime;
	public float scaleMinSpeed;

	public int[] endSkillIds;
    public GameObject weapon;

	public Transform modelParent;
	/// <summary>
	/// Set in Init from the attribute HP and the level multiplier. LastBloodRate divides by it.
	/// </summary>
	private int maxHp;
    private EnemyAttribute attribute;
    private BoxCollider m_colliderBox;

    private bool isAbsorbStart;
    /// <summary>
    /// These are z bounds of the playfield. LateUpdate fetches them once per spawn, gated by
    /// isGetLimit.
    /// </summary>
    private float leftLimited;
    private float rightLimited;
    /// <summary>
    /// Once set, OnHurt returns early and OnHurtBullet no longer raises the death flag. Init clears
    /// it.
    /// </summary>
    private bool attackEnd;
	private Material[] colorMaterials;
	private Material[] alphaMaterials;
	/// <summary>
	/// Hurt-flash phase: 0 is idle, 1 is fading in, 2 is fading out.
	/// </summary>
	private int curAlphaState;
	private float curAlpha;
	private float alphaSpeed;
	private bool isGetLimit;

	public GameObject[] mirrorEffects;
	public Vector3 endSkillOffset;

	// 当前怪物是否可执行检测
	private bool isActive;
    private bool hasSkillHitFlyEvent;

	[HideInInspector]
    public bool isDeadFadeOut;
	[HideInInspector]
	public bool hasEndSkillMust;

	// 模型缩放
	private float initModelScale;
	private float modelTargetScale;
	private float curModelScale;
	/// <summary>
	/// Scale phase: 0 is idle or just retargeted, 1 is shrinking, 2 is growing. Entering phase 2 is
	/// what recomputes scaleMaxSpeed.
	/// </summary>
	private int modelScaleState;

	// 最大受伤缩放时间
	private float scaleMaxSpeed;
	// 独立摄像机
	private bool openIndependentCamera;
	private int independentCameraID;
	// 是否受伤镜像
	private bool isMirror;
	private bool isEndSkill;
	// 推怪
	private bool isPushEnemy;
	private float pushSideOffset;
	// 显示消失时间
	private float curDeadTime;
	/// <summary>
	/// Lowest y allowed while in the field. It is taken from the EnemyControl position in Init.
	/// </summary>
	private float minY;
	/// <summary>
	/// Transform captured in Init and restored by ResetTransform.
	/// </summary>
	private Vector3 initPos;
	private Quaternion initRot;
	private Vector3 initScale;
	private ObstacleGroupBase obstacleGroup;
	[HideInInspector]public bool isLostBlood;

    private SkillBase m_skillBase;
    private bool isLastAttack;
    /// <summary>
    /// Seconds accumulated since the last aura hit.
    /// </summary>
    private float lightTime;
	private EnemyAbsorbData absorbData;
	/// <summary>
	/// Absorb motion state. StartAbsorb sets the target and a fixed direction, and UpdateAbsorb
	/// accelerates the enemy along that direction toward the target.
	/// </summary>
	private Vector3 absorbTarget;
	private float absorbStartspeed;
	private Vector3 absorbForward;

	/// <summary>
	/// Exposes the same FSM HP handle as curHp, so writes through it change the FSM value.
	/// </summary>
	public FsmInt skillCurHP
    {
        get 
        {
            return curHp;
        }
    }

    public PlayMakerFSM IFsm
    {
        get { return fsm; }
    }

    /// <summary>
    /// Restarts the skill rise from zero height, capped at skillMaxHeight.
    /// </summary>
    public void SetSkillMaxHeight(float skillMaxHeight)
    {
        curHeight.Value = 0;
        maxHeight.Value = skillMaxHeight;
    }

    /// <summary>
    /// Collects per-renderer materials for the fade and tint effects. It requires an Animation
    /// component among the children, because the renderer search starts from it. Renderer.material
    /// returns this renderer's own instance, so the edits below do not touch other enemies sharing
    /// the asset.
    /// </summary>
    private void InitComp()
    {
        trans = transform;
        ani = GetComponentInChildren<Animation>();

        //alphaMaterials
        var tempAlphaMaterials=new System.Collections.Generic.List<Material>();
        var rendereres=ani.GetComponentsInChildren<Renderer>(true);
        for(int i=0;i<rendereres.Length;i++)
        {
            var m=rendereres[i].material;
            if (m.HasProperty("_Alpha"))
                tempAlphaMaterials.Add(m);
        }
        alphaMaterials = tempAlphaMaterials.ToArray();

		// Without rendererObj, colorMaterials stays null and the hurt tint code does nothing.
		if (rendererObj)
		{
			rendereres=rendererObj.GetComponentsInChildren<Renderer>(true);
			var tempColorMaterials=new System.Collections.Generic.List<Material>();
			for (int i = 0; i < rendereres.Length; i++)
			{
				var m=rendereres[i].material;
				if (m.HasProperty("_Color"))
					tempColorMaterials.Add(m);
			}
			colorMaterials = tempColorMaterials.ToArray();
			alphaSpeed = maxAlpha * 2 / alphaDuration;
		}

		m_colliderBox = GetComponent<BoxCollider>();
		// Only the x scale is stored. Init applies it uniformly to all three axes.
		if (model)
			initModelScale = model.localScale.x;
    }

    /// <summary>
    /// The fsm == null guard makes this run once per component. Init and InitTutorial can both call
    /// it safely in any order.
    /// </summary>
    public void InitFsm()
    {
        if (fsm == null)
        {
            fsm = GetComponent<PlayMakerFSM>();

            // A false second argument marks a variable as optional: a missing variable yields null
            // without an error log.
            isHurt = FindFsmVariable<FsmBool>(Fsm_Variable_IsHurt, false);
            curHeight = FindFsmVariable<FsmFloat>(Fsm_Variable_CurHeight);
            maxHeight = FindFsmVariable<FsmFloat>(Fsm_Variable_MaxHeight);
            gravity = FindFsmVariable<FsmFloat>(Fsm_Variable_Gravity);
            distance = FindFsmVariable<FsmFloat>(Fsm_Variable_Distance);
            accelerate = FindFsmVariable<FsmFloat>(Fsm_Variable_Accelerate);
            freezeTime = FindFsmVariable<FsmFloat>(Fsm_Variable_FreezeTime);
            curHp = FindFsmVariable<FsmInt>(Fsm_Variable_HP);
            curAttack = FindFsmVariable<FsmInt>(Fsm_Variable_Attack);
            isAbsorb = FindFsmVariable<FsmBool>(Fsm_Variable_IsAbsorb);
            isRoll = FindFsmVariable<FsmBool>(Fsm_Variable_IsRoll);
            leftSide = FindFsmVariable<FsmFloat>(Fsm_Variable_LeftSide);
            rightSide = FindFsmVariable<FsmFloat>(Fsm_Variable_RightSide);
            upSide = FindFsmVariable<FsmFloat>(Fsm_Variable_UpSide);
            canEnterDead = FindFsmVariable<FsmBool>(Fsm_Variable_IsDead);
            isEnterField = FindFsmVariable<FsmBool>(Fsm_Variable_InFiled);
            isFieldActive = FindFsmVariable<FsmBool>(Fsm_Variable_IsFieldActive);
            fsmMoveComponent = FindFsmVariable<FsmObject>(Fsm_Variable_Path);

			actionID = FindFsmVariable<FsmInt>(Fsm_Variable_ActionID);
			isActionState = FindFsmVariable<FsmBool>(Fsm_Variable_IsActionState);
			isHurtState = FindFsmVariable<FsmBool>(Fsm_Variable_IsHurtState);

			stamina = FindFsmVariable<FsmInt>(Fsm_Variable_Stamina);
			maxStamina = FindFsmVariable<FsmInt>(Fsm_Variable_MaxStamina);
			isTutorial = FindFsmVariable<FsmBool>(Fsm_Variable_IsTutorial, false);

			isActiveObstacle = FindFsmVariable<FsmBool>(Fsm_Variable_ActiveObstacle, false);
			startCurvePoint = FindFsmVariable<FsmVector3>(Fsm_Variable_StartCurvePoint, false);

			endSkillID = FindFsmVariable<FsmInt>(Fsm_Variable_EndSkillID, false);
			isPlayerHurt = FindFsmVariable<FsmBool>(Fsm_Variable_IsPlayerHurt, false);

            // The scan runs once, so SkillLostBlood redirects to the hit-fly event only when this
            // FSM actually defines it.
            hasSkillHitFlyEvent = false;
            for(int i=0;i<fsm.FsmEvents.Length;i++)
            {
                if(fsm.FsmEvents[i].Name== Fsm_Event_SkillHitFly)
                {
                    hasSkillHitFlyEvent = true;
                    break;
                }
            }

            InitComp();
        }
    }

    /// <summary>
    /// Returns null when the variable is missing or has a different type. It logs only if
    /// isOutputLog is true. Callers of required variables do not check for null, so a missing one
    /// surfaces later as an exception.
    /// </summary>
    private T FindFsmVariable<T>(string name,bool isOutputLog=true) where T:NamedVariable
    {
        var variable = fsm.FsmVariables.FindVariable(name);
        if (variable == null)
        {
            if (isOutputLog)
                Debug.LogError("PlayMaker中找不到变量名: "+name+"(类型: "+typeof(T).Name+")");
        }
        else
        {
            if (variable is T)
                return (T)variable;
            else
            {
                if (isOutputLog)
                    Debug.LogError("PlayMaker中变量(" + name + ")类型错误 "+typeof(T).Name);
            }
        }

        return null;
    }

    /// <summary>
    /// Prepares a tutorial enemy by setting its IDs and clearing camera, end-skill and drop data.
    /// It does not reset HP, flags or visuals the way Init does.
    /// </summary>
    public void InitTutorial(int enemyID,int actionID)
    {
        InitFsm();
        this.enemyID = enemyID;

        // The parameter shadows the FSM handle, so this.actionID is the handle.
        this.actionID.Value = actionID;

        lastHpRate = 0;
        activeDelay = 0;
        openIndependentCamera = false;
        independentCameraID = 0;
		hasEndSkillMust = false;
        lostItemData = null;
		lostPropData = null;
    }

    /// <summary>
    /// Resets every per-spawn value so a recycled enemy starts clean. It must follow base.Init and
    /// InitFsm because it writes through the cached handles.
    /// </summary>
    public override void Init(EnemyControl enemyControl, ObstacleMoveComponent moveComponent, CallBack_Void _keyEnemyActive,bool isTutorial=false)
    {
        base.Init(enemyControl, moveComponent, _keyEnemyActive, isTutorial);

        InitFsm();

        // Captured after base.Init so that ResetTransform restores the spawn pose.
        initPos = transform.position;
        initRot = transform.rotation;
        initScale = transform.localScale;
		if (model)
		{
			model.localScale = Vector3.one * initModelScale;
			curModelScale = initModelScale;
			modelTargetScale = initModelScale;
			modelScaleState = 0;
		}
        // When enemyControl is null, the camera settings, obstacleGroup and minY keep their values
        // from the previous spawn.
        if(enemyControl != null)
        {
            actionID.Value = enemyControl.actionID;
            openIndependentCamera = enemyControl.openIndependentCamera;
            independentCameraID = enemyControl.independentCameraID;
			hasEndSkillMust = enemyControl.hasEndSkillMust;
			obstacleGroup = enemyControl.GetObstacleGroup();
			minY = enemyControl.transform.position.y;
        }
        // The attribute is fetched on the first spawn only and reused after that.
        if(attribute==null)
            attribute = EnemyManager.instance.GetEnemyAttribute(enemyID);
        if(attribute==null)
            Debug.LogError("怪物属性未获取");

		// The cast truncates. For example, hp 99 with multiplier 1.5 gives 148.5, so maxHp is 148.
		maxHp = (int)(attribute.hp * LevelModelManager.Instance.enemyBloodMultiple);
		curHp.Value = maxHp;
		fsmMoveComponent.Value = moveComponent;
		curAttack.Value = (int)(attribute.attack * LevelModelManager.Instance.enemyAttackMultiple);
		if (stamina != null)
            stamina.Value = attribute.stamina;
        if (maxStamina != null)
            maxStamina.Value = attribute.stamina;

        if (weapon)
            weapon.SetActive(true);
        if(isHurt!=null)
        isHurt.Value = false;
        isRoll.Value = false;
        canEnterDead.Value = false;
        // IgnoreEnemyHurt rejects all damage while this flag is true, until the FSM clears it.
        isActionState.Value = true;
        isHurtState.Value = false;
        attackEnd = false;

        // LateUpdate does nothing until FieldActive is called.
        isActive = false;
        isDeadFadeOut = false;
        curHeight.Value = 0;
        maxHeight.Value = 0;
        curDeadTime = 0;
        // LateUpdate sets this to true once activeDelay has run out.
        isFieldActive.Value = false;

        isGetLimit = false;
		// Uses the limits from the previous fetch, which are 0 before the first one. LateUpdate
		// re-tests every frame until the enemy is inside.
		isEnterField.Value = transform.position.z >= leftLimited && transform.position.z <= rightLimited;
        // this.isTutorial is the FSM handle; the bare name is the parameter.
        if (this.isTutorial != null)
            this.isTutorial.Value = isTutorial;
        if(isActiveObstacle != null)
            isActiveObstacle.Value = false;

        if(endSkillID!=null)
            endSkillID.Value = 0;

        if(startCurvePoint!=null && moveComponent!=null)
        {
            startCurvePoint.Value=moveComponent.GetStartPosition(transform);
        }

        // Resets visuals: shader type 0, tint alpha 0 and full _Alpha.
        SetShaderType(0);
		ResetRendererColor(0);
		UpdateAlphaMaterials(1);

		curAlphaState = 0;
		curAlpha = 0;

        isMirror = false;
        // With isMirror cleared, a negative z-scale here rotates the effects to match the facing
        // again.
        UpdateMirrorEffectsRotate();

		isEndSkill = false;

		// Turns push mode off. pushSideOffset falls back to sideOffset.
		SetPushEnemyData(0, false);
	}
    
    /// <summary>
    /// 更新受击特效位置
    /// </summary>
    private void UpdateMirrorEffectsRotate()
    {
		// isMirror records whether mirrorEffects are currently turned. Each sign change of z-scale
		// applies one 180 degree turn about world up. A z-scale of exactly 0 changes nothing.
		if (!isMirror && trans.localScale.z < 0)
		{
			isMirror = true;
            if (mirrorEffects != null)
            {
                for (int i = 0; i < mirrorEffects.Length; i++)
                {
					mirrorEffects[i].transform.rotation = Quaternion.AngleAxis(180, Vector3.up) * mirrorEffects[i].transform.rotation;
				}
            }
		}
		else if (isMirror && trans.localScale.z > 0)
		{
			isMirror = false;
            if (mirrorEffects != null)
            {
                for (int i = 0; i < mirrorEffects.Length; i++)
                {
					mirrorEffects[i].transform.rotation = Quaternion.AngleAxis(180, Vector3.up) * mirrorEffects[i].transform.rotation;
				}
            }
        }
    }

    /// <summary>
    /// With a negative z-scale, clearing isMirror makes the update turn the effects another 180
    /// degrees. The two half-turns bring them back to their orientation before the first flip, and
    /// isMirror is left true.
    /// </summary>
    protected override void OnRecycle()
    {
        if (trans.localScale.z < 0)
        {
            isMirror = false;
            UpdateMirrorEffectsRotate();
        }
    }

	/// <summary>
	/// 获取当前前方
	/// </summary>
	public Vector3 GetForwardDirect()
	{
		// A negative z-scale mirrors the enemy, so it faces opposite to transform.forward.
		if (trans.localScale.z < 0) return -trans.forward;
		else return trans.forward;
	}

	/// <summary>
	/// 显示独立摄像机
	/// </summary>
	public void ShowIndependentCamera(FsmBool isCameraAnimPlaying)
    {
        if (openIndependentCamera)
        {
            // obstacleGroup comes from the EnemyControl passed to Init.
            var ric = obstacleGroup.GetRoadIndependentCamera(independentCameraID);
            if(ric!=null)
            {
                ric.TriggerResult(trans.position, isCameraAnimPlaying);
            }
        }
    }

    /// <summary>
    /// Returns false when the FSM has no end-skill variable. The entry event is sent only for a
    /// positive id, so id 0 just clears the value.
    /// </summary>
    public bool SetSkillEndID(int id,bool sendEvt)
    {
        if (endSkillID!= null)
        {
            endSkillID.Value = id;
            if(sendEvt && endSkillID.Value>0)
            {
                fsm.Fsm.Event(Fsm_Event_EndSkillEnter);
            }
            return true;
        }
        return false;
    }

    public bool HasEndSkillID(int id)
    {
        if(endSkillIds!=null && endSkillIds.Length>0)
        {
            for(int i=0;i<endSkillIds.Length;i++)
            {
                if (endSkillIds[i] == id)
                    return true;
            }
        }
        return false;
    }

    public Transform GetEndSkillStartPoint()
    {
        // endSkillID is 1-based. For example, id 1 reads element 0 of the player's arrays.
        return PlayerControl.Instance.endSkillStartPoints[endSkillID.Value-1];
    }

    public Transform GetEndSkillEndPoint()
    {
        return PlayerControl.Instance.endSkillEndPoints[endSkillID.Value - 1];
    }

    /// <summary>
    /// 还原位置信息，用于复用
    /// </summary>
    public void ResetTransform()
    {
        transform.position = initPos;
        transform.rotation = initRot;
        transform.localScale = initScale;
    }

    /// <summary>
    /// 能量回复
    /// </summary>
    public void PickupAngryEnergy()
    {
        // The energy UI receives the enemy's screen position from the first camera.
        if(GameRunUI.instance && attribute != null)
            GameRunUI.instance.m_energyUI.AddEnergyPoint(attribute.minAngryEnergy, attribute.maxAngryEnergy, CameraFollow.Instance.cam[0].WorldToScreenPoint(trans.position));
        LevelModelManager.Instance.SetEnemyProgress(enemyID);
    }

    /// <summary>
    /// Hides the weapon and marks the enemy as taking part, which keeps LateUpdate from calling
    /// SkillPause on it. Returns the id chosen through SetSkillEndID.
    /// </summary>
    public int StartEndSkill()
    {
        if (weapon)
            weapon.SetActive(false);
        isEndSkill = true;
        return endSkillID.Value;
    }

    #region 接口

    public void StopEndSkill()
    {
        isEndSkill = false;
    }

    public override float LastBloodRate()
    {
        // Multiplying by 1f forces float division. For example, 75 HP out of 150 gives 0.5.
        return 1f*curHp.Value/maxHp;
    }

    public override bool IsActiveObstacle()
    {
        return isActiveObstacle != null && isActiveObstacle.Value;
    }

    /// <summary>
    /// Keeps the RGB of _Color and replaces only its alpha.
    /// </summary>
    private void ResetRendererColor(float alpha)
	{
		if(colorMaterials!=null)
		for (int i = 0; i < colorMaterials.Length; i++)
		{
			var c = colorMaterials[i].GetColor("_Color");
            c.a = alpha;
            colorMaterials[i].SetColor("_Color", c);
        }
	}

    public void UpdateAlphaMaterials(float alpha)
    {
		if (alphaMaterials != null)
			for (int i = 0; i < alphaMaterials.Length; i++)
			{
                alphaMaterials[i].SetFloat("_Alpha", alpha);
			}
	}

	public bool IsInField
	{
		get
		{
			return isEnterField.Value;
		}
	}

	/// <summary>
	/// 允许怪物进行活动
	/// </summary>
	public void FieldActive()
	{
		isActive = true;
	}

    /// <summary>
    /// 显示血量UI跟随怪物移动
    /// </summary>
    public override void ShowLostBloodUI()
    {
		if (GameRunUI.instance)
		{
			GameRunUI.instance.m_enemyUI.ShowEnemy(curHp.Value, maxHp,deadImgName, gameObject);
		}
	}

	/// <summary>
	/// 是否是教学怪
	/// </summary>
	public bool IsTutorialEnemy()
	{
		return isTutorial != null && isTutorial.Value;
	}

    /// <summary>
    /// 终结技受伤
    /// </summary>
    public void OnHurtEndSkill(int damage)
    {
        if (curHp.Value > 0)
        {
            ShowLostBloodUI();
            curHp.Value -= damage;
            if (curHp.Value < 0) curHp.Value = 0;
            ShowLostBloodUI();
        }
        LostBloodUI(trans, damage, false);
    }

	#endregion

	/// <summary>
	/// The string overloads let StopCoroutine end a pulse still running, so a new hit restarts it
	/// instead of overlapping.
	/// </summary>
	private void EnterHurtStateOnPlayMaker()
    {
        // 受到攻击延迟改为游戏时间计算
        StopCoroutine("OnHurtCoroutine");
        StartCoroutine("OnHurtCoroutine");
    }

    /// <summary>
    /// Holds isHurt true for a single frame (yield return 1 waits one frame), giving the FSM a
    /// one-frame trigger.
    /// </summary>
    IEnumerator OnHurtCoroutine()
    {
        if (isHurt != null)
            isHurt.Value = true;
        yield return 1;
        if (isHurt != null)
            isHurt.Value = false;
    }

    #region 普通受伤
    /// <summary>
    /// 普通受伤
    /// </summary>
    public override bool OnHurt(PlayerAttackData attackData, bool attackEnd, int hurtId)
    {
        if (isTutorial != null && isTutorial.Value)
        {
            if(TutorialManager.instance.IsTeaching(GameRunTeachingUI.TypeTeaching.基础))
            {
                // In the basic-teaching tutorial, HP is not reduced by damage: it drops straight
                // to 0 on the final attack. Damage is only shown.
                if(attackEnd)
                {
                    curHp.Value = 0;
                    canEnterDead.Value = true;
                }

                var rate = stamina != null && stamina.Value > 0 ? lostBloodMultiple : 1;
                var isCrit = false;
                // Damage is the player's attack value times damageMultiple, a random factor from
                // 0.95 to 1.05, and the stamina rate, truncated and raised to at least 1. For
                // example, 40 × 1.5 × 1.0 × 1 gives 60.
                var damage =(int)(PlayerControl.Instance.shipsContrl.healthy.GetAttackValue(PlayerControl.Instance.shipsContrl.healthy.GetAttack(), true, out isCrit) * attackData.damageMultiple * Random.Range(0.95f, 1.05f) * rate);
                damage = damage>0?damage:1;
                LostBloodUI(trans, damage, isCrit);
            }
        }
        else
        {
            if (IgnoreEnemyHurt())
                return false;

            // Records whether this hit found HP left to remove.
            isLostBlood = curHp.Value > 0;
            if (curHp.Value>0)
            {
                var rate = stamina != null && stamina.Value > 0 ? lostBloodMultiple : 1;
                var isCrit = false;
                var damage =(int)(PlayerControl.Instance.shipsContrl.healthy.GetAttackValue(PlayerControl.Instance.shipsContrl.healthy.GetAttack(), true, out isCrit) * attackData.damageMultiple * Random.Range(0.95f, 1.05f) * rate);
                damage = damage>0?damage:1;

                curHp.Value -= damage;
                if (curHp.Value < 0) curHp.Value = 0;

                LostBloodUI(trans, damage, isCrit);

                // A roll is possible only while the enemy is alive and within rollSideDis of a z
                // limit. For example, with leftLimited -5, rollSideDis 0.5 and z -4.7, the gap is
                // 0.3, which is at most 0.5, so the enemy rolls with chance rollRate.
                if (attackData.enemyRoll && curHp.Value > 0 && (trans.position.z - leftLimited <= rollSideDis || rightLimited - trans.position.z <= rollSideDis))
                {
                    isRoll.Value = Random.Range(0f, 1f) < rollRate;
                }

                if (stamina != null && stamina.Value > 0)
                    stamina.Value -= 1;
            }
            // After the enemy has been finished, further hits return without new knock-back or a
            // hurt trigger.
            if (this.attackEnd)
                return true;
            if (!(curHp.Value > 0))
            {
                // The parameter attackEnd is copied into the field here, so later hits take the
                // early return above.
                if (attackEnd)
                    this.attackEnd = true;
                canEnterDead.Value = true;
            }
        }

        // A living enemy starts the tint flash. A dead one has its tint cleared at once.
        if(curHp.Value > 0)
        {
            curAlphaState = 1;
        }
        else
        {
            ResetRendererColor(0);

			curAlphaState = 0;
		}

        // An airborne enemy is never given a lower peak. For example, a current height of 2 and a
        // new fly height of 1.5 keep the peak at 2.
        if (curHeight.Value > 0)
            maxHeight.Value = Mathf.Max(curHeight.Value, attackData.enemyFlyHeight);
        else
            maxHeight.Value = attackData.enemyFlyHeight;
        gravity.Value = attackData.enemyFlyGravity;
        distance.Value = attackData.enemyDistance;
        accelerate.Value = attackData.enemyAccelerate;

        EnterHurtStateOnPlayMaker();
        return true;
    }

    /// <summary>
    /// Only materials exposing _Type are changed.
    /// </summary>
    public void SetShaderType(int type)
    {
        if(colorMaterials!=null)
			for (int i = 0; i < colorMaterials.Length; i++)
			{
				if (colorMaterials[i].HasProperty("_Type"))
				{
					colorMaterials[i].SetInt("_Type", type);
				}
			}
    }

    #endregion

    /// <summary>
    /// 复活角色对怪物伤害
    /// </summary>
    public override void PlayerResurrectHurt()
    {
        if (IgnoreEnemyHurt())
            return;

        if (curHp.Value>0)
        {
            var data = PlayerControl.Instance.playerAction.GetLastAttackData();
            if (curHeight.Value > 0)
                maxHeight.Value = Mathf.Max(curHeight.Value, data.enemyFlyHeight);
            else
                maxHeight.Value = data.enemyFlyHeight;
            gravity.Value = data.enemyFlyGravity;
            distance.Value = data.enemyDistance;
            accelerate.Value = data.enemyAccelerate;
            fsm.Fsm.Event(Fsm_Event_OnHurt);
        }
    }

    /// <summary>
    /// 检查当前怪物能否受伤
    /// </summary>
    public override bool IgnoreEnemyHurt()
    {
        // Any single condition blocks damage: rolling, the field not yet active, being outside the
        // field, the entrance state, a boss pause, push mode or the death fade-out.
        return isRoll.Value || !isFieldActive.Value || !isEnterField.Value || isActionState.Value || isBossPause || isPushEnemy || isDeadFadeOut;
    }

	/// <summary>
	/// Raises the death flag for an enemy already at 0 HP, but only when the call is not part of a
	/// finishing attack.
	/// </summary>
	public void EnterDeadState(bool attackEnd)
	{
		if (!attackEnd && curHp.Value == 0)
		{
			this.attackEnd = true;
			canEnterDead.Value = true;
		}
	}

	/// <summary>
	/// 子弹攻击到怪
	/// </summary>
	public override void OnHurtBullet(Transform target, int damage)
    {
        if (IgnoreEnemyHurt()) return;

        if (curHp.Value > 0)
        {
            var rate = stamina != null && stamina.Value > 0 ? lostBloodMultiple : 1;
            damage=(int)(damage * Random.Range(0.95f, 1.05f)*rate);
            damage = damage > 0 ? damage : 1;
            curHp.Value -= damage;
            LostBloodUI(target, damage, false);
            if (curHp.Value < 0) curHp.Value = 0;

            PlayerControl.Instance.playerAction.CheckCurHurtEnemy(this);

            // A bullet kill sends the hurt trigger only if the enemy is not already in the hurt
            // state and not finished. Those early returns also skip the stamina and tint updates
            // below.
            if (curHp.Value == 0)
            {
                if (isHurtState.Value)
                    return;
                if (attackEnd)
                    return;
                canEnterDead.Value = true;
                EnterHurtStateOnPlayMaker();
            }

            if (stamina != null && stamina.Value > 0)
            {
                stamina.Value -= 1;
            }

			if (curHp.Value > 0)
			{
				curAlphaState = 1;
			}
			else
			{
				ResetRendererColor(0);

				curAlphaState = 0;
			}
        }
    }

    /// <summary>
    /// 检查怪物生命是否为0
    /// </summary>
    public override bool CheckDead()
    {
        // The damage paths in this class clamp HP at zero, so an exact comparison is used.
        return curHp.Value == 0;
    }

    /// <summary>
    /// 是否可以进入死亡
    /// </summary>
    public override bool IsDeadState()
    {
        return canEnterDead.Value;
    }

    /// <summary>
    /// 技能打断检查死亡
    /// </summary>
    public bool CheckSkillBreakDead()
    {
        return isSkillBreakDead || curHp.Value > 0;
    }

    #region 技能攻击
    // 同步数据
    void sync_fsm(SkillEnemyDataFSM skill)
    {
        maxHeight.Value = Mathf.Max(curHeight.Value, skill.m_maxHeight);
        gravity.Value = skill.m_gravity;
        distance.Value = skill.m_distance;
        accelerate.Value = skill.m_accelerate;
        
        EnterHurtStateOnPlayMaker();
    }

    /// <summary>
    /// Blocks further skill hits for f seconds of scaled time.
    /// </summary>
    IEnumerator coroutine_dontHurt(float f)
    {
        IDataSelf.m_isDurationDontHurt = true;
        yield return new WaitForSeconds(f);
        IDataSelf.m_isDurationDontHurt = false;
    }
    /// <summary>
    /// 技能受伤
    /// </summary>
    public override bool OnHurtSkill(SkillManage.TypeSkill type, SkillBase skill, Transform tf,bool isLastAttack)
    {
        // While a tutorial is teaching skills, the IgnoreEnemyHurt check is skipped so tutorial
        // enemies can always be hit.
        if (isTutorial == null || !isTutorial.Value || !TutorialManager.instance.IsTeachingSkill())
        {
            if (IgnoreEnemyHurt()) return false;
        }
        // A hit is rejected during the no-hurt window and while a different skill already holds
        // the enemy. A repeat of the three tornado-type skills is also rejected; other skills of
        // the same type can hit again.
        if (IDataSelf.m_isDurationDontHurt || (IType != SkillManage.TypeSkill.None && IType != type) || (IType == SkillManage.TypeSkill.龙卷风群 && type == SkillManage.TypeSkill.龙卷风群) || (IType == SkillManage.TypeSkill.龙卷风移动 && type == SkillManage.TypeSkill.龙卷风移动) || (IType == SkillManage.TypeSkill.火龙卷 && type == SkillManage.TypeSkill.火龙卷)) return false;

        // Horizontal and vertical knock-back are zeroed so the skill's own motion is not mixed
        // with normal hurt flight.
        maxHeight.Value = Mathf.Max(0, curHeight.Value);
        gravity.Value = distance.Value = accelerate.Value = 0;

        ITransformSkill = tf;
        m_skillBase = skill;
        IDataSelf.m_stringFinishEvent = m_skillBase.m_stringFinishEvent;
        SkillHelper.setSkillType(this, type);

        StartCoroutine("coroutine_dontHurt", skill.m_durationDontHurt);
        this.isLastAttack = isLastAttack;
        //设置技能数据
        var sed = GetSkillEnemyData(type);
        // Both tornado types store a pull centre and range before the event. The group tornado
        // centres on the skill transform and the fire tornado centres on the player.
        switch (type)
        {
            case SkillManage.TypeSkill.None:
                break;
            case SkillManage.TypeSkill.龙卷风群:
                {
                    SkillResume();
                    ISetLock(true);
                    IDataSelf.m_vec3Position = tf.position;
                    IDataSelf.m_FskillRange = ((SkillEnemyDataLJFQ)sed).m_range;
                    // When CheckSkillBreakDead is false, no event is sent, but the skill type and
                    // coroutine are already set and the method still returns true.
                    if (CheckSkillBreakDead())
                    {
                        fsm.SendEvent(Fsm_Event_HurtSkill);
                    }
                    ISetLock(false);
                }
                break;
            case SkillManage.TypeSkill.火龙卷:
                {
                    SkillResume();
                    ISetLock(true);
                    IDataSelf.m_vec3Position = PlayerControl.Instance.trans.position;
                    IDataSelf.m_FskillRange = ((SkillEnemyDataHLJ)sed).m_range;
                    if (CheckSkillBreakDead())
                    {
                        fsm.SendEvent(Fsm_Event_HurtSkill);
                    }
                    ISetLock(false);
                }
                break;
            default:
                SkillResume();
                ISetLock(true);
                if (CheckSkillBreakDead())
                {
                    fsm.SendEvent(Fsm_Event_HurtSkill);
                }
                ISetLock(false);
                break;
        }

        return true;
    }

    /// <summary>
    /// Applies skill damage only when a skill configuration exists. In the teaching tutorial, HP is
    /// set to zero and no combo is counted.
    /// </summary>
    protected override void SkillLostBlood()
    {
        if (SkillBase.s_skillConfig!=null)
        {
            var isCrit = false;
            int damage = 0;
            if (isTutorial != null && isTutorial.Value && TutorialManager.instance.IsTeachingSkill())
            {
                skillCurHP.Value = 0;
                damage = (int)PlayerControl.Instance.shipsContrl.healthy.GetSkillAttackValue(SkillBase.s_skillConfig, false, out isCrit);
                LostBloodUI(trans, damage, isCrit);
            }
            else
            {
                damage = (int)PlayerControl.Instance.shipsContrl.healthy.GetSkillAttackValue(SkillBase.s_skillConfig, false, out isCrit);
                skillCurHP.Value = Mathf.Max(skillCurHP.Value - damage, 0);
                LostBloodUI(trans, damage, isCrit);
                PlayerControl.Instance.RefreshCombo(1);
            }
            
            if (!(skillCurHP.Value > 0))
            {
                canEnterDead.Value = true;
            }

            PlayerControl.Instance.playerAction.CheckCurHurtEnemy(this);

			// Reads as isLastAttack || (m_isHitFly && HP <= 0), and only then &&
			// hasSkillHitFlyEvent. It chooses the event that SetSkillState later sends.
			if ((isLastAttack || m_skillBase.m_isHitFly && skillCurHP.Value <= 0) && hasSkillHitFlyEvent)
			{
				IDataSelf.m_stringFinishEvent = Fsm_Event_SkillHitFly;
			}
			else
			{
				IDataSelf.m_stringFinishEvent = m_skillBase.m_stringFinishEvent;
			}
        }
    }
    #endregion

    #region 攻击玩家
    /// <summary>
    /// 光环攻击玩家
    /// </summary>
    public void OnLightAttackHurt(bool isEnter)
    {
        if (isEnter)
        {
            lightTime = 0;
            if (PlayerControl.Instance.OnHurt(trans, HurtType.普通受伤, attribute.attack))
            {
                SetPlayerHurt(true);
            }
        }
        else
        {
            if (lightTime < lightAttackInterval)
            {
                lightTime += Time.deltaTime;
            }
            else
            {
                lightTime = 0;
                if (PlayerControl.Instance.OnHurt(trans, HurtType.普通受伤, attribute.attack))
                {
                    SetPlayerHurt(true);
                }
            }
        }
    }

    /// <summary>
    /// 攻击玩家直接满血怪攻击
    /// </summary>
    /// <param name="hurtType">玩家的受伤类型</param>
    public void AttackPlayer(HurtType hurtType)
    {
		PlayerControl.Instance.OnHurt(trans, hurtType, attribute.attack);
    }

    #endregion
    
    #region 吸怪

    /// <summary>
    /// 开始吸怪
    /// </summary>
    /// <param name="absorbData">吸怪数据</param>
    /// <param name="target">目标位置</param>
    /// <returns>false 正在吸怪中 true 开始吸怪</returns>
    public bool StartAbsorb(EnemyAbsorbData absorbData,Vector3 target)
    {
        if (!isAbsorb.Value)
        {
            this.absorbData = absorbData;

			// The target keeps the enemy's own x, so the pull only moves it in y and z (only z
			// without centre absorb). The direction is fixed here and is not recomputed while moving.
			target.x = trans.position.x;
			absorbTarget = target;
			absorbStartspeed = 0;
			absorbForward = (absorbTarget - trans.position).normalized;

			isAbsorb.Value = true;
			// A centre absorb pulls in y as well. Otherwise the target is flattened to the enemy's
			// height, and the pull starts only if the enemy is on the ground. If not, isAbsorb is
			// true but the enemy does not move.
			if (EnemyManager.instance.isAbsorbCenter)
				isAbsorbStart = true;
			else
			{
				absorbTarget.y = trans.position.y;
				absorbForward = (absorbTarget - trans.position).normalized;
				isAbsorbStart= curHeight.Value == 0;
            }
			return true;
        }
        return false;
    }


    /// <summary>
    /// 结束吸怪
    /// </summary>
    public void EndAbsorb()
    {
        if (isAbsorb.Value)
        {
            isAbsorb.Value = false;
        }
    }

    /// <summary>
    /// 吸怪
    /// </summary>
    private void UpdateAbsorb()
    {
        if (isAbsorb.Value && isAbsorbStart)
        {
            float subY = absorbStartspeed * Time.deltaTime + 0.5f * absorbData.accelerate * Time.deltaTime * Time.deltaTime;

            absorbStartspeed += absorbData.accelerate * Time.deltaTime;

            Vector3 target = trans.position + absorbForward * subY;

			// A non-positive dot product means this step would reach or pass the target, so the
			// enemy snaps to it and the pull stops.
			if (Vector3.Dot(absorbForward, absorbTarget - target)<=0)
			{
				// curHeight follows every vertical move so the FSM's height stays consistent.
				curHeight.Value += this.absorbTarget.y - trans.position.y;
				trans.position = this.absorbTarget;
                isAbsorbStart = false;
            }
            else
            {
                curHeight.Value += target.y- trans.position.y;
                trans.position = target;
            }
        }
    }

    #endregion

    #region 模型大小
    /// <summary>
    /// 设置模型缩放
    /// </summary>
    public void SetModelTargetScale(float scale)
    {
        modelTargetScale = scale;
		modelScaleState = 0;
	}

    /// <summary>
    /// 设置玩家受到怪的伤害
    /// </summary>
    public void SetPlayerHurt(bool isHurt)
    {
        if(isPlayerHurt!=null)
        {
            isPlayerHurt.Value = isHurt;
        }
    }

    /// <summary>
    /// 更新模型缩放
    /// </summary>
    private void UpdateModelScale()
    {
        if (model)
        {
            if (curModelScale > modelTargetScale)
			{
				if (modelScaleState!=1)
					modelScaleState = 1;
				curModelScale -= scaleMinSpeed * Time.deltaTime;
				if (curModelScale <= modelTargetScale)
				{
					curModelScale = modelTargetScale;
					modelScaleState = 0;
                }
				model.localScale = Vector3.one * curModelScale;
			}
			else if (curModelScale < modelTargetScale)
			{
				if(modelScaleState!=2)
                {
					modelScaleState = 2;
					scaleMaxSpeed = (modelTargetScale - curModelScale) / scaleMaxTime;
                }
				curModelScale += scaleMaxSpeed * Time.deltaTime;
				if (curModelScale >= modelTargetScale)
				{
					curModelScale = modelTargetScale;
					modelScaleState = 0;
				}
				model.localScale = Vector3.one * curModelScale;
			}
		}
    }
    #endregion

    #region MonoBehvaiour

    /// <summary>
    /// Runs only while the game is running and after FieldActive. The activeDelay countdown returns
    /// early, so nothing else updates until the delay ends.
    /// </summary>
    private void LateUpdate()
    {
        if (Master.GameState != GameState.Running)
            return;

        if(isActive)
        {
			if (!isFieldActive.Value)
			{
				if (activeDelay > 0)
				{
					activeDelay -= Time.deltaTime;
					return;
				}
				isFieldActive.Value = true;
			}
			if (!isGetLimit)
			{
				isGetLimit = true;
				// Limits are fetched once per spawn and then reused each frame.
				leftLimited = EnemyManager.instance.GetLeftLimited(sideOffset);
				rightLimited = EnemyManager.instance.GetRightLimited(sideOffset);
			}
			SkillHelper.updateSkill(this);

            UpdateHurtAlpha();
            UpdateAbsorb();
            UpdateModelScale();
            UpdateMirrorEffectsRotate();

			if (!isEnterField.Value)
			{
				isEnterField.Value = trans.position.z >= leftLimited && trans.position.z <= rightLimited;
			}
			else
			{
				var pos = trans.position;
				// In push mode, the limit on the side the enemy faces (picked by the z-scale sign)
				// is computed with pushSideOffset instead of sideOffset.
				if (isPushEnemy)
				{
					if (trans.localScale.z < 0)
					{
						pos.z = Mathf.Clamp(pos.z, EnemyManager.instance.GetLeftLimited(pushSideOffset), rightLimited);
					}
					else
					{
						pos.z = Mathf.Clamp(pos.z, leftLimited, EnemyManager.instance.GetRightLimited(pushSideOffset));
					}
				}
				else
				{
					pos.z = Mathf.Clamp(pos.z, leftLimited, rightLimited);
				}
				// Keeps the enemy at or above minY. Height is reset only when y exactly equals the
				// player's y.
				pos.y = Mathf.Max(pos.y, minY);
				if(pos.y == PlayerControl.Instance.trans.position.y && curHeight.Value!=0)
					curHeight.Value = 0;

				trans.position = pos;
			}

			// The current camera screen edges are copied into the FSM every frame.
			leftSide.Value = CameraFollow.Instance.leftScreenSide;
			rightSide.Value = CameraFollow.Instance.rightScreenSide;
			upSide.Value = CameraFollow.Instance.upScreenSide;

            // During the player's end skill, living enemies that are not part of it and not hurt
            // are paused.
            if (PlayerControl.Instance.isEndSkill && !isEndSkill && !isHurtState.Value && !CheckDead())
            {
                SkillPause();
            }
            // Ten seconds after HP reaches zero the enemy is recycled. curDeadTime is reset only
            // in Init.
            if(CheckDead())
            {
                if(curDeadTime<10)
                {
                    curDeadTime += Time.deltaTime;
                }
                else
                {
                    //回收
                    Recycle();
				}
            }
			// Resumes again each frame in which no skill or end skill is active.
			if (!SkillManage.isSkill() && !PlayerControl.Instance.playerAction.IsEndSkillState())
                SkillResume();
		}
    }

	/// <summary>
	/// Drives the flash set by the hit methods: it raises the tint alpha to maxAlpha, lowers it
	/// back to 0, then returns to idle.
	/// </summary>
	private void UpdateHurtAlpha()
	{
        if (colorMaterials!=null)
        {
            if (curAlphaState == 1)
            {
                if (curAlpha < maxAlpha)
                {
                    curAlpha += alphaSpeed * Time.deltaTime;
                }
                if (curAlpha >= maxAlpha)
                {
                    curAlpha = maxAlpha;
                    curAlphaState = 2;
                }
                ResetRendererColor(curAlpha);
            }
            else if (curAlphaState == 2)
            {
                if (curAlpha > 0)
                {
                    curAlpha -= alphaSpeed * Time.deltaTime;
                }
                if (curAlpha <= 0)
                {
                    curAlpha = 0;
                    //关闭残影
                    curAlphaState = 0;
                }
                ResetRendererColor(curAlpha);
            }
        }
	}
	#endregion

	/// <summary>
	/// 掉落收集物
	/// </summary>
	public void LostPickup()
    {
        if (isTutorial != null && isTutorial.Value)
            return;

        var totalCount = 0;
        // 铁块
        var ironCount = Random.Range(lostItemData.minLostCount,lostItemData.maxLostCount+1);
        // 钻石
        var diamondCount = Random.Range(0f, 1f) < lostItemData.lostDiamondRate ? lostItemData.lostDiamondCount : 0;

        var stoneCount = Random.Range(0f, 1f) < lostItemData.lostStoneRate ? lostItemData.lostStoneCount : 0;

        // Diamonds and stones take the first collectible slots and iron fills the rest. For
        // example, iron 3, diamond 2, stone 0 gives 3 slots: two diamonds and one iron. Iron 1,
        // diamond 2, stone 1 gives three slots with no iron.
        totalCount += Mathf.Max(ironCount, diamondCount + stoneCount);
        var isWeapon = PlayerControl.Instance.shipsContrl.weaponId < 3;
        var lostProps = new System.Collections.Generic.List<int[]>();
		for (int i = 0; i < lostPropData.Length; i++)
		{
            // Prop ID 5 is skipped unless weaponId is below 3. Prop ID 6 is skipped while
            // CheckWingShow is true.
            if (!isWeapon && lostPropData[i].propID == 5)
                continue;
            if (PlayerControl.Instance.characterModelCtrl.CheckWingShow() && lostPropData[i].propID == 6)
                continue;
            if (lostPropData[i].num > 0 && Random.Range(0f, 1f) < lostPropData[i].rate)
            {
				lostProps.Add(new int[] { lostPropData[i].propID, lostPropData[i].num});
                totalCount += lostPropData[i].num;
			}
        }

		// The array covers props too. Slots not taken by diamonds or stones, including those
		// counted for props, are filled with 1.
		int[] lostItems = new int[totalCount];

		for (int i = 0; i < lostItems.Length; i++)
		{
			if (diamondCount > 0)
			{
				diamondCount--;
				lostItems[i] = 2;
			}
			else if (stoneCount > 0)
			{
				stoneCount--;
				lostItems[i] = 3;
			}
			else
			{
                lostItems[i] = 1;
            }
		}

		lostItems = CommonTools.RandomArrayElements(lostItems);

        // Targets are spread around the ground point beneath the enemy, found by subtracting
        // curHeight.
        var endPositions = EnemyManager.instance.GetLostCoinTargets(trans.position+Vector3.down*curHeight.Value, totalCount);

        int nextPropIndex = 0;
        // The first end positions go to prop units in list order, decrementing each count until it
        // reaches 0. The remaining positions spawn lostItems at the same index.
        for (int i = 0; i < endPositions.Length; i++)
        {
            if (nextPropIndex < lostProps.Count)
            {
                if (lostProps[nextPropIndex][1] > 0)
                {
					var spawnObj = SpawnManager.Instance.GetSpawnObject(SpawnType.道具, lostProps[nextPropIndex][0]);
					spawnObj.transform.position = trans.position;
					spawnObj.transform.rotation = Quaternion.identity;
					spawnObj.SetActive(true);
					var ps = spawnObj.GetComponent<PropSpawn>();
					ps.Init(endPositions[i]);
                    if (lostProps[nextPropIndex][0] == 5)
                    {
                        // Weapon drops carry the next weapon id.
                        ps.SetWeaponId(PlayerControl.Instance.shipsContrl.weaponId + 1);
                    }
                    lostProps[nextPropIndex][1]--;
					if(lostProps[nextPropIndex][1]==0)
						nextPropIndex++;
				}
            }
            else
            {
				var spawnObj = SpawnManager.Instance.GetSpawnObject(SpawnType.收集物, lostItems[i]);
				spawnObj.transform.position = trans.position;
				spawnObj.transform.rotation = Quaternion.identity;
				spawnObj.SetActive(true);
				var ps = spawnObj.GetComponent<PickupSpawn>();
                ps.InitLostItemAttribute();
				ps.Init(endPositions[i], Random.Range(-30f, 30f));
			}
			
		}
    }

    /// <summary>
    /// pushSideOffset is never below sideOffset. For example, passing 0 with sideOffset 0.5 stores
    /// 0.5.
    /// </summary>
    public void SetPushEnemyData(float sideOffset, bool isPushEnemy)
    {
        this.pushSideOffset = Mathf.Max(sideOffset, this.sideOffset);
        this.isPushEnemy = isPushEnemy;
    }

    #region 外部接口调用

    protected override Animation GetEnemyAnimation()
    {
        return GetComponentInChildren<Animation>();
    }

    /// <summary>
    /// The FSM is paused together with the base pause.
    /// </summary>
    protected override void Pause()
    {
        base.Pause();

        if (fsm != null)
            fsm.pause = true;
    }

    /// <summary>
    /// An enemy in its death fade-out is not skill-paused.
    /// </summary>
    public override void SkillPause()
    {
        if (!isDeadFadeOut)
        {
            base.SkillPause();
        }
    }

    protected override void Resume()
    {
        base.Resume();
        
        if (fsm != null)
            fsm.pause = false;
    }

    /// <summary>
    /// The FSM values are synced before the base skill flight runs.
    /// </summary>
    protected override void SkillLostBloodFly(SkillEnemyDataFSM fsm)
    {
        sync_fsm(fsm);
        base.SkillLostBloodFly(fsm);
    }

    protected override void SkillResetHeight()
    {
        curHeight.Value = 0;
    }

    /// <summary>
    /// Sends the finish event chosen in OnHurtSkill or SkillLostBlood.
    /// </summary>
    protected override void SetSkillState()
    {
        fsm.Fsm.Event(IDataSelf.m_stringFinishEvent);
    }

    #endregion

    /// <summary>
    /// Returns one-element arrays holding the collider's z extent, or the position when there is no
    /// BoxCollider.
    /// </summary>
    public override float[] getMinZ()
    {
        if (m_colliderBox == null)
        {
            return new float[] { trans.position.z };
        }
        return new float[]{m_colliderBox.bounds.min.z};
    }

    public override float[] getMaxZ()
    {
        if (m_colliderBox == null)
        {
            return new float[] { trans.position.z };
        }
        return new float[] { m_colliderBox.bounds.max.z };
    }
}
