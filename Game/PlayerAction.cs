/*
 * Drives the player character's action state machine. SetState performs the one-time entry work
 * for a new ActionState: it resets counters, sets speed and dispatches a PlayerAnimatorEvent to
 * the character model. OnUpdate is the public per-frame entry and routes to a per-state Update
 * method that watches animator state names, tags and normalized time to move the character and
 * decide when the state is over. Attacks read the PlayerAttackDataConfig tables rebuilt by
 * ChangeWeaponEffect, walk their hit keyframes against enemies or the PK AI, apply hit freezes,
 * and play effect objects that are parked at y 1000 when idle. Knockback, PK hurt, bounce and roll
 * motions share the fields curTime, totalTime, startSpeed, accelerate and curHurtHeight, so
 * switching states mid-motion reinitialises or abandons them. Init must run before OnUpdate
 * because it caches the controllers and effect tables every other method uses.
 */
using Chronos;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAction : MovementBehaviour
{
	public enum ActionState
	{
		None,
		Stand,			//待机
		Run,			//移动
		Attack,			//攻击
		Skill,			//技能
		SkillBQ,		//技能蓄气
		Hurt,			//受伤
		Dead,			//死亡
		SkillNext,		//技能下一招
		CG,				//CG
		Bounce,			//弹到场景上
		Fall,			//掉落地上
		WeakFail,		//弱点失败
		EndSkill,		//终结技
		BossAction,		//出场动作
		HeadWeakFail,	//护盾弱点失败动作
		Push,			//被推状态
		SpecialAttack,		//特殊攻击
		DefendMoveBack,		//防御后移状态
		Roll,				//翻滚
		PK受伤,				//PKHurt
		PK受伤浮空,			//PKHurtFly
		PKFinishStart,		//终结技起手
		PKFinishRush,		//终结技冲刺
		PKFinishAction,		//终结技
		PKFinishHurt,		//终结技受伤
		PKStart,			//开场动画
		PKDead,				//PK死亡
		PKWin,				//PK胜利
	}

    /// <summary>
    /// Animator state names and tags compared with IsName and IsTag. Numbered combo clips are built
    /// as attackAnimName plus an index starting at 1, e.g. Attack1, Attack2.
    /// </summary>
    public string standAnimName = "Stand";
    public string runAnimName = "Run";
    public string attackAnimName = "Attack";
    public string specialAttackAnimName = "SpecialAttack";
	public string hurt1AnimName = "Hurt1";
    public string hurt2AnimName = "Hurt2";
	public string QTEArmWeakFailAnimName = "QTE_Fail";
    public string QTEActionAnimName = "QTE_出场_player";
	public string QTEHeadWeakFailAnimName = "QTE_QTE2_player";

    /// <summary>
    /// Combo input window in seconds: CheckDoubleAttack queues the next step only when the time
    /// left in the current clip plus its end freeze is between 0 and this value.
    /// </summary>
    public float doubleAttackTime = 0.1f;

    /// <summary>
    /// Downward acceleration for PK hurt arcs, used to derive the launch speed in SetState and to
    /// integrate height in UpdatePKHurt and UpdatePKHurtFly.
    /// </summary>
    public float hurtGravity = 25.0f;
    //连击移动页面接触关键帧
    public float hurtKeyframe = 1.0f;
	/// <summary>
	/// Length of the landing clip: the FallGround event fires this long before a bounce reaches its
	/// target, so the clip ends at touchdown.
	/// </summary>
	public float bounceFallAnimTime = 0.433f;

    /// <summary>
    /// Seconds the player must stay in Stand outside PK mode before UpdateStand calls
    /// GroundManager.ShowGoAnimation.
    /// </summary>
    public float goAnimShowTime = 5.0f;

    public string PKFinishStartAnimName = "PK终结技试探";
    public string PKFinishActionAnimName = "PK终结技施展";
    public string PKFinishHurtAnimName = "PK终结技受伤";
    public string riseAnimName = "倒地起身";
    public string hurtFlyStandAnimName = "PK受伤浮空落地起身";
    public string defendHurtAnimName = "防御中受击";

    /// <summary>
    /// Starts at -1 so the first ChangeWeaponEffect call is not mistaken for a repeat of the same
    /// data id.
    /// </summary>
    private int curAttacksDataId = -1;

    PlayerAnimatorControl aniControl;
    PlayerControl playerCtrl;
    /// <summary>
    /// Written through SetState so entry logic runs, although some Update methods assign None
    /// directly to end a state.
    /// </summary>
    [HideInInspector]
    public ActionState curState;

    ModelControl modelControl;

	bool isAttack = false;
	bool isDoubleAttack = false;

	/// <summary>
	/// attackId is the queued combo step, advanced by CheckDoubleAttack; curAttackId is the step
	/// whose data is in use; attackKeyId indexes the hit keyframes inside that step's attackData.
	/// </summary>
	int attackId = 0;
	int curAttackId = 0;
	int attackKeyId = 0;

	string curAttackAniName;
	string nextAttackAniName;

	/// <summary>
	/// freezeTime counts up toward freezeTotalTime for both the mid-attack hit freeze and the
	/// end-of-clip freeze; the two flags below say which one is running.
	/// </summary>
	float freezeTime = 0.0f;
	float freezeTotalTime = 0.0f;
	bool isAttackFrameFreeze = false;
	bool isLastFrameFreeze = false;

	bool isInitAttackSpeed = false;

    /// <summary>
    /// Horizontal acceleration shared by several motions: attack movement (set negative by
    /// InitAttackSpeed), Hurt knockback (UpdateHurt) and PK hurt. The PK launch speeds in SetState
    /// are derived from whatever value it holds at that moment, and the wall rebound in
    /// UpdatePKHurtFly flips its sign.
    /// </summary>
    [HideInInspector]
    public float accelerate;

    /// <summary>
    /// Duration of the current timed motion: attack movement, Hurt knockback, the PK hurt arc or
    /// the PKFinishStart wind-up. UpdateAttackSpeed counts it down, while the hurt methods compare
    /// curTime against it.
    /// </summary>
    float totalTime;

	/// <summary>
	/// Facing requested for the next combo step by TurnDirById: 1 turns left, 2 turns right and 0
	/// keeps facing. UpdateAttack consumes and resets it when that step starts.
	/// </summary>
	int turnId = 0;

	float delay = 0;

	bool autoRun = false;

	bool isHurt = false;

	/// <summary>
	/// Attack effect objects indexed [config][combo step][effect], parallel to
	/// attackDataCfg[i].attackDataArray[j].effectName. An entry stays null when its name is empty
	/// or not found.
	/// </summary>
	GameObject[][][] attackEffects = null;
	EffectComponentInfo[][][] attackEffectsComp = null;
    string curHurtAnimName = null;
	/// <summary>
	/// Copied from the Hurt param. Only 1 makes UpdateHurt compute a knockback motion and makes
	/// IsForceHurtState return true.
	/// </summary>
	int hurtId = 0;	//0为硬直，1位飞行
	bool isInitHurt = false;

	float curTime;

	/// <summary>
	/// Index into attackDataCfg for the running combo, taken from attackGroupId and clamped to the
	/// last config by CheckAttackGroupId.
	/// </summary>
	int curAttackCfgId = 0;
	int preAttackGroupId = -1;
	int curAttackGroupId = 0;
	int attackGroupIndex = 0;
	PlayerAttackDataConfig[] attackDataCfg;

	/// <summary>
	/// Remaining play time per [config][step], set to the longest particle duration returned by
	/// CommonTools.PlayEffect. When it reaches 0, UpdateEffectsTime parks that step's effects at y
	/// 1000.
	/// </summary>
	float[][] effectsTime;
	/// <summary>
	/// Per-effect start delays, copied from effectDelayTimes at each attack start and counted down
	/// by UpdateAttackEffect.
	/// </summary>
	float[][][] effectsDelayTime;

	EnemyTrackInfo trackInfo;

	public float hurtHeight;//受伤高度
	public float hurtDistance;//受伤水平移动距离
	public bool openAutoRun;

	bool isQTEPlaying = false;
	string curQTEAnimName = null;

	/// <summary>
	/// Signed vertical acceleration for the 后退击飞受伤 knockback arc; UpdateHurt computes it as a
	/// negative value.
	/// </summary>
	[HideInInspector]
	public float gravity;//重力度,匀减速会用到
	/// <summary>
	/// Vertical speed of the current arc, with upward as positive. UpdateHurt adds the negative
	/// gravity, the PK methods subtract hurtGravity, and it is reset to 0 when a PK fall from rest
	/// starts.
	/// </summary>
	float startSpeed;//y轴向上划道
	/// <summary>
	/// Sequence of config ids, cycled one per combo start by CheckAttackGroupId. It needs at least
	/// one element, because entering Attack indexes it.
	/// </summary>
	public int[] attackGroupId;

	/*特殊攻击*/
	//起始攻击光效
	GameObject[] specialAttackEffects = null;
	EffectComponentInfo[] specialAttackEffectsComp = null;
	PlayerAttackDataArray specialAttackDataArray;
	//光效播放时间
	float specialEffectsTime = 0.0f;
	float[] specialEffectDelayTime = null;

	//PK受伤僵直时间
	[HowinInspectorLabel("PK受伤僵直时间")]
	public float PKFreezeTime = 0.35f;
	/// <summary>
	/// Remaining PK hit-freeze time. It is counted down only after the hurt clip has been pinned at
	/// PKFreezeNormalTime.
	/// </summary>
	float curPKFreezeTime = 0f;
	bool isPKFreezeKeyframe = false;
	/// <summary>
	/// Unit direction the PK hit pushes the player, taken from the AI's relative forward when the
	/// hit starts. A wall rebound reverses motion through the sign of hurtInitVelocity, not through
	/// this vector.
	/// </summary>
	Vector3 curPKHurtForward;
	bool isDownAnimPlayed = false;
	bool isPKInAir = false;
	/// <summary>
	/// Time from launch to the top of the PK fly arc; when curTime passes it, the fall clip starts.
	/// </summary>
	float PK_UpTime;
	/// <summary>
	/// Horizontal speed along curPKHurtForward during PK hurt. It drops by accelerate*dt each step
	/// and is negative or zero after a wall rebound.
	/// </summary>
	float hurtInitVelocity;
	//撞屏失速
	[HowinInspectorLabel("撞屏失速")]
	public float lostSpeedx = 18f;
	/// <summary>
	/// Z limits of the camera view, inset by the player's sideOffset. They are refreshed every
	/// UpdatePKHurtFly frame and used as walls.
	/// </summary>
	float leftSide;
	float rightSide;
	/// <summary>
	/// Normalized time in the hurt clip at which the PK hit freeze pins the animation.
	/// </summary>
	public float PKFreezeNormalTime = 0.2f;

	/*终结技*/
	//起手攻击光效
	//起始攻击光效
	GameObject[] pkFinishStartAttackEffects = null;
	EffectComponentInfo[] pkFinishStartAttackEffectsComp = null;
	PlayerAttackDataArray pkFinishStartAttackDataArray;
	//光效播放时间
	float pkFinishStartTime = 0.0f;
	float[] pkFinishStartEffectDelayTime = null;
	//终结技爆气时长
	[HowinInspectorLabel("终结技爆气时长")]
	public float PKFinishStartTime = 0.5f;
	[HideInInspector]
	public GameObject PKFinishCameraObj;
	[HideInInspector]
	public Vector3 PKFinishHurtPos;
	[HideInInspector]
	public Vector3 PKFinishHurtScale;
	GameObject[] hurtEffects = null;
	EffectComponentInfo[] hurtEffectsComp = null;
	[HideInInspector]
    public Transform[] hurtPoses = null;
	GameObject PKFinishStartEffect = null;
	GameObject PKFinishRushEffect = null;
	[HideInInspector]
	public GameObject PKFinishActionEffect = null;
	/// <summary>
	/// Z intervals of the player's and the AI's finishing-move reach. They are rebuilt each
	/// PKFinishRush frame and tested with HasMixed.
	/// </summary>
	float minAtkX = 0;
	float maxAtkX = 0;
	float minAtkXE = 0;
	float maxAtkXE = 0;
	/// <summary>
	/// Chronos clock named AttackEffect. Its localTimeScale mirrors the attack animator speed so
	/// that effect particles follow slow-downs. It is null when no Timekeeper exists, and each use
	/// checks for that.
	/// </summary>
	GlobalClock AttackEffectGlobalClock;
	[HideInInspector]
	public GameObject PKDefendEffect = null;
	ParticleSystem[] pkDefendEffects = null;
	bool isRoll = false;
	bool skipPKHurtUpdate = false;

	/// <summary>
	/// Set when PKWin is requested while the PK end camera effect blocks state changes. It records
	/// the win without entering the state.
	/// </summary>
	[HideInInspector]
	public bool isWinState = false;

	[HideInInspector]
	public Vector3 PKFinishActionPos;
	[HideInInspector]
	public Vector3 PKFinishActionScale;
	Vector3 tempPos;
	/// <summary>
	/// 1 for a forward roll and -1 for a backward roll. UpdateRoll multiplies the forward vector by
	/// it and negates it again when facing left.
	/// </summary>
	int rollDir;
	HurtType hurtType;
	/// <summary>
	/// Height the hurt arcs have currently lifted the character above its base level. States that
	/// must start on the ground subtract it from the position and zero it.
	/// </summary>
	[HideInInspector]
	public float curHurtHeight;
	/// <summary>
	/// Side the player is knocked toward. For a PK launch it is true when the player is at lower z
	/// than the AI, and it selects which screen edge acts as the wall.
	/// </summary>
	bool isHurtLeft;

	/// <summary>
	/// Caches the controllers, enters PKStart or Stand, and builds the effect tables. It must be
	/// called once PlayerControl.Instance and its character model exist.
	/// </summary>
	public void Init()
	{
		playerCtrl = PlayerControl.Instance;
		aniControl = playerCtrl.characterModelCtrl.aniControl;
		if (GameControl.instance.isPKMode) {
			SetState(ActionState.PKStart);
		}
		else SetState(ActionState.Stand);
		// Without a Timekeeper the clock stays null and effects play at normal speed.
		if (Singleton<Timekeeper>.instance != null) {
			AttackEffectGlobalClock = Singleton<Timekeeper>.instance.Clock("AttackEffect");
		}
		// modelControl must be set before ChangeWeaponEffect, which reads weapon ids and attack
		// data from it.
		modelControl = playerCtrl.modelControl;

		ChangeWeaponEffect(playerCtrl.shipsContrl.weaponId);

		if (GameControl.instance.isPKMode) {
			// The finishing-move camera prefab is chosen by playerId and kept inactive until
			// PKFinishAction.
			PKFinishCameraObj = GameObject.Instantiate(Resources.Load("PKFinishCamera/PKFinish_" + GameControl.instance.playerId)) as GameObject;
			PKFinishCameraObj.SetActive(false);
			if (GameHelper.isGame) {
				PKGameRunPanel.instance.ContinueCountDown();
			}
		}
	}

	/// <summary>
	/// Rebuilds everything tied to the current weapon: the animator's attacksIndex, the attack,
	/// special and PK finish-start data, and the effect objects looked up by name under the model.
	/// The old effects are reset and deactivated first. The new ones are found and activated so
	/// their components can be gathered, then the closing HideAttackEffect(false) parks them at y
	/// 1000.
	/// </summary>
	public void ChangeWeaponEffect(int weaponId) {
		// Weapons 1 to 3 map to the model's weapon data ids; any other id uses data id 0.
		int dataId = 0;
		if (weaponId == 1) {
			dataId = modelControl.weapon1;
		}
		else if (weaponId == 2) {
			dataId = modelControl.weapon2;
		}
		else if (weaponId == 3) {
			dataId = modelControl.weapon3;
		}

		// Same data as before: the tables are already built, so nothing changes, including the
		// animator parameter.
		if (curAttacksDataId == dataId) return;
		curAttacksDataId = dataId;

		if (GameControl.instance.isPKMode) {
			if (modelControl.allAttacksData.Length > 1) {
				// attacksIndex is set only when the model has more than one attack set; a
				// single-set model keeps the animator default.
				playerCtrl.characterModelCtrl.SetInteger("attacksIndex", dataId);
			}
		}
		else {
			if (modelControl.allAttacksData.Length > 1) {
				playerCtrl.characterModelCtrl.SetInteger("attacksIndex", dataId);
			}
		}


		// Resets the previous weapon's effects to their local positions and deactivates them
		// before the arrays are replaced.
		HideAttackEffect(true);

		if (GameControl.instance.isPKMode) {
			attackDataCfg = modelControl.PKAllAttacksData[dataId].attackDataCfg;
		}
		else {
			attackDataCfg = modelControl.allAttacksData[dataId].attackDataCfg;
		}

		if (GameControl.instance.isPKMode) {
			specialAttackDataArray = modelControl.PKSpecialAttackData[dataId];
		}
		else {
			specialAttackDataArray = modelControl.specialAttackData[dataId];
		}
		pkFinishStartAttackDataArray = modelControl.PKFinishStartAttackData;

		// Allocates the jagged tables so that [i][j] matches attackDataCfg[i].attackDataArray[j].
		// For example, two configs with 3 and 2 steps give effectsTime rows of length 3 and 2.
		effectsTime = new float[attackDataCfg.Length][];
		effectsDelayTime = new float[attackDataCfg.Length][][];
		attackEffects = new GameObject[attackDataCfg.Length][][];
		attackEffectsComp = new EffectComponentInfo[attackDataCfg.Length][][];
		preAttackGroupId = -1;
		attackGroupIndex = 0;
		for (int i = 0; i < attackEffects.Length; i++) {
			effectsTime[i] = new float[attackDataCfg[i].attackDataArray.Length];
			effectsDelayTime[i] = new float[attackDataCfg[i].attackDataArray.Length][];
			attackEffects[i] = new GameObject[attackDataCfg[i].attackDataArray.Length][];
			attackEffectsComp[i] = new EffectComponentInfo[attackDataCfg[i].attackDataArray.Length][];
			for (int j = 0; j < attackEffects[i].Length; j++) {
				attackEffects[i][j] = new GameObject[attackDataCfg[i].attackDataArray[j].effectName.Length];
				attackEffectsComp[i][j] = new EffectComponentInfo[attackDataCfg[i].attackDataArray[j].effectName.Length];
				effectsDelayTime[i][j] = new float[attackDataCfg[i].attackDataArray[j].effectDelayTimes.Length];
				for (int k = 0; k < attackEffects[i][j].Length; k++) {
					// An empty name leaves a null slot, which HideAttackEffect skips.
					if (!string.IsNullOrEmpty(attackDataCfg[i].attackDataArray[j].effectName[k])) {
						Transform effect = CommonTools.FindChildByName(modelControl.transform, attackDataCfg[i].attackDataArray[j].effectName[k]);
						if (effect) {
							attackEffects[i][j][k] = effect.gameObject;
							// The effect is activated here so the component searches and later
							// playback work on a live object; HideAttackEffect(false) at the end
							// moves it out of view.
							CommonTools.SetSafeActive(attackEffects[i][j][k], true);
							attackEffectsComp[i][j][k] = new EffectComponentInfo();
							attackEffectsComp[i][j][k].particles = attackEffects[i][j][k].GetComponentsInChildren<ParticleSystem>(true);

							for (int p = 0; p < attackEffectsComp[i][j][k].particles.Length; p++) {
								// Each particle system gets a TimelineParticleSystemHelper bound
								// to the AttackEffect clock, so these effects are driven by that
								// clock's scale.
								var helper = attackEffectsComp[i][j][k].particles[p].gameObject.AddComponent<TimelineParticleSystemHelper>();
								helper.GlobalClockKeyName = "AttackEffect";
								helper.psystem = attackEffectsComp[i][j][k].particles[p];
							}

							attackEffectsComp[i][j][k].animators = attackEffects[i][j][k].GetComponentsInChildren<Animator>(true);
							// The local position is captured once, so every replay can snap the
							// effect back from its parked spot.
							attackEffectsComp[i][j][k].localPos = attackEffects[i][j][k].transform.localPosition;
						}
						else {
							Debug.LogError("Player attack effect error: " + attackDataCfg[i].attackDataArray[j].effectName[k]);
						}
					}
				}
			}
		}

		// Special-attack effects use the same lookup as normal attacks, but in a flat array
		// indexed like effectName and without clock helpers.
		specialAttackEffects = new GameObject[specialAttackDataArray.effectName.Length];
		specialAttackEffectsComp = new EffectComponentInfo[specialAttackDataArray.effectName.Length];
		specialEffectDelayTime = new float[specialAttackDataArray.effectDelayTimes.Length];
		for (int i = 0; i < specialAttackEffects.Length; i++) {
			if (!string.IsNullOrEmpty(specialAttackDataArray.effectName[i])) {
				Transform effect = CommonTools.FindChildByName(modelControl.transform, specialAttackDataArray.effectName[i]);
				if (effect) {
					specialAttackEffects[i] = effect.gameObject;
					CommonTools.SetSafeActive(specialAttackEffects[i], true);
					specialAttackEffectsComp[i] = new EffectComponentInfo();
					specialAttackEffectsComp[i].particles = specialAttackEffects[i].GetComponentsInChildren<ParticleSystem>(true);
					specialAttackEffectsComp[i].animators = specialAttackEffects[i].GetComponentsInChildren<Animator>(true);
					specialAttackEffectsComp[i].localPos = specialAttackEffects[i].transform.localPosition;
				}
				else {
					Debug.LogError("Player attack effect error: " + specialAttackDataArray.effectName[i]);
				}
			}
		}

		// The PK finishing-move wind-up effects use the model's single PKFinishStartAttackData,
		// whatever the weapon.
		pkFinishStartAttackEffects = new GameObject[pkFinishStartAttackDataArray.effectName.Length];
		pkFinishStartAttackEffectsComp = new EffectComponentInfo[pkFinishStartAttackDataArray.effectName.Length];
		pkFinishStartEffectDelayTime = new float[pkFinishStartAttackDataArray.effectDelayTimes.Length];
		for (int i = 0; i < pkFinishStartAttackEffects.Length; i++) {
			if (!string.IsNullOrEmpty(pkFinishStartAttackDataArray.effectName[i])) {
				Transform effect = CommonTools.FindChildByName(modelControl.transform, pkFinishStartAttackDataArray.effectName[i]);
				if (effect) {
					pkFinishStartAttackEffects[i] = effect.gameObject;
					CommonTools.SetSafeActive(pkFinishStartAttackEffects[i], true);
					pkFinishStartAttackEffectsComp[i] = new EffectComponentInfo();
					pkFinishStartAttackEffectsComp[i].particles = pkFinishStartAttackEffects[i].GetComponentsInChildren<ParticleSystem>(true);
					pkFinishStartAttackEffectsComp[i].animators = pkFinishStartAttackEffects[i].GetComponentsInChildren<Animator>(true);
					pkFinishStartAttackEffectsComp[i].localPos = pkFinishStartAttackEffects[i].transform.localPosition;
				}
				else {
					Debug.LogError("Player attack effect error: " + pkFinishStartAttackDataArray.effectName[i]);
				}
			}
		}

		// Hit effects are shown on the PK AI when a keyframe lands, so they start inactive rather
		// than parked.
		if (modelControl.hurtEffectNames != null) {
			hurtEffects = new GameObject[modelControl.hurtEffectNames.Length];
			hurtEffectsComp = new EffectComponentInfo[modelControl.hurtEffectNames.Length];
			for (int i = 0; i < hurtEffects.Length; i++) {
				if (!string.IsNullOrEmpty(modelControl.hurtEffectNames[i])) {
					Transform effect = CommonTools.FindChildByName(modelControl.transform, modelControl.hurtEffectNames[i]);
					if (effect) {
						hurtEffects[i] = effect.gameObject;
						CommonTools.SetSafeActive(hurtEffects[i], false);
						hurtEffectsComp[i] = new EffectComponentInfo();
						hurtEffectsComp[i].particles = hurtEffects[i].GetComponentsInChildren<ParticleSystem>(true);
						hurtEffectsComp[i].animators = hurtEffects[i].GetComponentsInChildren<Animator>(true);
						hurtEffectsComp[i].localPos = hurtEffects[i].transform.localPosition;
					}
					else {
						Debug.LogError("Hurt effect error: " + modelControl.hurtEffectNames[i]);
					}
				}
			}
		}

		// Attach points on this model where the opponent's hit effects get parented. Empty names
		// leave null entries.
		if (modelControl.hurtPosNames != null) {
			hurtPoses = new Transform[modelControl.hurtPosNames.Length];
			for (int i = 0; i < hurtPoses.Length; i++) {
				if (!string.IsNullOrEmpty(modelControl.hurtPosNames[i])) {
					hurtPoses[i] = CommonTools.FindChildByName(modelControl.transform, modelControl.hurtPosNames[i]);
				}
			}
		}
		
		if (!string.IsNullOrEmpty(modelControl.PKFinishStartEffectName)) {
			Transform effect = CommonTools.FindChildByName(modelControl.transform, modelControl.PKFinishStartEffectName);
			if (effect) {
				PKFinishStartEffect = effect.gameObject;
				PKFinishStartEffect.SetActive(false);
			}
			else PKFinishStartEffect = null;
		}
		if (!string.IsNullOrEmpty(modelControl.PKFinishRushEffectName)) {
			Transform effect = CommonTools.FindChildByName(modelControl.transform, modelControl.PKFinishRushEffectName);
			if (effect) {
				PKFinishRushEffect = effect.gameObject;
				PKFinishRushEffect.SetActive(false);
			}
			else PKFinishRushEffect = null;
		}

		// The finishing-move and defend effects come from the character model controller and stay
		// hidden until their states show them.
		GameObject pkEffect = playerCtrl.characterModelCtrl.pkEndSkillEffect;
		if (pkEffect) {
			PKFinishActionEffect = pkEffect;
			PKFinishActionEffect.SetActive(false);
		}
		else PKFinishActionEffect = null;

		pkEffect = playerCtrl.characterModelCtrl.pkDefendEffect;
		if (pkEffect) {
			PKDefendEffect = pkEffect.gameObject;
			// The effect is activated briefly because GetComponentsInChildren without
			// includeInactive returns only components on active objects.
			PKDefendEffect.SetActive(true);
			pkDefendEffects = PKDefendEffect.GetComponentsInChildren<ParticleSystem>();
			PKDefendEffect.SetActive(false);
		}
		else PKDefendEffect = null;

		// Parks the freshly activated attack and special effects at y 1000 until an attack plays
		// them.
		HideAttackEffect(false);
	}

    /// <summary>
    /// Enters SkillNext at once, skipping SetState's guards, exit handling and resets, apart from
    /// zeroing CurrentSpeed. Any other state passed here only sets curState.
    /// </summary>
    public void SetStateSkillNext(ActionState state, int param)
    {
		curState = state;
        switch(state)
        {
		    case ActionState.SkillNext:
				playerCtrl.CurrentSpeed = 0;
				GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.SkillNext, param, 0));
				break;
        }
    }

    /// <summary>
    /// Central state transition. A request is ignored while the PK end camera plays after a win
    /// (unless it is Stand), and a request to leave Run or DefendMoveBack is ignored while
    /// playerCtrl.stateFrameProtect is set. A real change runs exit work for the old state, resets
    /// speeds, sets stateFrameProtect and then runs the new state's entry work. Requesting the
    /// current state again does nothing, except for PK受伤, which restarts the hit.
    /// </summary>
    public void SetState(ActionState newState, int param=0)
    {
		// During the win camera, only a PKWin request leaves a trace, through isWinState. Every
		// other request except Stand is dropped.
		if (playerCtrl.hasWin && CameraFollow.Instance.isPKEndCameraEffectPlaying
			&& newState != ActionState.Stand) {
			if (newState == ActionState.PKWin) isWinState = true;
		}
		else {
			// Every accepted transition below sets this flag, and while it stays set, Run and
			// DefendMoveBack cannot be left.
			if (playerCtrl.stateFrameProtect) {
				if (curState == ActionState.DefendMoveBack || curState == ActionState.Run) {
					return;
				}
			}

			// The effect clock returns to normal speed whenever this branch runs, even if the
			// state does not change.
			if (AttackEffectGlobalClock != null) AttackEffectGlobalClock.localTimeScale = 1f;

			// PK受伤 may re-enter itself so that a new hit restarts its timers and launch.
			if (curState != newState || curState == ActionState.PK受伤 && newState == ActionState.PK受伤)
			{
				// Leaving an attack must undo a hit freeze; otherwise the animator would stay
				// paused in the new state.
				if (curState == ActionState.Attack|| curState == ActionState.SpecialAttack)
				{
					if (isAttackFrameFreeze)
					{
						isAttackFrameFreeze = false;
						aniControl.FreezeResumeAnimator();
						playerCtrl.characterModelCtrl.SetAnimatorSpeed(1f);
					}

					HideAttackEffect(false);
				}
				else if (curState == ActionState.Run) {
					if (!GameControl.instance.isPKMode) {
						if (MusicManager.instance) MusicManager.instance.StopHumanLoopAudio();
					}
				}
				curState = newState;
				HowinLog.Error("我方状态: " + curState);

				// Every transition starts from a standstill; entry cases below that move the
				// character set their own speed.
				playerCtrl.CurrentSpeed = 0.0f;
				playerCtrl.moveSpeed = 0;

				playerCtrl.characterModelCtrl.aniControl.SetFloat("MoveSpeed", 1);
				playerCtrl.stateFrameProtect = true;

				switch (newState)
				{
					// The PK opening camera object stays visible until UpdatePKStart sees the
					// opening clip finish.
					case ActionState.PKStart:
						playerCtrl.pkStartCameraObj.SetActive(true);
						playerCtrl.StopPKStartAni();
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.PKStart, 0, 0));
						break;
					case ActionState.Stand:
						if (!SkillManage.isType(SkillManage.TypeSkill.龙卷风移动))
							GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Stand, 0, 0));
						// Starts the idle countdown used by UpdateStand.
						curTime = goAnimShowTime;
						break;
					case ActionState.Run:
						// On a boss track, movement comes from UpdateRunOnBoss, so the plain run
						// speed is not applied.
						if (!isBounceToBoss) {
							playerCtrl.CurrentSpeed = playerCtrl.runSpeed;
						}
						if (!GameControl.instance.isPKMode) {
							if (MusicManager.instance)
								MusicManager.instance.PlayHuman(MusicManager.Human.Running, 0.0f, true);
						}
						if (!SkillManage.isType(SkillManage.TypeSkill.龙卷风移动))
							GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Run, 0, 0));
						break;
					// A negative speed moves the player backwards while defending.
					case ActionState.DefendMoveBack:
						playerCtrl.CurrentSpeed = -playerCtrl.defentMoveBackSpeed;
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.DefendMoveBack, 0, 0));
						break;
					// Each fresh attack resets the combo and freeze bookkeeping; SpecialAttack and
					// PKFinishStart repeat the same reset.
					case ActionState.Attack:
						attackId = 0;
						curAttackId = 0;
						freezeTime = 0.0f;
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

						// Turns toward the side with more enemies when no direction key is held.
						AutoSeekEnemy();
						// The first combo clip is attackAnimName + 1, e.g. Attack1; UpdateAttack
						// waits for the animator to reach it.
						nextAttackAniName = attackAnimName + (attackId + 1);
						
						EnemyManager.instance.InitEnemyHurtList();

						// Advances to the next config in attackGroupId; the Attack event carries
						// the chosen config id.
						CheckAttackGroupId();

						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Attack, curAttackCfgId, attackId));
						break;
					case ActionState.SpecialAttack:
						attackId = 0;
						curAttackId = 0;
						freezeTime = 0.0f;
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

						AutoSeekEnemy();
						if (MusicManager.instance != null) MusicManager.PlayOneShotGame(GameControl.instance.PKSpecialAttackMusicName, false, GameControl.instance.playerId);
						EnemyManager.instance.InitEnemyHurtList();

						// The special attack animation is selected by weaponId, not by a combo
						// index.
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.SpecialAttack, playerCtrl.shipsContrl.weaponId, 0));
						break;
					// Skill, SkillBQ and SkillNext all lower the character by curHurtHeight and
					// zero it before dispatching, so later hurt arcs start from base height.
					case ActionState.Skill:
						if (curHurtHeight > 0) {//在空中播放技能时保持当前高度
							playerCtrl.trans.position -= Vector3.up * curHurtHeight;
							curHurtHeight = 0;
						}
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Skill, param, 0));
						break;
					case ActionState.SkillBQ:
						if (curHurtHeight > 0) {
							playerCtrl.trans.position -= Vector3.up * curHurtHeight;
							curHurtHeight = 0;
						}
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.SkillBQ, param, 0));
						break;
					case ActionState.SkillNext:
						if (curHurtHeight > 0) {
							playerCtrl.trans.position -= Vector3.up * curHurtHeight;
							curHurtHeight = 0;
						}
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.SkillNext, param, 0));
						break;
					// Param 0 plays hurt1AnimName and 1 plays hurt2AnimName; UpdateHurt starts its
					// motion once the animator reaches that clip.
					case ActionState.Hurt:
						isHurt = false;
						hurtId = param;
						isInitHurt = false;
						curHurtAnimName = (param == 0) ? hurt1AnimName : hurt2AnimName;
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Hurt, param, 0));
						break;
				    // PK hit: undoes any freeze, picks the hurt or ground-death event from current
				    // health, and computes the launch so that the character returns to base height
				    // after totalTime.
				    case ActionState.PK受伤:
					    HidePKFinishEffect();
						isHurt = false;
						hurtId = param;
						isInitHurt = false;

						isPKFreezeKeyframe = false;
						hurtMotionSpeed = 1f;
						playerCtrl.characterModelCtrl.aniControl.FreezeResumeAnimator();
						playerCtrl.characterModelCtrl.SetAnimatorSpeed(1f);

						// With zero or lower health, the ground-death event and sound play instead
						// of the hurt clip. The state stays PK受伤, and UpdatePKHurt moves to PKDead
						// at the end when the playing clip is not tagged Hurt.
						if (playerCtrl.shipsContrl.healthy.HealthyValue <= 0) {
							GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.PKDead_Ground, 0, 0));
							if (MusicManager.instance) {
								MusicManager.PlayOneShotGame("PK死亡音", false, 1);
							}
						}
						else {
							GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Hurt, param, 0));
						}

						// The freeze lasts PKFreezeTime, but it starts counting only once the clip
						// reaches PKFreezeNormalTime.
						curPKFreezeTime = PKFreezeTime;
						curTime = 0;
						totalTime = 0;
						if (hurtHeight > 0) {
							// Rise time from the current height to hurtHeight plus fall time from
							// hurtHeight to the ground. For example, hurtHeight 2, hurtGravity 25
							// and curHurtHeight 0 give 0.4 + 0.4 = 0.8 s.
							totalTime = Mathf.Sqrt(2f * hurtHeight / hurtGravity) + Mathf.Sqrt(2f * (hurtHeight - curHurtHeight) / hurtGravity);
							// Launch speed that ends at height 0 after totalTime, from v*T -
							// g*T*T/2 = -curHurtHeight. With the numbers above, v = 8 / 0.8 = 10,
							// and its peak of 100/50 = 2 matches hurtHeight.
							startSpeed = (0.5f * hurtGravity * totalTime * totalTime - curHurtHeight) / totalTime;

							// A positive accelerate gives a launch that slows to zero exactly at
							// totalTime. A zero accelerate gives a constant speed that covers
							// hurtDistance. A negative value leaves hurtInitVelocity unchanged.
							if (accelerate > 0) hurtInitVelocity = accelerate * totalTime;
							else if (accelerate == 0) hurtInitVelocity = hurtDistance / totalTime;
						}
						else if (hurtDistance > 0) {
							// Ground-only push: solves d = a*T*T/2. For example, hurtDistance 2
							// and accelerate 4 give T = 1 s and a launch speed of 4. This path
							// divides by accelerate, so it needs a positive value.
							totalTime = Mathf.Sqrt(2f * hurtDistance / accelerate);
							hurtInitVelocity = accelerate * totalTime;
						}

						// The push direction is relative to the AI and stays fixed for the whole
						// hit.
						curPKHurtForward = PKAIControl.Instance.GetRelativeForwardDirect(PlayerControl.Instance.trans);

						isPKInAir = true;

						break;
					// Launching PK hit: the same arc as PK受伤, but PK_UpTime is stored so the fall
					// clip can start at the peak, and UpdatePKHurtFly handles rebounds off the
					// screen edges.
					case ActionState.PK受伤浮空:
						HidePKFinishEffect();
						isHurt = false;

						playerCtrl.characterModelCtrl.aniControl.FreezeResumeAnimator();
						playerCtrl.characterModelCtrl.SetAnimatorSpeed(1f);
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.HurtFlyUp, 0, 0));

						curTime = 0;
						totalTime = 0;
						isDownAnimPlayed = false;
						if (hurtHeight > 0) {
							PK_UpTime = Mathf.Sqrt(2f * (hurtHeight - curHurtHeight) / hurtGravity);
							totalTime = Mathf.Sqrt(2f * hurtHeight / hurtGravity) + PK_UpTime;
							startSpeed = (0.5f * hurtGravity * totalTime * totalTime - curHurtHeight) / totalTime;

							if (accelerate > 0) hurtInitVelocity = accelerate * totalTime;
							else if (accelerate == 0) hurtInitVelocity = hurtDistance / totalTime;
						}
						else if (hurtDistance > 0) {
							totalTime = Mathf.Sqrt(2f * hurtDistance / accelerate);
							hurtInitVelocity = accelerate * totalTime;
						}

						curPKHurtForward = PKAIControl.Instance.GetRelativeForwardDirect(PlayerControl.Instance.trans);

						isPKInAir = true;

						// A player at lower z than the AI is knocked toward the left edge.
						isHurtLeft = PlayerControl.Instance.trans.position.z < PKAIControl.Instance.trans.position.z;

						GameEventDispatcher.dispatcherEvent(this, new PKAudienceEvent(PKAudienceEvent.AudienceMotion.失望));

						break;
					case ActionState.Dead:
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Dead, 0, 0));
						break;
					case ActionState.PKDead:
						// Param 2 selects variant 1 of the ground-death event; any other param
						// selects 0.
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.PKDead_Ground, param == 2 ? 1 : 0, 0));
						if (MusicManager.instance) {
							MusicManager.PlayOneShotGame("PK死亡音", false, 1);
						}
						break;
					// Restores time scale and animator speed; OnUpdate then counts curTime up from
					// 0 to show the result panel after 4 s.
					case ActionState.PKWin:
						curTime = 0;
						GameControl.instance.RestoreTimeScale();
						aniControl.FreezeResumeAnimator();
						playerCtrl.characterModelCtrl.SetAnimatorSpeed(1f);
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.PKWin, 0, 0));
						break;
					case ActionState.CG:
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.CG, param, 0));
						break;
					case ActionState.Bounce:
						break;
					case ActionState.Fall:
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Fall, 0, 0));
						break;
					case ActionState.Push:
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Push, 0, 0));
						break;
					// QTE failure clips play through PlayOpenning; UpdateBossActionAndWeak ends
					// the state once the clip has started and the animator's last state has
					// finished.
					case ActionState.WeakFail:
						isQTEPlaying = false;
						isBounceToBoss = false;
						curQTEAnimName = QTEArmWeakFailAnimName;
						playerCtrl.characterModelCtrl.PlayOpenning(QTEArmWeakFailAnimName);
						// After TurnRight, the x and z scale are forced to 1, replacing the x
						// scale of -1 set when landing on a boss track.
						Vector3 locaScale = playerCtrl.trans.localScale;
						playerCtrl.TurnRight();
						locaScale.x = 1;
						locaScale.z = 1;
						playerCtrl.trans.localScale = locaScale;
						break;
					case ActionState.BossAction:
						isQTEPlaying = false;
						curQTEAnimName = QTEActionAnimName;
						playerCtrl.characterModelCtrl.PlayOpenning(QTEActionAnimName);
						playerCtrl.TurnRight();
						break;
					case ActionState.HeadWeakFail:
						isQTEPlaying = false;
						curQTEAnimName = QTEHeadWeakFailAnimName;
						playerCtrl.characterModelCtrl.PlayOpenning(QTEHeadWeakFailAnimName);
						playerCtrl.TurnRight();
						break;
					// Finishing-move wind-up: the same attack reset as Attack, then a fixed
					// PKFinishStartTime timer in UpdatePKFinishStart leads to PKFinishRush.
					case ActionState.PKFinishStart:
						attackId = 0;
						curAttackId = 0;
						freezeTime = 0.0f;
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

						playerCtrl.characterModelCtrl.PlayPKFinishStart();
						curTime = 0f;
						totalTime = PKFinishStartTime;
						if (PKFinishStartEffect) {
							PKFinishStartEffect.SetActive(true);
						}
						// Anger is set to 70 on entry and cleared to 0 when the finishing move
						// connects.
						playerCtrl.angerPower = 70;
						if (MusicManager.instance) MusicManager.instance.PKUtimateStart();
						break;
					case ActionState.PKFinishRush:
						playerCtrl.characterModelCtrl.PlayPKFinishRush();
						// The rush moves at pkFinishRushSpeed until HasMixed finds the two reach
						// intervals overlapping.
						playerCtrl.CurrentSpeed = playerCtrl.pkFinishRushSpeed;
						if (PKFinishRushEffect) {
							PKFinishRushEffect.SetActive(true);
						}
						break;
					// Finishing move connects: swaps to a fixed weapon, stores the player's
					// position and scale, and moves the player to (0, 2000, 0) with unit scale to
					// play the cinematic under PKFinishCameraObj. It also puts the AI into its
					// finish-hurt state. UpdatePKFinishAction undoes all of this when the clip
					// ends.
					case ActionState.PKFinishAction:
						
						SkillBase.ClearSkill();
						CameraFollow.Instance.isPKStopLogic = true;
						// playerId 2 uses weapon 1 for the cinematic; any other playerId uses
						// weapon 3.
						if (GameControl.instance.playerId == 2) {
							PlayerControl.Instance.characterModelCtrl.PutOnWeapon(1);
							ChangeWeaponEffect(1);
						}
						else {
							PlayerControl.Instance.characterModelCtrl.PutOnWeapon(3);
							ChangeWeaponEffect(3);
						}
						playerCtrl.angerPower = 0f;
						PKFinishActionPos = playerCtrl.trans.position;
						PKFinishActionScale = playerCtrl.trans.lossyScale;
						playerCtrl.trans.position = new Vector3(0f, 2000f, 0f);
						playerCtrl.trans.localScale = Vector3.one;
						playerCtrl.characterModelCtrl.PlayPKFinishAction();
						PKAIControl.Instance.SetState(PKAIState.PK终结技受伤, 0);
						// The camera is placed at the animator's transform after the player has
						// been moved.
						PKFinishCameraObj.transform.position 
						    = playerCtrl.characterModelCtrl.aniControl.animator.transform.position;
						PKFinishCameraObj.transform.eulerAngles
						    = playerCtrl.characterModelCtrl.aniControl.animator.transform.eulerAngles;
						if (PKFinishActionEffect != null) {
							PKFinishActionEffect.SetActive(true);
						}

						if (GameHelper.isGame) {
							PKGameRunPanel.instance.PauseCountDown();
						}

						PKFinishCameraObj.SetActive(true);
						// The gameplay camera and the UI camera are disabled for the cinematic;
						// UpdatePKFinishAction re-enables them.
						CameraFollow.Instance.SetCameraEnable(false);
						if (GameHelper.isGame && GameControl.instance.uicamera != null) {
							GameControl.instance.uicamera.enabled = false;
						}
						playerCtrl.HidePet();
						if (playerCtrl.groundCircle) {
							playerCtrl.groundCircle.SetActive(false);
						}
						HidePKFinishEffect();

						break;
					// The player is the victim of the AI's finishing move: the current pose is
					// saved to the PKFinishHurt fields, and the player is moved onto the AI's
					// position and scale.
					case ActionState.PKFinishHurt:
						HidePKFinishEffect();
						PKFinishHurtPos = playerCtrl.trans.position;
						PKFinishHurtScale = playerCtrl.trans.localScale;
						isAttackFrameFreeze = false;
						aniControl.FreezeResumeAnimator();
						playerCtrl.characterModelCtrl.SetAnimatorSpeed(1f);
						HideAttackEffect(false);
						playerCtrl.trans.position = PKAIControl.Instance.trans.position;
						playerCtrl.trans.localScale = PKAIControl.Instance.trans.localScale;
						playerCtrl.isInHurt = false;
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.PKFinishHurt, param, 0));
						playerCtrl.HidePet();
						if (playerCtrl.groundCircle) {
							playerCtrl.groundCircle.SetActive(false);
						}
						break;
					// PK roll: drops any hurt lift, resumes a frozen animator, and starts the
					// forward or backward roll clip chosen by param. isRoll records whether the
					// roll tag is already active.
					case ActionState.Roll:
						rollDir = param;
						playerCtrl.CurrentSpeed = playerCtrl.pkRollSpeed;
						playerCtrl.isInHurt = false;
						if (curHurtHeight > 0) {//在空中播放技能时保持当前高度
							playerCtrl.trans.position -= Vector3.up * curHurtHeight;
							curHurtHeight = 0;
						}
						playerCtrl.characterModelCtrl.aniControl.FreezeResumeAnimator();
						playerCtrl.characterModelCtrl.SetAnimatorSpeed(1f);
						if (param == 1) {
							playerCtrl.characterModelCtrl.aniControl.Play("PK前进翻滚");
						}
						else {
							playerCtrl.characterModelCtrl.aniControl.Play("PK后进翻滚");
						}
						isRoll = aniControl.IsTag("PKRoll");

						break;
				}
			}
		}
    }

	/// <summary>
	/// True during any finishing-move phase of this player, whether attacking or being hit.
	/// </summary>
	public bool CheckPKFinish() {
		if(curState == ActionState.PKFinishStart || curState == ActionState.PKFinishRush
			|| curState == ActionState.PKFinishHurt || curState == ActionState.PKFinishAction) {
			return true;
		}
		return false;
	}

	void HidePKFinishEffect() {
		if (PKFinishStartEffect) {
			PKFinishStartEffect.SetActive(false);
		}
		if (PKFinishRushEffect) {
			PKFinishRushEffect.SetActive(false);
		}
	}

	public bool IsRoll() {
		return curState == ActionState.Roll;
	}

	/// <summary>
	/// Takes the next id from attackGroupId, wrapping to the start, and reports whether it differs
	/// from the previous one. curAttackCfgId is updated only on a change and is clamped to the last
	/// config. For example, attackGroupId {0,0,1} with one config reports changes on the first and
	/// third calls, and both map to config 0.
	/// </summary>
	private bool CheckAttackGroupId() {
		curAttackGroupId = attackGroupId[attackGroupIndex];
		attackGroupIndex++;
		if (attackGroupIndex >= attackGroupId.Length) {
			attackGroupIndex = 0;
		}
		if (preAttackGroupId != curAttackGroupId) {
			preAttackGroupId = curAttackGroupId;
			curAttackCfgId = curAttackGroupId < attackDataCfg.Length ? curAttackGroupId : attackDataCfg.Length - 1;

			return true;
		}
		return false;
	}

	/// <summary>
	/// Hurt with param 1 is the knockback variant.
	/// </summary>
	public bool IsForceHurtState()
	{
		return curState == ActionState.Hurt && hurtId == 1;
	}

	/// <summary>
	/// Acts only when no direction key is held and the current field has no boss. It turns toward
	/// the sign of GetDirectionEnemyMost and keeps facing on 0.
	/// </summary>
	void AutoSeekEnemy()
	{
		if (playerCtrl.holdKeyType == HoldDirKey.None)
		{
			if (GroundManager.instance.curEnemyField&& GroundManager.instance.curEnemyField.HasBoss()) return;

			int dir = EnemyManager.instance.GetDirectionEnemyMost();
			if (dir < 0) playerCtrl.TurnLeft();
			else if (dir > 0) playerCtrl.TurnRight();
		}
	}

    /// <summary>
    /// Per-frame dispatcher. PKStart runs its update and then also falls into the chain below,
    /// which matches Stand if UpdatePKStart has just switched to it.
    /// </summary>
    public void OnUpdate()
    {
		if (curState == ActionState.PKStart) {
			UpdatePKStart();
		}
		if (curState == ActionState.Stand)
		{
			UpdateStand();
		}
		else if (curState == ActionState.Run)
		{
			UpdateRun();
		}
		else if (curState == ActionState.Attack)
		{
			UpdateAttack();
		}
		else if (curState == ActionState.SpecialAttack)
		{
			UpdateSpecialAttack();
		}
		else if (curState == ActionState.Hurt)
		{
			UpdateHurt();
		}
		else if (curState == ActionState.PK受伤浮空)
		{
			UpdatePKHurtFly();
		}
		else if (curState == ActionState.PK受伤)
		{
			UpdatePKHurt();
		}
		else if (curState == ActionState.Bounce)
		{
			UpdateBounce();
		}
		else if (curState == ActionState.Fall)
		{
			UpdateFall();
		}
		else if (curState == ActionState.WeakFail || curState == ActionState.BossAction || curState == ActionState.HeadWeakFail)
		{
			UpdateBossActionAndWeak();
		}
		else if (curState == ActionState.PKFinishStart)
		{
			UpdatePKFinishStart();
		}
		else if (curState == ActionState.PKFinishRush)
		{
			UpdatePKFinishRush();
		}
		else if (curState == ActionState.PKFinishAction)
		{
			UpdatePKFinishAction();
		}
		else if (curState == ActionState.PKFinishHurt)
		{
			UpdatePKFinishHurt();
		}
		else if (curState == ActionState.Roll)
		{
			UpdateRoll();
		}
		else if (curState == ActionState.PKWin) {
			// Shows the result panel each time 4 s of PKWin accumulate.
			curTime += Time.deltaTime;
			if (curTime >= 4f) {
				curTime = 0;
				if (GameHelper.isGame) PKResultPanel.Show();
			}
		}
    }

	/// <summary>
	/// Runs after the animator has been evaluated, so the opening clip's times are current when the
	/// camera animation is synchronised to them, once per needPKStartCameraFix request.
	/// </summary>
	void LateUpdate() {
		if (curState == ActionState.PKStart) {
			if (playerCtrl.needPKStartCameraFix && aniControl.IsName("PK开场")) {
				playerCtrl.needPKStartCameraFix = false;
				playerCtrl.SetPKStartAnisTime(aniControl.GetCurrentStateNormalTime(), aniControl.GetCurrentStateTime());
				playerCtrl.PlayPKStartAnis();
			}
		}
	}

	/// <summary>
	/// Waits for the camera sync in LateUpdate, then ends the opening when the clip passes
	/// normalized time 1. It switches to Stand, moves the player 2 units toward -z, forces the
	/// Stand clip, shows the pet, UI and ground circle, and schedules StartPKGame after the panel's
	/// delayAttackTime.
	/// </summary>
	void UpdatePKStart() {
		if (playerCtrl.needPKStartCameraFix) return;
		if (aniControl.GetCurrentStateNormalTime() > 1f) {
			
			playerCtrl.pkStartCameraObj.SetActive(false);
			SetState(ActionState.Stand);
			tempPos = playerCtrl.trans.position;
			tempPos.z -= 2f;
			playerCtrl.trans.position = tempPos;
			playerCtrl.characterModelCtrl.aniControl.animator.Play("Stand");
			playerCtrl.ShowPet();
			if (playerCtrl.shipsContrl.isHavePet) {
				// The pet is placed runTargetOffset behind the player's new z.
				playerCtrl.pkPetCtrl.ResetPosZ(tempPos.z - playerCtrl.pkPetCtrl.runTargetOffset);
			}
			if (GameHelper.isGame) {
				PKGameRunPanel.Show();
				GameControl.instance.isStopPKAISkill = PKGameRunPanel.instance.IsTutorialChallenge();
			}
			if (GameControl.instance.uicamera) GameControl.instance.uicamera.enabled = true;

			if (GameControl.instance.isPKMode) {
				if (playerCtrl.groundCircle) {
					playerCtrl.groundCircle.SetActive(true);
				}

				if (GameHelper.isGame) Invoke("StartPKGame", PKGameRunPanel.instance.delayAttackTime);
			}
		}
	}

	/// <summary>
	/// Called by name through Invoke from UpdatePKStart. It flags the PK match as started and
	/// initialises its tutorial.
	/// </summary>
	void StartPKGame() {
		PlayerControl.Instance.isPKStartGame = true;
		GameControl.instance.tutorialManager.InitPKModeTutorial();
	}

	/// <summary>
	/// Moves the player while the roll clip is in its first 75%. The roll ends either when the roll
	/// tag has been seen and is gone, or when the tagged clip passes normalized time 1. isRoll
	/// catches the tag even if the animator reaches it some frames after SetState.
	/// </summary>
	void UpdateRoll() {
		bool isRollTag = aniControl.IsTag("PKRoll");
		if (!isRoll) {
			isRoll = isRollTag;
		}
		if (isRollTag && aniControl.GetCurrentStateNormalTime() < 0.75f) {
			// Outside PK mode, movement goes through the CharacterController so collisions apply;
			// in PK mode the transform is moved directly.
			if (!GameControl.instance.isPKMode) {
				if (playerCtrl.turnDir == TurnDir.Left) {
					// Facing left negates rollDir.
					playerCtrl.characterController.Move((-rollDir) * playerCtrl.trans.forward * Time.deltaTime * playerCtrl.CurrentSpeed);
				}
				else {
					playerCtrl.characterController.Move(rollDir * playerCtrl.trans.forward * Time.deltaTime * playerCtrl.CurrentSpeed);
				}
			}
			else {
				if (playerCtrl.turnDir == TurnDir.Left) {
					playerCtrl.trans.position += (-rollDir) * playerCtrl.trans.forward * Time.deltaTime * playerCtrl.CurrentSpeed;
				}
				else {
					playerCtrl.trans.position += rollDir * playerCtrl.trans.forward * Time.deltaTime * playerCtrl.CurrentSpeed;
				}
			}
		}
		if ((isRoll && !isRollTag) || (isRollTag && aniControl.GetCurrentStateNormalTime() > 1f)) {
			playerCtrl.characterModelCtrl.SetAnimatorSpeed(1f);
			if (GameControl.instance.isPKMode) playerCtrl.SeekAI();
			curState = ActionState.None;
			TutorialManager.instance.ShowPKModeTutorial();
		}
	}

	/// <summary>
	/// The finishing-move victim returns to Stand when the rise clip completes.
	/// </summary>
	void UpdatePKFinishHurt() {
		if (playerCtrl.characterModelCtrl.aniControl.IsName(riseAnimName) && playerCtrl.characterModelCtrl.aniControl.GetCurrentStateNormalTime() >= 1f) {
			SetState(ActionState.Stand);
		}
	}

	public void SetHurtType(HurtType hurtType) {
		this.hurtType = hurtType;
	}

	/// <summary>
	/// Hurt motion. With hurtId 1, the knockback is set up on the first frame the hurt clip is
	/// current or is the transition target, then integrated each frame. The state ends in None once
	/// the clip has finished and curTime has reached totalTime.
	/// </summary>
	void UpdateHurt()
	{
		if (!isInitHurt && hurtId == 1)
		{
			if (aniControl.IsName(curHurtAnimName)) {
				isInitHurt = true;
				curTime = 0;
				// The motion lasts hurtKeyframe of the clip length; for example, a 0.5 s clip with
				// hurtKeyframe 1 gives 0.5 s.
				totalTime = aniControl.GetCurrentStateTotalTime() * hurtKeyframe;
				// Deceleration that stops after exactly hurtDistance, starting at 2d/T and slowing
				// by 2d/T². For example, d = 3 and T = 0.5 give a start speed of 12 and an
				// acceleration of magnitude 24, covering 6 - 3 = 3. isHurtLeft and the facing
				// direction set the signs.
				accelerate = -2 * hurtDistance / (totalTime * totalTime) * (isHurtLeft ? -1 : 1);
				playerCtrl.CurrentSpeed = -accelerate * totalTime * (playerCtrl.IsDirectLeft() ? -1 : 1);
				if (hurtType == HurtType.后退击飞受伤 && totalTime > 0) {
					// Symmetric jump that peaks at hurtHeight halfway through: g = -8h/T² and v0 =
					// -g*T/2, so the peak v0²/(2|g|) equals h.
					gravity = -2 * hurtHeight / Mathf.Pow(totalTime / 2f, 2);
					startSpeed = -gravity * (totalTime / 2);
					curHurtHeight = 0f;
				}
			}
			else if (aniControl.IsName(curHurtAnimName, true)) {
				// Same setup while the hurt clip is still the transition target, using the next
				// state's length.
				isInitHurt = true;
				curTime = 0;
				totalTime = aniControl.GetNextStateTotalTime() * hurtKeyframe;
				accelerate = -2 * hurtDistance / (totalTime * totalTime) * (isHurtLeft ? -1 : 1);
				playerCtrl.CurrentSpeed = -accelerate * totalTime * (playerCtrl.IsDirectLeft() ? -1 : 1);
				if (hurtType == HurtType.后退击飞受伤 && totalTime > 0) {
					gravity = -2 * hurtHeight / Mathf.Pow(totalTime / 2f, 2);
					startSpeed = -gravity * (totalTime / 2);
					curHurtHeight = 0f;
				}
			}
		}
		else if (isInitHurt)
		{
			if (curTime < totalTime)
			{
				// The last step is clipped to the remaining time, so the motion stops exactly at
				// its computed end.
				float reallyTime = (curTime + Time.deltaTime <= totalTime) ? Time.deltaTime : totalTime - curTime;
				curTime += Time.deltaTime;
				if (hurtType == HurtType.后退击飞受伤) {
					float posOffset = startSpeed * reallyTime + 0.5f * gravity * reallyTime * reallyTime;
					curHurtHeight += posOffset;
					playerCtrl.trans.position += Vector3.up * posOffset;
					startSpeed += gravity * reallyTime;
				}
				if (curTime >= totalTime) {
					playerCtrl.CurrentSpeed = 0;
					playerCtrl.trans.position += Vector3.up * curHurtHeight;
				}
				else {
					playerCtrl.CurrentSpeed += accelerate * reallyTime * (playerCtrl.IsDirectLeft() ? -1 : 1);
				}
			}
		}
		// isHurt becomes true once the hurt clip is current; only after that can the clip's end
		// release the state.
		if (!isHurt)
		{
			isHurt = aniControl.IsName(curHurtAnimName);
		}
		else
		{
			if (aniControl.GetCurrentStateNormalTime() >= 1f && curTime >= totalTime)
			{
				curState = ActionState.None;
			}
		}
	}

	void InitHurtSpeed()
	{
	}

    public void SetHurtDirection(bool isLeft)
    {
        isHurtLeft = isLeft;
    }

	/// <summary>
	/// Idle. A win pending on PlayerControl moves to PKWin. Outside PK mode, the go-prompt
	/// countdown runs only while no enemy field is active, the level is not finished, the player is
	/// not pushed and no tutorial is running.
	/// </summary>
	void UpdateStand()
	{
		if (playerCtrl.hasWin) {
			SetState(ActionState.PKWin);
		}
		if (!GameControl.instance.isPKMode) {
			if (curTime > 0f && !GroundManager.instance.hasFieldActive && !LevelModelManager.Instance.isLevelFinish && !playerCtrl.isPush && !TutorialManager.instance.isTutorial) {
				curTime -= Time.deltaTime;
				// Fires once, because curTime stays at or below 0 until Stand is entered again.
				if (curTime <= 0f) {
					GroundManager.instance.ShowGoAnimation();
				}
			}
		}
	}

	void UpdateRun()
	{
		UpdateRunOnBoss(playerCtrl.runSpeed * Time.deltaTime);
	}

	/// <summary>
	/// On a boss track, moves dis along trackInfo forward or back depending on facing, turns to the
	/// interpolated track direction, and returns true. Otherwise it returns false without moving.
	/// </summary>
	public bool UpdateRunOnBoss(float dis) {
		if (isBounceToBoss) {
			if (!playerCtrl.IsDirectLeft()) {
				bossMoveForward = MoveForward(trackInfo, dis);
			}
			else {
				bossMoveForward = -MoveBack(trackInfo, dis);
			}
			playerCtrl.trans.position += bossMoveForward;
			playerCtrl.trans.rotation = Quaternion.LookRotation(GetDirectionLerp(trackInfo), Vector3.up);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Special attack loop with the same phases as UpdateAttack but a single data array. A hit
	/// freeze returns early, the end freeze keeps movement going, and the attack then finishes into
	/// Run, EndSkill or None. There is no combo continuation.
	/// </summary>
	void UpdateSpecialAttack() {
		UpdateEffectsTime(true);
		// Hit freeze: nothing else runs until freezeTotalTime has elapsed, then the animator
		// resumes.
		if (isAttackFrameFreeze) {
			if (freezeTime < freezeTotalTime) {
				freezeTime += Time.deltaTime;
				return;
			}
			else {
				isAttackFrameFreeze = false;
				aniControl.FreezeResumeAnimator();
			}
		}
		// The end freeze still updates attack movement, so the character slides to a stop during
		// it.
		if (isLastFrameFreeze) {
			if (freezeTime < freezeTotalTime) {
				freezeTime += Time.deltaTime;

				UpdateAttackSpeed(specialAttackDataArray, PlayerAttackDataType.特殊攻击);
			}
			else {
				isLastFrameFreeze = false;
				if (autoRun) {
					SetState(ActionState.Run);
					playerCtrl.TurnRight();
				}
				else if (EnemyManager.instance.UpdateEndSkill()) {
					SetState(ActionState.EndSkill);
				}
				else {
					if (GameControl.instance.isPKMode) playerCtrl.SeekAI();
					curState = ActionState.None;
					EnemyManager.instance.AllEnemysEnterDead(attackEnd);
				}
			}
		}
		else {
			// initEnemyAbsorb becomes false only after KeyframeLogic has started an absorb; from
			// then on EnemyManager updates it each frame.
			if (!initEnemyAbsorb) {
				EnemyManager.instance.UpdateAbsorbEnemy();
			}
			if (!isAttack) {
				if (aniControl.IsTag(specialAttackAnimName)) {
					isAttack = true;
					curAttackAniName = specialAttackAnimName;
				}
				else if (aniControl.IsTag(specialAttackAnimName, true)) {
					// While the animator blends into the clip, keyframes are evaluated against the
					// next state's normalized time.
					KeyframeLogic(aniControl.GetNextStateNormalTime(), specialAttackDataArray);
					UpdateAttackSpeed(specialAttackDataArray, PlayerAttackDataType.特殊攻击);
				}
				else return;
			}
			else {
				// Clip finished: starts the end freeze and resets the keys and the enemy hurt
				// list.
				if (aniControl.GetCurrentStateNormalTime() >= 1) {
					freezeTime = 0;
					attackKeyId = 0;
					isLastFrameFreeze = true;
					freezeTotalTime = GetLastFrameFreezeTime(true);
					EnemyManager.instance.InitEnemyHurtList();
					EnemyManager.instance.AbsorbEnemyEnd();
				}
				else {
					KeyframeLogic(aniControl.GetCurrentStateNormalTime(), specialAttackDataArray);
					UpdateAttackSpeed(specialAttackDataArray, PlayerAttackDataType.特殊攻击);
				}
			}
		}
	}

	/// <summary>
	/// When the cinematic clip completes: returns to Stand at the saved position and scale, and
	/// deals a third of the AI's maxHP (maxHP 1000 gives (int)330). It raises the AI unless the
	/// match has ended, and restores the AI's pose, the cameras, the countdown, the weapon, the
	/// pets and the ground circle.
	/// </summary>
	void UpdatePKFinishAction() {
		if (aniControl.IsName(PKFinishActionAnimName) && aniControl.GetCurrentStateNormalTime() >= 1f) {
			SetState(ActionState.Stand);
			playerCtrl.trans.position = PKFinishActionPos;
			playerCtrl.trans.localScale = PKFinishActionScale;
			aniControl.Play(standAnimName);
			if (GameHelper.isGame && GameControl.instance.uicamera != null) {
				GameControl.instance.uicamera.enabled = true;
			}
			PKAIControl.Instance.OnPKFinishHurt((int)(PKAIControl.Instance.maxHP * 0.33f));

			if (!GameControl.instance.PKEND) {
				PKAIControl.Instance.aiAction.SetState(AIActionState.RiseUp);
				PKAIControl.Instance.aiModelCtrl.aniControl.Play(PKAIControl.Instance.aiAction.riseAnimName);
			}

			PKAIControl.Instance.trans.position = PKAIControl.Instance.PKFinishHurtPos;
			PKAIControl.Instance.trans.localScale = PKAIControl.Instance.PKFinishHurtScale;
			
			PKFinishCameraObj.SetActive(false);
			CameraFollow.Instance.SetCameraEnable(true);
			if (GameHelper.isGame) {
				PKGameRunPanel.instance.ContinueCountDown();
			}

			if (PKFinishActionEffect != null) {
				PKFinishActionEffect.SetActive(false);
			}

			// The weapon returns to GameControl.weaponId, which rebuilds the effect tables.
			PlayerControl.Instance.characterModelCtrl.PutOnWeapon(GameControl.instance.weaponId);
			ChangeWeaponEffect(GameControl.instance.weaponId);

			playerCtrl.ShowPet();
			PKAIControl.Instance.ShowPet();

			if (GameControl.instance.isPKMode) {
				if (playerCtrl.groundCircle) {
					playerCtrl.groundCircle.SetActive(true);
				}
			}

			CameraFollow.Instance.isPKStopLogic = false;
		}
	}

	/// <summary>
	/// Fixed wind-up timer; totalTime was set to PKFinishStartTime on entry.
	/// </summary>
	void UpdatePKFinishStart() {
		curTime += Time.deltaTime;
		if (curTime >= totalTime) {
			if (PKFinishStartEffect) {
				PKFinishStartEffect.SetActive(false);
			}
			SetState(ActionState.PKFinishRush);
		}
	}

	/// <summary>
	/// Rush: fails if the clip named PKFinishStartAnimName completes. Otherwise, unless the AI is
	/// in its 翻滚 state, it checks whether the player's reach overlaps the AI's extent, then either
	/// fails against a 防御后退 AI or starts PKFinishAction.
	/// </summary>
	void UpdatePKFinishRush() {
		if (aniControl.IsName(PKFinishStartAnimName) && aniControl.GetCurrentStateNormalTime() >= 1f) {
			playerCtrl.SeekAI();
			if (PKFinishRushEffect) {
				PKFinishRushEffect.SetActive(false);
			}
			curState = ActionState.None;
			UIManager.instance.showAlertTip("终结技没有抓住对方，发动失败！");
		}
		else if (PKAIControl.Instance.curPKAIState != PKAIState.翻滚) {
			// The player's reach extends sideOffset toward the side it faces along z.
			if (playerCtrl.IsDirectLeft()) {
				minAtkX = playerCtrl.trans.position.z - playerCtrl.sideOffset;
				maxAtkX = playerCtrl.trans.position.z;
			}
			else {
				minAtkX = playerCtrl.trans.position.z;
				maxAtkX = playerCtrl.trans.position.z + playerCtrl.sideOffset;
			}
			// The AI's extent is symmetric around its z.
			minAtkXE = PKAIControl.Instance.trans.position.z - PKAIControl.Instance.sideOffset;
			maxAtkXE = PKAIControl.Instance.trans.position.z + PKAIControl.Instance.sideOffset;
			if (HasMixed(minAtkX, maxAtkX, minAtkXE, maxAtkXE)) {
				if (PKAIControl.Instance.curPKAIState == PKAIState.防御后退) {
					PKAIControl.Instance.aiModelCtrl.aniControl.playDefendHurt();
					PKAIControl.Instance.aiAction.ShowDefendHurtEffect();
					if (MusicManager.instance) MusicManager.instance.OnPKDefendSound();
					playerCtrl.SeekAI();
					if (PKFinishRushEffect) {
						PKFinishRushEffect.SetActive(false);
					}
					curState = ActionState.None;
					UIManager.instance.showAlertTip("终结技被对方防御，发动失败！");
				}
				else {
					SetState(ActionState.PKFinishAction);
				}
			}
		}
	}

	float minValue;
	float maxValue;
	/// <summary>
	/// True when the intervals [A1,A2] and [B1,B2], with ends in any order, overlap or touch: the
	/// span of all four ends must not exceed the sum of both lengths. For example, [0,2] and [1,4]
	/// give a span of 4 ≤ 2+3, so true; [0,2] and [3,4] give 4 &gt; 3, so false.
	/// </summary>
	public bool HasMixed(float A1, float A2, float B1, float B2) {
		minValue = Mathf.Min(A1, A2, B1, B2);
		maxValue = Mathf.Max(A1, A2, B1, B2);
		if (maxValue - minValue > Mathf.Abs(A1 - A2) + Mathf.Abs(B1 - B2)) {
			return false;
		}
		return true;
	}

	//攻击
	void UpdateAttack()
	{
		// Normal attack loop. It updates effect timers, and a hit freeze returns early. When the
		// end-of-clip freeze ends, it chooses between Run (autoRun), EndSkill, ending the attack,
		// or starting the queued combo step. Otherwise it waits for the expected clip and runs
		// KeyframeLogic on it.
		UpdateEffectsTime();
		if (isAttackFrameFreeze)
		{
			if (freezeTime < freezeTotalTime)
			{
				freezeTime += Time.deltaTime;
				return;
			}
			else
			{
				isAttackFrameFreeze = false;
				aniControl.FreezeResumeAnimator();
			}
		}
		if (isLastFrameFreeze)
		{
			if (freezeTime < freezeTotalTime)
			{
				freezeTime += Time.deltaTime;

				// curAttackId may exceed the configured steps, so movement is updated only when
				// data exists for it.
				if (curAttackId < attackDataCfg[curAttackCfgId].attackDataArray.Length)  {
					UpdateAttackSpeed(attackDataCfg[curAttackCfgId].attackDataArray[curAttackId], PlayerAttackDataType.普通攻击);
				}

				return;
			}
			else
			{
				isLastFrameFreeze = false;

				if (autoRun) {
					SetState(ActionState.Run);
					playerCtrl.TurnRight();
					return;
				}

                if(EnemyManager.instance.UpdateEndSkill())
                {
                    SetState(ActionState.EndSkill);
					return;
                }

				// The PK tutorial pushes the combo forward through its first steps without input.
				if (GameControl.instance.isPKMode && TutorialManager.instance.isTutorial && attackId < 2) {
					attackId++;
					isDoubleAttack = true;
				}

				nextAttackAniName = attackAnimName + (attackId + 1);
				// The combo ends if the next clip does not exist or no follow-up was queued within
				// the window.
				if (!aniControl.HasState(nextAttackAniName) || !isDoubleAttack)
				{
					// In the 进阶第一击 lesson, the tutorial is told whether the combo has finished. An
					// unfinished combo without a follow-up pauses the game.
					if (TutorialManager.instance.IsTeaching(GameRunTeachingUI.TypeTeaching.进阶第一击))
					{
						TutorialManager.instance.AttacksEnd(attackEnd);

						if (!attackEnd && !isDoubleAttack)
						{
							Master.GameState = GameState.Pause;
							PlayerControl.Instance.holdKeyType = HoldDirKey.None;
							GameControl.instance.Pause();
						}

						if (attackEnd)
						{
							if (GameControl.instance.isPKMode) playerCtrl.SeekAI();
							curState = ActionState.None;
							EnemyManager.instance.AllEnemysEnterDead(attackEnd);
							return;
						}
					}
					else
					{
						if (GameControl.instance.isPKMode) playerCtrl.SeekAI();
						curState = ActionState.None;
						EnemyManager.instance.AllEnemysEnterDead(attackEnd);
						return;
					}
				}

				// While that pause holds, the combo step does not start.
				if (TutorialManager.instance.isTutorial && Master.GameState == GameState.Pause) return;

				// The animator selects the next clip through attackId.
				aniControl.SetInteger("attackId", attackId);

				// The combo has wrapped to step 0: hit tracking resets, and if a new config is
				// taken, the Attack event is dispatched again with its id.
				if (attackId == 0)
				{
					haveBigEnemy = false;
					haveBoss = false;
					curHurtEnemy = null;
					if (CheckAttackGroupId()) {
						GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Attack, curAttackCfgId, attackId));
					}
				}
				isAttack = false;
				isInitAttackSpeed = true;
				isDoubleAttack = false;
				initEnemyAbsorb = true;

				curAttackId = attackId;

				// A turn queued by TurnDirById takes precedence; otherwise, after a finished
				// combo, the player faces the larger enemy group.
				if (turnId == 1) playerCtrl.TurnLeft();
				else if (turnId == 2) playerCtrl.TurnRight();
				else if (attackEnd)
				{
					AutoSeekEnemy();
				}
				turnId = 0;

				playerCtrl.characterModelCtrl.SetAnimatorSpeed(1);
			}
		}

		if (!initEnemyAbsorb) {
			EnemyManager.instance.UpdateAbsorbEnemy();
		}

		if (!isAttack)
		{
			if (aniControl.IsName(nextAttackAniName))
			{
				isAttack = true;
				curAttackAniName = nextAttackAniName;
				if (MusicManager.instance) MusicManager.instance.PalyRoleAttack(playerCtrl.shipsContrl.playerId, curAttackId);
			}
			else if (aniControl.IsName(nextAttackAniName, true))
			{
				KeyframeLogic(aniControl.GetNextStateNormalTime());
				if (curAttackId < attackDataCfg[curAttackCfgId].attackDataArray.Length) {
					UpdateAttackSpeed(attackDataCfg[curAttackCfgId].attackDataArray[curAttackId], PlayerAttackDataType.普通攻击);
				}
			}
			else return;
		}
		else
		{
			if (aniControl.GetCurrentStateNormalTime() >= 1)
			{
				freezeTime = 0;
				attackKeyId = 0;
				isLastFrameFreeze = true;
				freezeTotalTime = GetLastFrameFreezeTime();
				EnemyManager.instance.InitEnemyHurtList();
				EnemyManager.instance.AbsorbEnemyEnd();
			}
			else
			{
				KeyframeLogic(aniControl.GetCurrentStateNormalTime());
				if (curAttackId < attackDataCfg[curAttackCfgId].attackDataArray.Length) {
					UpdateAttackSpeed(attackDataCfg[curAttackCfgId].attackDataArray[curAttackId], PlayerAttackDataType.普通攻击);
				}
			}
		}
	}

	/// <summary>
	/// Special attacks use their own value; normal steps beyond the configured data return 0.
	/// </summary>
	float GetLastFrameFreezeTime(bool isSpecial = false) {
		if (isSpecial) {
			return specialAttackDataArray.lastFrameFreezeTime;
		}
		else {
			if (curAttackId < attackDataCfg[curAttackCfgId].attackDataArray.Length)
				return attackDataCfg[curAttackCfgId].attackDataArray[curAttackId].lastFrameFreezeTime;
			else return 0;
		}
	}

	/// <summary>
	/// Last hit keyframe of the last step of the current config.
	/// </summary>
	public PlayerAttackData GetLastAttackData() {
		PlayerAttackDataArray attackDataArray = attackDataCfg[curAttackCfgId].attackDataArray[attackDataCfg[curAttackCfgId].attackDataArray.Length - 1];
		return attackDataArray.attackData[attackDataArray.attackData.Length - 1];
	}

	//当前动画时间对应攻击关键帧逻辑处理
	void KeyframeLogic(float normalTime, PlayerAttackDataArray atkDataArray = null)
	{
		// Evaluates the step data at normalized time normalTime: sets the animation speed from a
		// curve, fires the pending hit keyframe, and starts the enemy absorb. A non-null
		// atkDataArray, as passed for the special attack, replaces the combo step's data.
		if (atkDataArray != null || curAttackId < attackDataCfg[curAttackCfgId].attackDataArray.Length)
		{
			PlayerAttackDataArray dataArray = atkDataArray != null ? atkDataArray : attackDataCfg[curAttackCfgId].attackDataArray[curAttackId];
			// Curve ids start at 1, so id n uses curves[n-1] evaluated at the normalized time. The
			// same speed drives the animator, the effect clock and, in PK, the AI's hurt
			// animation.
			if (dataArray.animationSpeedCurveId > 0) {
				tempCurvedSpeed = AnimationSpeedCurveManager.instance.curves[dataArray.animationSpeedCurveId - 1].Evaluate(normalTime);
				playerCtrl.characterModelCtrl.SetAnimatorSpeed(tempCurvedSpeed);
				if (AttackEffectGlobalClock != null) {
					AttackEffectGlobalClock.localTimeScale = tempCurvedSpeed;
				}
				if (GameControl.instance.isPKMode) {
					PKAIControl.Instance.TrySetHurtAnimaterSpeed(tempCurvedSpeed);
				}
			}
			else {
				// Without a curve, the effects and the AI follow the animator state's own speed.
				if (AttackEffectGlobalClock != null) {
					AttackEffectGlobalClock.localTimeScale = aniControl.animator.GetCurrentAnimatorStateInfo(0).speed;
				}
				if (GameControl.instance.isPKMode) {
					PKAIControl.Instance.TrySetHurtAnimaterSpeed(aniControl.animator.GetCurrentAnimatorStateInfo(0).speed);
				}
			}

			//Keyframe
			if (attackKeyId < dataArray.attackData.Length)
			{
				// Only one keyframe is checked per frame. Between keyframe and maxKeyframe, hits
				// are applied every frame, and attackKeyId advances once normalTime reaches
				// maxKeyframe.
				PlayerAttackData data = dataArray.attackData[attackKeyId];
				if (normalTime >= data.keyframe)
				{
                    LevelModelManager.Instance.OnRewardBoxHurt(data);

					if (atkDataArray != null) {
						// attackEnd marks the final key of the final step, or of the special data;
						// it is passed to the hurt handlers and read by the end-of-attack logic.
						attackEnd = attackKeyId == dataArray.attackData.Length - 1;
					}
					else attackEnd = curAttackId == attackDataCfg[curAttackCfgId].attackDataArray.Length - 1 && attackKeyId == dataArray.attackData.Length - 1;
					if (GameControl.instance.isPKMode) {
						// In PK, the AI decides whether this key hits. On a hit, its hit effect is
						// parented to the AI attach point chosen by hurtEffectPosId and replayed.
						if (PKAIControl.Instance.CheckHurt(data, attackKeyId)) {
							PKAIControl.Instance.OnHurt(data, attackEnd);
							if (hurtEffects != null && PKAIControl.Instance.aiAction.hurtPoses != null) {

								if (hurtEffects[data.hurtEffectId]) {

									hurtEffects[data.hurtEffectId].transform.parent = PKAIControl.Instance.aiAction.hurtPoses[data.hurtEffectPosId];
									hurtEffects[data.hurtEffectId].transform.localPosition = Vector3.zero;
									hurtEffects[data.hurtEffectId].transform.localEulerAngles = Vector3.one;
									hurtEffects[data.hurtEffectId].transform.localScale = Vector3.one;
									hurtEffects[data.hurtEffectId].SetActive(true);

									CommonTools.PlayEffect(hurtEffectsComp[data.hurtEffectId].particles);

									RebindAnimators(hurtEffectsComp[data.hurtEffectId].animators);

								}
							}

							// A hit freeze pauses the animator for data.freezeTime; UpdateAttack
							// or UpdateSpecialAttack resumes it.
							if (data.freezeTime > 0) {
								isAttackFrameFreeze = true;
								freezeTime = 0;
								freezeTotalTime = data.freezeTime;
								aniControl.FreezePauseAnimator();
							}

							// The camera shakes once per keyframe; isShakeCamera is cleared when
							// the key advances.
							if (!isShakeCamera) {
								isShakeCamera = true;
								if (data.smoothShakeId > 0) {
									CameraFollow.Instance.ShowSmoothCameraShake(data.smoothShakeId);
								}
							}
						}
					}
                    List<EnemyBase> beHurtEnemys = EnemyManager.instance.EnemysHurt(data, attackEnd);
                    if (beHurtEnemys.Count > 0)
                    {
						// The combo counter grows by one per enemy hit, or by five per enemy on
						// combo step 2; for example, 3 enemies on that step add 15.
						int healthHurt = curAttackId == 2 ? 5 : 1;
						playerCtrl.RefreshCombo(beHurtEnemys.Count * healthHurt);

						if (data.freezeTime > 0) {
							isAttackFrameFreeze = true;
							freezeTime = 0;
							freezeTotalTime = data.freezeTime;
							aniControl.FreezePauseAnimator();
						}

						if (!isShakeCamera) {
							isShakeCamera = true;
							if (data.smoothShakeId > 0) {
								CameraFollow.Instance.ShowSmoothCameraShake(data.smoothShakeId);
							}
						}
					}
					// Picks which hit enemy shows its health bar. In a boss field, the last hit
					// target that is not an Enemy wins. Elsewhere, among hit Enemy targets that
					// lose blood, bosses come before big enemies and big enemies before ordinary
					// ones. haveBoss and haveBigEnemy persist until the combo returns to step 0.
					for(int i = 0; i < beHurtEnemys.Count; i++)
					{
						if (GroundManager.instance.curEnemyField && GroundManager.instance.curEnemyField.HasBoss()) {
							if (!(beHurtEnemys[i] is Enemy)) {
								curHurtEnemy = beHurtEnemys[i];
							}
						}
						else {
							Enemy curHurtEnemyE = beHurtEnemys[i] as Enemy;
							if (curHurtEnemyE != null && curHurtEnemyE.isLostBlood) {
								if (curHurtEnemyE.isBoss) {
									haveBoss = true;
									if (curHurtEnemy == beHurtEnemys[i]) {
										break;
									}
									curHurtEnemy = curHurtEnemyE;
								}
								if (!haveBoss) {
									if (curHurtEnemyE.isBigEnemy) {
										haveBigEnemy = true;
										if (curHurtEnemy == beHurtEnemys[i]) {
											haveBoss = true;
										}
										curHurtEnemy = curHurtEnemyE;
									}
									if (!haveBigEnemy) {
										if (curHurtEnemy == beHurtEnemys[i]) {
											haveBigEnemy = true;
										}
										curHurtEnemy = curHurtEnemyE;
									}
								}
							}
						}
                    }
					// ShowLostBloodUI is called on the chosen enemy on every frame the keyframe
					// window is active.
					if (curHurtEnemy) {
						curHurtEnemy.ShowLostBloodUI();
					}

					// Window over: moves to the next keyframe and resets the hurt list; in PK, it
					// also clears the AI's record of the last key that hit it.
					if (normalTime >= data.maxKeyframe)
					{
						attackKeyId++;
						isShakeCamera = false;

						if (GameControl.instance.isPKMode) {
							PKAIControl.Instance.beAttackedKeyId = -1;
						}

						EnemyManager.instance.InitEnemyHurtList();
					}
				}
			}

			//Enemy absorb
			if (initEnemyAbsorb)
			{
				// The absorb starts once per attack step, at enemyAbsorbData.keyframe.
				if (dataArray.isEnemyAbsorb)
				{
					if (normalTime >= dataArray.enemyAbsorbData.keyframe)
					{
						initEnemyAbsorb = false;
						EnemyManager.instance.InitAbsorbEnemy(dataArray.enemyAbsorbData);
					}
				}
			}
		}
	}

	/// <summary>
	/// Counts down the wind-up effect time and parks those effects at y 1000 when it runs out.
	/// </summary>
	void UpdatePKFinishStartEffectsTime() {
		if (pkFinishStartTime > 0f) {
			pkFinishStartTime -= Time.deltaTime;
			if (pkFinishStartTime <= 0f) {
				pkFinishStartTime = 0f;
				for (int k = 0; k < pkFinishStartAttackEffects.Length; k++) {
					pkFinishStartAttackEffects[k].transform.position = new Vector3(0, 1000, 0);
				}
			}
		}
	}

	/// <summary>
	/// Counts down effect lifetimes: special effects in real time and normal ones scaled by the
	/// AttackEffect clock. On expiry, the group is parked at y 1000 and stays active.
	/// </summary>
	void UpdateEffectsTime(bool isSpecial = false) {
		if (isSpecial) {
			if (specialEffectsTime > 0) {
				specialEffectsTime -= Time.deltaTime;
				if (specialEffectsTime <= 0) {
					specialEffectsTime = 0;
					for (int j = 0; j < specialAttackEffects.Length; j++) {
						specialAttackEffects[j].transform.position = new Vector3(0, 1000, 0);
					}
				}
			}
		}
		else {
			for (int i = 0; i < effectsTime.Length; i++) {
				for (int j = 0; j < effectsTime[i].Length; j++) {
					if (effectsTime[i][j] > 0) {
						effectsTime[i][j] -= Time.deltaTime * (AttackEffectGlobalClock != null ? AttackEffectGlobalClock.timeScale : 1f);
						if (effectsTime[i][j] <= 0) {
							effectsTime[i][j] = 0;
							for (int k = 0; k < attackEffects[i][j].Length; k++) {
								attackEffects[i][j][k].transform.position = new Vector3(0, 1000, 0);
							}
						}
					}
				}
			}
		}
	}

	bool initEnemyAbsorb;
	[HideInInspector]
	public bool attackEnd;
	bool haveBigEnemy;
	bool haveBoss;
	EnemyBase curHurtEnemy;

	/// <summary>
	/// Refreshes the health bar if the given enemy is the one KeyframeLogic chose.
	/// </summary>
	public void CheckCurHurtEnemy(Enemy enemy) {
		if (curHurtEnemy != null) {
			if (curHurtEnemy == enemy) {
				curHurtEnemy.ShowLostBloodUI();
			}
		}
	}

	/// <summary>
	/// Drives movement and effect timing for one attack step. The first call after
	/// isInitAttackSpeed either starts the movement or waits data.delay seconds at zero speed, and
	/// plays the effects that have no delay. Later calls count down the delay, decelerate
	/// CurrentSpeed to zero over totalTime, and play delayed effects.
	/// </summary>
	void UpdateAttackSpeed(PlayerAttackDataArray atkDataArray, PlayerAttackDataType atkDataType)
	{
		if (atkDataArray == null) return;
		if (isInitAttackSpeed)
		{
			isInitAttackSpeed = false;
			delay = atkDataArray.delay;
			if (delay <= 0) InitAttackSpeed(atkDataArray);
			else playerCtrl.CurrentSpeed = 0.0f;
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
			}
			else
			{
				if (totalTime > 0)
				{
					// The last step uses the remaining time; for example, totalTime 0.01 with a
					// 0.016 s frame applies 0.01.
					float reallyTime = (totalTime - Time.deltaTime >= 0) ? Time.deltaTime : totalTime;
					totalTime -= Time.deltaTime;
					if (totalTime <= 0) playerCtrl.CurrentSpeed = 0;
					else playerCtrl.CurrentSpeed += accelerate * reallyTime;
				}
				UpdateAttackEffect(atkDataType);
			}
		}
	}

	/// <summary>
	/// Copies the configured effect delays, then plays at once every effect whose delay is at most
	/// 0.016 s and sets that delay to 0; longer delays are left to UpdateAttackEffect. For normal
	/// attacks, only the current config and step are played.
	/// </summary>
	void InitAttackEffect(PlayerAttackDataType atkDataType) {
		if (atkDataType == PlayerAttackDataType.特殊攻击) {
			for (int k = 0; k < specialAttackDataArray.effectDelayTimes.Length; k++) {
				specialEffectDelayTime[k] = specialAttackDataArray.effectDelayTimes[k];
			}

			for (int k = 0; k < specialEffectDelayTime.Length; k++) {
				if (specialEffectDelayTime[k] <= 0.016f) {
					specialEffectDelayTime[k] = 0;
					specialAttackEffects[k].transform.localPosition = specialAttackEffectsComp[k].localPos;
					specialEffectsTime = Mathf.Max(specialEffectsTime, CommonTools.PlayEffect(specialAttackEffectsComp[k].particles));

					RebindAnimators(specialAttackEffectsComp[k].animators);
				}
			}
		}
		else if (atkDataType == PlayerAttackDataType.普通攻击) {
			// Delays are refreshed for all configs and steps, not only the current one.
			for (int i = 0; i < attackDataCfg.Length; i++) {
				for (int j = 0; j < attackDataCfg[i].attackDataArray.Length; j++) {
					for (int k = 0; k < attackDataCfg[i].attackDataArray[j].effectDelayTimes.Length; k++) {
						effectsDelayTime[i][j][k] = attackDataCfg[i].attackDataArray[j].effectDelayTimes[k];
					}
				}
			}

			if (attackEffects != null && attackEffects.Length > 0) {
				for (int i = 0; i < attackEffects.Length; i++) {
					if (i == curAttackCfgId) {
						for (int j = 0; j < attackEffects[i].Length; j++) {
							if (j == curAttackId) {
								for (int k = 0; k < attackEffects[i][j].Length; k++) {
									if (effectsDelayTime[i][j][k] <= 0.016f) {
										effectsDelayTime[i][j][k] = 0;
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
		else if (atkDataType == PlayerAttackDataType.终结技起手) {
			for (int k = 0; k < pkFinishStartAttackDataArray.effectDelayTimes.Length; k++) {
				pkFinishStartEffectDelayTime[k] = pkFinishStartAttackDataArray.effectDelayTimes[k];
			}

			for (int k = 0; k < pkFinishStartEffectDelayTime.Length; k++) {
				if (pkFinishStartEffectDelayTime[k] <= 0.016f) {
					pkFinishStartEffectDelayTime[k] = 0;
					pkFinishStartAttackEffects[k].transform.localPosition = pkFinishStartAttackEffectsComp[k].localPos;
					pkFinishStartTime = Mathf.Max(pkFinishStartTime, CommonTools.PlayEffect(pkFinishStartAttackEffectsComp[k].particles));

					RebindAnimators(pkFinishStartAttackEffectsComp[k].animators);
				}
			}
		}
	}

	/// <summary>
	/// Counts down each pending delay and plays the effect when it reaches 0, extending the group's
	/// lifetime to the longest effect played.
	/// </summary>
	void UpdateAttackEffect(PlayerAttackDataType atkDataType) {
		if (atkDataType == PlayerAttackDataType.特殊攻击) {
			for (int i = 0; i < specialAttackEffects.Length; i++) {
				if (specialEffectDelayTime[i] > 0) {
					specialEffectDelayTime[i] -= Time.deltaTime;
					if (specialEffectDelayTime[i] <= 0) {
						specialAttackEffects[i].transform.localPosition = specialAttackEffectsComp[i].localPos;
						specialEffectsTime = Mathf.Max(specialEffectsTime, CommonTools.PlayEffect(specialAttackEffectsComp[i].particles));

						RebindAnimators(specialAttackEffectsComp[i].animators);
					}
				}
			}
		}
		else if (atkDataType == PlayerAttackDataType.普通攻击) {
			if (attackEffects != null && attackEffects.Length > 0) {
				for (int i = 0; i < attackEffects.Length; i++) {
					if (i == curAttackCfgId) {
						for (int j = 0; j < attackEffects[i].Length; j++) {
							if (j == curAttackId) {
								for (int k = 0; k < attackEffects[i][j].Length; k++) {
									if (effectsDelayTime[i][j][k] > 0) {
										effectsDelayTime[i][j][k] -= Time.deltaTime;
										if (effectsDelayTime[i][j][k] <= 0) {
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
		else if (atkDataType == PlayerAttackDataType.终结技起手) {
			for (int i = 0; i < pkFinishStartAttackEffects.Length; i++) {
				if (pkFinishStartEffectDelayTime[i] > 0) {
					pkFinishStartEffectDelayTime[i] -= Time.deltaTime;
					if (pkFinishStartEffectDelayTime[i] <= 0) {
						pkFinishStartAttackEffects[i].transform.localPosition = pkFinishStartAttackEffectsComp[i].localPos;
						pkFinishStartTime = Mathf.Max(pkFinishStartTime, CommonTools.PlayEffect(pkFinishStartAttackEffectsComp[i].particles));

						RebindAnimators(pkFinishStartAttackEffectsComp[i].animators);
					}
				}
			}
		}
	}

	/// <summary>
	/// Rebind resets each effect animator so it plays from the start.
	/// </summary>
	void RebindAnimators(Animator[] animators) {
		if (animators != null) {
			for (int i = 0; i < animators.Length; i++) {
				animators[i].Rebind();
			}
		}
	}

    /// <summary>
    /// With active true, effects are reset to their captured local position and deactivated, as
    /// ChangeWeaponEffect does before rebuilding. With false, they are parked at world y 1000 and
    /// stay active. Lifetimes are zeroed either way.
    /// </summary>
    void HideAttackEffect(bool active)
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
						if (active) {
							attackEffects[i][j][k].transform.localPosition = attackEffectsComp[i][j][k].localPos;
							attackEffects[i][j][k].SetActive(false);
						}
						else {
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
				if (active) {
					specialAttackEffects[i].transform.localPosition = specialAttackEffectsComp[i].localPos;
					specialAttackEffects[i].SetActive(false);
				}
				else {
					specialAttackEffects[i].transform.position = new Vector3(0, 1000, 0);
				}
			}
		}
	}

	/// <summary>
	/// Starts attack movement from the first key's data. EnemyManager.CheckPlayerStop can stop the
	/// player; otherwise speed starts at startSpeed and falls linearly to 0 over time. For example,
	/// startSpeed 6 and time 0.3 give accelerate -20.
	/// </summary>
	void InitAttackSpeed(PlayerAttackDataArray attackDataArray)
	{
		if (EnemyManager.instance.CheckPlayerStop(attackDataArray.attackData[0]))
		{
			playerCtrl.CurrentSpeed = 0;
		}
		else
		{
			totalTime = attackDataArray.time;
			if (totalTime > 0)
			{
				accelerate = -attackDataArray.startSpeed / attackDataArray.time;
				playerCtrl.CurrentSpeed = attackDataArray.startSpeed;
			}
			else playerCtrl.CurrentSpeed = 0;
		}
	}

	//攻击
	public bool CheckPKFinishAttack() {
		// The finishing move starts only outside attack, hurt and skill states; the method returns
		// whether it started.
		if (!IsAttackState() && curState != ActionState.Attack && curState != ActionState.SpecialAttack && !IsHurtState() && !SkillManage.isSkill())
		{
			SetState(ActionState.PKFinishStart);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The special attack needs the same free state and no pending end skill.
	/// </summary>
	public bool CheckSpecialAttack() {
		if (!IsAttackState() && curState != ActionState.Attack && !IsHurtState() && !SkillManage.isSkill()) {
			if (!EnemyManager.instance.UpdateEndSkill()) {
				SetState(ActionState.SpecialAttack);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Attack button handler. From a free state, it starts an attack (or EndSkill when one is
	/// pending), unless the last attack clip is still playing. During an attack, it queues the next
	/// combo step only within doubleAttackTime of the clip end, or at any time in the 进阶第一击 lesson.
	/// The step wraps to 0 when the animator has no clip for it.
	/// </summary>
	public void CheckDoubleAttack()
	{
		TutorialManager.instance.SetButtonPressed();

		if (!IsAttackState() && curState != ActionState.SpecialAttack && !IsHurtState() && !SkillManage.isSkill())
		{
			if (!EnemyManager.instance.UpdateEndSkill())
			{
				if (!aniControl.IsName(curAttackAniName))
				{
					SetState(ActionState.Attack);
				}
				return;
			}
            else
            {
                SetState(ActionState.EndSkill);
            }
		}
		else
		{
			if (isAttack)
			{
				if (TutorialManager.instance.IsTeaching(GameRunTeachingUI.TypeTeaching.战斗加血)) return ;

				// Time remaining before the next step could start: the rest of a hit freeze, or
				// the clip's remaining time plus its end freeze. For example, 0.05 s left in the
				// clip and a 0.03 s end freeze give 0.08, which is inside the default 0.1 s
				// window.
				float diffTime = 0f;
				if (isAttackFrameFreeze && freezeTime < freezeTotalTime) {
					diffTime = freezeTotalTime - freezeTime;
				}
				else {
					diffTime = aniControl.GetCurrentStateTotalTime() - aniControl.GetCurrentStateTime() + GetLastFrameFreezeTime();
				}

				if (diffTime >= 0 && diffTime <= doubleAttackTime || TutorialManager.instance.IsTeaching(GameRunTeachingUI.TypeTeaching.进阶第一击))
				{
					if (!isDoubleAttack)
					{
						attackId++;

						if (!aniControl.HasState(attackAnimName + (attackId + 1)) && !TutorialManager.instance.IsTeaching(GameRunTeachingUI.TypeTeaching.进阶第一击)) {
							attackId = 0;
						}

						
						isDoubleAttack = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Recorded only when a follow-up is already queued, so it applies to that step.
	/// </summary>
	public void TurnDirById(int turnId)
	{
		if (isDoubleAttack) this.turnId = turnId;
	}

	/// <summary>
	/// Auto run needs openAutoRun. It disables input and, unless the player is attacking, runs
	/// right; an attack in progress switches to Run when its end freeze finishes.
	/// </summary>
	public void StartAutoRun()
	{
		if (openAutoRun)
		{
			autoRun = true;
			playerCtrl.EnableInput = false;
			if (curState != ActionState.Attack)
			{
				if (curState != ActionState.Run) {
					SetState(ActionState.Run);
				}
				playerCtrl.TurnRight();
			}
		}
	}

	/// <summary>
	/// Returns to Stand only if auto run was on.
	/// </summary>
	public void EndAutoRun()
	{
		if (autoRun)
		{
			autoRun = false;
			SetState(ActionState.Stand);
		}
	}
	
	
	
	public bool IsAttackState() {
		return curState == ActionState.Attack ||
			curState == ActionState.EndSkill ||
			curState == ActionState.SpecialAttack ||
			curState == ActionState.PKFinishStart ||
			curState == ActionState.PKFinishRush ||
			curState == ActionState.PKFinishAction;
    }

    public bool IsHurtState() {
        return curState == ActionState.Hurt ||
			curState == ActionState.PKFinishHurt ||
			curState == ActionState.PK受伤 ||
			curState == ActionState.PK受伤浮空;
    }

    public bool IsBounceState() {
        return curState == ActionState.Bounce;
    }
	
	public bool IsEndSkillState()
	{
		return curState == ActionState.EndSkill;
	}

    /// <summary>
    /// Broader than SkillLockButtonState: it also locks during hurt states and PKStart.
    /// </summary>
    public bool LockButtonState() {
		return IsHurtState() || curState == ActionState.Bounce || curState == ActionState.Fall || curState == ActionState.WeakFail || curState == ActionState.BossAction || curState == ActionState.HeadWeakFail || SkillManage.isSkillLockMove() || BossCG.s_isLockPlayer || curState == ActionState.EndSkill || curState == ActionState.Push
			|| curState == ActionState.Roll || curState == ActionState.PKFinishStart || curState == ActionState.PKFinishRush
			|| curState == ActionState.PKFinishHurt || curState == ActionState.PKFinishAction || curState == ActionState.PKStart;
    }

	public bool SkillLockButtonState()
	{
		return curState == ActionState.Bounce || curState == ActionState.Fall ||
			curState == ActionState.WeakFail || curState == ActionState.HeadWeakFail || curState == ActionState.BossAction || curState == ActionState.EndSkill || curState == ActionState.Push || SkillManage.isSkillLockMove() || BossCG.s_isLockPlayer
				|| curState == ActionState.Roll || curState == ActionState.PKFinishStart || curState == ActionState.PKFinishRush
				|| curState == ActionState.PKFinishHurt || curState == ActionState.PKFinishAction;
	}

	public bool IsPlayerCanDead()
	{
		return curState != ActionState.Bounce && curState != ActionState.Fall;
	}

	/// <summary>
	/// States, plus the boss-track flag, during which the player ignores hurt.
	/// </summary>
	public bool CantPlayerHurt()
	{
		return curState == ActionState.WeakFail || curState == ActionState.HeadWeakFail ||
			curState == ActionState.BossAction || isBounceToBoss || curState == ActionState.EndSkill || curState == ActionState.Push
			|| curState == ActionState.Roll;
	}

	bool isShakeCamera = false;
	float tempCurvedSpeed = -1;

	[HideInInspector]
	public Vector3 bossMoveForward;
	Vector3 bounceStart;
	Vector3 bounceTarget;
	float bounceTime;
	Vector3 bounceDiretion;

	float bounceSpeedY;
	float bounceSpeed;
	float bounceGravity;
	float bounceDelay;
	float bounceFallGroundTime;

	CameraParameterRecorder recorder;
	bool startBounce;
	bool startBounceFall;
	float bounceTotalTime;
	bool isBounceCameraMode;
	[HideInInspector]
	public bool isBounceToBoss;
	/// <summary>
	/// Speed factor for PK hurt timing, set by TrySetHurtAnimaterSpeed.
	/// </summary>
	float hurtMotionSpeed = 1.0f;

	/// <summary>
	/// Launches the player from start to target on a ballistic arc with horizontal speed speed. The
	/// flight time is the horizontal distance over speed, and the vertical launch comes from
	/// GetBounceSpeedY. It also clears skills, optionally configures the bounce camera, and faces
	/// the player along the horizontal direction.
	/// </summary>
	public void BounceToPosition(Vector3 start, Vector3 target, float speed, float gravity, float delay, CameraParameterRecorder recorder, bool isCameraMode, BounceCameraEffectData data) {
		SkillManage.instance.ClearSkill();
		SetState(ActionState.Bounce);
		playerCtrl.trans.position = start;
		// The dot product with the horizontal unit direction gives the horizontal distance; for
		// example, a 10-unit horizontal gap at speed 20 gives 0.5 s.
		bounceTotalTime = Vector3.Dot(target - start, (new Vector3(target.x, 0, target.z) - new Vector3(start.x, 0, start.z)).normalized) / speed;
		bounceSpeedY = GetBounceSpeedY(start, target, speed, gravity, bounceTotalTime);
		bounceSpeed = speed;
		bounceGravity = gravity;
		bounceDelay = delay;
		bounceTime = 0;
		bounceStart = start;
		bounceTarget = target;
		bounceDiretion = target - start;
		bounceDiretion = new Vector3(bounceDiretion.x, 0, bounceDiretion.z).normalized;
		this.recorder = recorder;
		isBounceCameraMode = isCameraMode;
		if (isCameraMode) {
			BounceCameraEffect.instance.SetEffectData(data);
		}
		// The landing clip starts bounceFallAnimTime before touchdown; UpdateBounce skips it when
		// this value is negative.
		bounceFallGroundTime = bounceTotalTime - bounceFallAnimTime;
		startBounce = false;
		startBounceFall = false;
		isBounceToBoss = false;
		if (Vector3.Dot(bounceDiretion, Vector3.forward) >= 0) playerCtrl.TurnRight();
		else playerCtrl.TurnLeft();
	}

	/// <summary>
	/// Variant with a given flight time and launch speed. Horizontal speed is derived from the
	/// time, there is no delay or camera recorder, and isBounceToBoss is set so that the landing
	/// aligns to trackInfo.
	/// </summary>
	public void BounceToPosition(Vector3 start, Vector3 target, float totalTime, float startSpeed, float gravity) {
		SetState(ActionState.Bounce);
		playerCtrl.trans.position = start;
		bounceSpeed = Vector3.Dot(target - start, (new Vector3(target.x, 0, target.z) - new Vector3(start.x, 0, start.z)).normalized) / totalTime;
		bounceSpeedY = startSpeed;
		bounceTotalTime = totalTime;
		bounceGravity = gravity;
		bounceDelay = 0f;
		bounceTime = 0;
		bounceStart = start;
		bounceTarget = target;
		bounceDiretion = target - start;
		bounceDiretion = new Vector3(bounceDiretion.x, 0, bounceDiretion.z).normalized;
		this.recorder = null;
		isBounceCameraMode = false;
		bounceFallGroundTime = bounceTotalTime - bounceFallAnimTime;
		startBounce = false;
		startBounceFall = false;
		isBounceToBoss = true;
		if (Vector3.Dot(bounceDiretion, Vector3.forward) >= 0) playerCtrl.TurnRight();
		else playerCtrl.TurnLeft();
	}

	/// <summary>
	/// Waits out bounceDelay, dispatches the Bounce event once, and integrates the arc with clipped
	/// steps. On the final step it snaps to bounceTarget, goes to Stand and restores the camera
	/// parameters; after a boss-track bounce it also faces along trackInfo.moveDir with an x scale
	/// of -1.
	/// </summary>
	public void UpdateBounce()
	{
		if (bounceDelay > 0f)
		{
			bounceDelay -= Time.deltaTime;
		}
		else
		{
            if (!startBounce) {
                startBounce = true;
                GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Bounce, 0, 0));
            }
			if (bounceTime < bounceTotalTime)
			{
				float reallyTime = (bounceTime + Time.deltaTime <= bounceTotalTime) ? Time.deltaTime : bounceTotalTime - bounceTime;
				bounceTime += Time.deltaTime;
                if (!startBounceFall && bounceFallGroundTime >= 0 && bounceTime >= bounceFallGroundTime)
                {
                    startBounceFall = true;
                    GameEventDispatcher.dispatcherEvent(playerCtrl.characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.FallGround, 0, 0));
                }
				// Vertical speed is updated before the move, so each step uses the speed at the
				// end of that step.
				bounceSpeedY -= bounceGravity * reallyTime;
				Vector3 moveForward = bounceDiretion * bounceSpeed;
				moveForward.y += bounceSpeedY;
				playerCtrl.trans.position += moveForward * reallyTime;
				if (bounceTime >= bounceTotalTime)
				{
					playerCtrl.trans.position = bounceTarget;
					SetState(ActionState.Stand);

					if (recorder != null) recorder.RestoreCameraParam();

					if (isBounceToBoss) {
						CameraFollow.Instance.InitBosssCamera();
						playerCtrl.trans.rotation = Quaternion.LookRotation(trackInfo.moveDir, Vector3.up);
						playerCtrl.TurnRight();
						Vector3 locaScale = PlayerControl.Instance.trans.localScale;
						locaScale.x = -1;
						locaScale.z = 1;
						playerCtrl.trans.localScale = locaScale;
					}
				}
			}
		}
	}

	/// <summary>
	/// 0 when not in a camera-mode bounce, 1 while rising, 2 at the peak or while falling.
	/// </summary>
	public int GetBounceState()
	{
		if (curState == ActionState.Bounce && isBounceCameraMode)
		{
			if (bounceSpeedY > 0f)
			{
				return 1;
			}
			else
			{
				return 2;
			}
		}
		else return 0;
	}

	/// <summary>
	/// Vertical launch speed that lands at the target height after time: v = g*t/2 + dy/t. For
	/// example, gravity 20, time 1 and dy 2 give 12, and 12 - 10 = 2. Speeds of 5 or less give 0.
	/// </summary>
	float GetBounceSpeedY(Vector3 start, Vector3 target, float speed, float gravity, float time)
	{
		if (speed > 5f)
		{
			float d = target.y - start.y;
			float v = gravity * time * 0.5f + d / time;
			return v;
		}
		else return 0;
	}

	/// <summary>
	/// The fall ends in None when the animator's last state has finished and PlayerControl is not
	/// moving the player automatically.
	/// </summary>
	void UpdateFall()
	{
		if (!playerCtrl.isAutoMove && aniControl.CheckAnimatorLastStateFinished())
		{
            curState = ActionState.None;
		}
	}

	/// <summary>
	/// QTE clips: first waits until the chosen clip is current, then ends on
	/// CheckAnimatorLastStateFinished and resets the local rotation.
	/// </summary>
	void UpdateBossActionAndWeak()
	{
		if (!isQTEPlaying)
		{
			if (aniControl.IsName(curQTEAnimName))
			{
				isQTEPlaying = true;
			}
		}
		else
		{
			if (aniControl.CheckAnimatorLastStateFinished())
			{
				playerCtrl.trans.localRotation = Quaternion.identity;
				curState = ActionState.None;
			}
		}
	}

	/// <summary>
	/// Stores the boss track and passes it to RefreshGroundNode.
	/// </summary>
	public void SetTrackInfo(EnemyTrackInfo trackInfo)
	{
		this.trackInfo = trackInfo;
		RefreshGroundNode(trackInfo);
	}

	public bool IsDefendOrRoll() {
		if (curState == ActionState.DefendMoveBack || curState == ActionState.Roll) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// PK hurt frame update. A Hurt-tagged clip that passes PKFreezeNormalTime is paused at exactly
	/// that time for curPKFreezeTime. The launch arc then runs for totalTime, any remaining height
	/// is dropped from rest, and when the clip finishes the state ends in None (Hurt tag) or
	/// PKDead. PlayerControl.PositionFix adjusts the position every frame.
	/// </summary>
	void UpdatePKHurt() {
		// All timing is scaled by hurtMotionSpeed, which is set through TrySetHurtAnimaterSpeed.
		float reallyTime = Time.deltaTime * hurtMotionSpeed;
		if (curPKFreezeTime > 0) {
			if (!isPKFreezeKeyframe) {
				if (aniControl.IsTag("Hurt") && aniControl.GetCurrentStateNormalTime() >= PKFreezeNormalTime) {
					isPKFreezeKeyframe = true;
					aniControl.FreezePauseAnimator();
					aniControl.SetAnimAtTime(PKFreezeNormalTime);
				}
			}
			else {
				curPKFreezeTime -= reallyTime;
				if (curPKFreezeTime <= 0) {
					aniControl.FreezeResumeAnimator();
				}
			}
		}

		if (curTime < totalTime)
		{
			reallyTime = (curTime + Time.deltaTime * hurtMotionSpeed <= totalTime) ? Time.deltaTime * hurtMotionSpeed : totalTime - curTime;
			curTime += Time.deltaTime * hurtMotionSpeed;
			if (hurtHeight > 0) {
				// The final step removes whatever height remains, so the arc ends exactly at base
				// height.
				if (curTime >= totalTime) {
					playerCtrl.trans.position -= Vector3.up * curHurtHeight;
					curHurtHeight = 0f;
				}
				else {
					float posOffsetY = startSpeed * reallyTime - 0.5f * hurtGravity * reallyTime * reallyTime;
					startSpeed -= hurtGravity * reallyTime;
					curHurtHeight += posOffsetY;
					playerCtrl.trans.position += Vector3.up * posOffsetY;
				}
				if (accelerate > 0) {
					float forwardOffset = hurtInitVelocity * reallyTime - 0.5f * accelerate * reallyTime * reallyTime;
					hurtInitVelocity -= accelerate * reallyTime;
					playerCtrl.trans.position += curPKHurtForward * forwardOffset;
				}
				else if (accelerate == 0) {
					playerCtrl.trans.position += curPKHurtForward * reallyTime * hurtInitVelocity;
				}
			}
			else if (hurtDistance > 0) {
				float forwardOffset = hurtInitVelocity * reallyTime - 0.5f * accelerate * reallyTime * reallyTime;
				hurtInitVelocity -= accelerate * reallyTime;
				playerCtrl.trans.position += curPKHurtForward * forwardOffset;
			}
		}
		else if (curHurtHeight > 0) {
			// Leftover height falls from rest under hurtGravity, and each step is capped so the
			// character never goes below its base height.
			if (isPKInAir) {
				isPKInAir = false;
				startSpeed = 0;
			}
			float posOffsetY = startSpeed * reallyTime + 0.5f * hurtGravity * reallyTime * reallyTime;
			startSpeed += hurtGravity * reallyTime;
			float sy = Mathf.Min(posOffsetY, curHurtHeight);
			curHurtHeight -= sy;
			playerCtrl.trans.position -= Vector3.up * sy;
		}
		else if (aniControl.GetCurrentStateNormalTime() >= 1f) {
			playerCtrl.isInHurt = false;
			if (aniControl.IsTag("Hurt")) {
				curState = ActionState.None;
			}
			else {
				curState = ActionState.PKDead;
			}
		}
		tempPos = playerCtrl.trans.position;
		tempPos = playerCtrl.PositionFix(tempPos);
		playerCtrl.trans.position = tempPos;
	}

	/// <summary>
	/// PK launch frame update: integrates the arc and horizontal push, switches to the fall clip at
	/// PK_UpTime, and rebounds off the screen edges leftSide and rightSide. On landing it plays the
	/// stand-up clip if health remains, or enters PKDead with param 1. The state ends when the
	/// stand-up clip completes.
	/// </summary>
	void UpdatePKHurtFly()
	{
		leftSide = CameraFollow.Instance.leftScreenSide + playerCtrl.sideOffset;
		rightSide = CameraFollow.Instance.rightScreenSide - playerCtrl.sideOffset;
		if (curTime < totalTime)
		{
			float reallyTime = (curTime + Time.deltaTime <= totalTime) ? Time.deltaTime : totalTime - curTime;
			curTime += Time.deltaTime;
			if (hurtHeight > 0) {
				// The fall clip starts once, when the arc passes its top.
				if (!isDownAnimPlayed && curTime >= PK_UpTime) {
					isDownAnimPlayed = true;
					playerCtrl.characterModelCtrl.PlayHurtFlyFall();
				}
				float posOffsetY = startSpeed * reallyTime - 0.5f * hurtGravity * reallyTime * reallyTime;
				startSpeed -= hurtGravity * reallyTime;
				// The step would pass below base height, so the character snaps to it, the timed
				// arc ends and the landing runs.
				if (curHurtHeight + posOffsetY < 0) {
					posOffsetY = -curHurtHeight;
					curTime = totalTime;
					curHurtHeight = 0;
					if (playerCtrl.shipsContrl.healthy.HealthyValue > 0) {
						playerCtrl.characterModelCtrl.aniControl.Play(hurtFlyStandAnimName);
					}
					else {
						playerCtrl.isInHurt = false;
						SetState(ActionState.PKDead, 1);
					}
				}
				else {
					curHurtHeight += posOffsetY;
				}
				playerCtrl.trans.position += Vector3.up * posOffsetY;
				if (accelerate != 0f) {
					float forwardOffset = hurtInitVelocity * reallyTime - 0.5f * accelerate * reallyTime * reallyTime;
					hurtInitVelocity -= accelerate * reallyTime;
					playerCtrl.trans.position += curPKHurtForward * forwardOffset;
				}
				else if (accelerate == 0) {
					playerCtrl.trans.position += curPKHurtForward * reallyTime * hurtInitVelocity;
				}
			}
			else if (hurtDistance > 0) {
				float forwardOffset = hurtInitVelocity * reallyTime - 0.5f * accelerate * reallyTime * reallyTime;
				hurtInitVelocity -= accelerate * reallyTime;
				playerCtrl.trans.position += curPKHurtForward * forwardOffset;
			}

			// Only the edge the player is flying toward is checked.
			if (isHurtLeft) {
				if (playerCtrl.trans.position.z <= leftSide) {
					float angle = Vector3.Dot(Vector3.back, curPKHurtForward);
					if (angle != 0) {
						// Moves back along curPKHurtForward until z equals leftSide exactly; angle
						// is the push direction's component along back.
						float r = (leftSide - playerCtrl.trans.position.z) / angle;
						playerCtrl.trans.position -= curPKHurtForward * r;
					}

					isHurtLeft = false;
					// The rebound speed is the reversed speed reduced by lostSpeedx and is never
					// positive: 25 becomes -7, while 10 becomes 0. The acceleration is flipped so
					// the rebound slows to rest in |v/a| seconds, and vertical speed restarts at 0
					// for the fall.
					hurtInitVelocity = -hurtInitVelocity + lostSpeedx;
					if (hurtInitVelocity > 0) hurtInitVelocity = 0;
					accelerate = -accelerate;
					totalTime = Mathf.Abs(hurtInitVelocity / accelerate);

					curTime = 0;
					startSpeed = 0;

					isDownAnimPlayed = true;
					playerCtrl.characterModelCtrl.PlayHurtFlyFall();
				}
			}
			else {
				if (playerCtrl.trans.position.z >= rightSide) {
					float angle = Vector3.Dot(Vector3.forward, curPKHurtForward);
					if (angle != 0) {
						float r = (playerCtrl.trans.position.z - rightSide) / angle;
						playerCtrl.trans.position -= curPKHurtForward * r;
					}

					isHurtLeft = true;
					hurtInitVelocity = -hurtInitVelocity + lostSpeedx;
					if (hurtInitVelocity > 0) hurtInitVelocity = 0;
					accelerate = -accelerate;
					totalTime = Mathf.Abs(hurtInitVelocity / accelerate);

					curTime = 0;
					startSpeed = 0;

					isDownAnimPlayed = true;
					playerCtrl.characterModelCtrl.PlayHurtFlyFall();
				}
			}
		}
		else if (curHurtHeight > 0)
		{
			// After the timed part, the remaining height falls from rest, and reaching the ground
			// lands as above.
			if (isPKInAir) {
				isPKInAir = false;
				startSpeed = 0;
			}
			float posOffsetY = startSpeed * Time.deltaTime + 0.5f * hurtGravity * Time.deltaTime * Time.deltaTime;
			startSpeed += hurtGravity * Time.deltaTime;
			float sy = Mathf.Min(posOffsetY, curHurtHeight);
			curHurtHeight -= sy;
			playerCtrl.trans.position -= Vector3.up * sy;
			if (curHurtHeight <= 0) {
				if (playerCtrl.shipsContrl.healthy.HealthyValue > 0) {
					playerCtrl.characterModelCtrl.aniControl.Play(hurtFlyStandAnimName);
				}
				else {
					playerCtrl.isInHurt = false;
					SetState(ActionState.PKDead, 1);
				}
			}
		}
		else if (aniControl.IsName(hurtFlyStandAnimName)) {
			// While standing up, zero health still switches to PKDead.
			if (!(playerCtrl.shipsContrl.healthy.HealthyValue > 0)) {
				playerCtrl.isInHurt = false;
				SetState(ActionState.PKDead, 1);
			}
			else if (aniControl.GetCurrentStateNormalTime() >= 1f) {
				playerCtrl.isInHurt = false;
				curState = ActionState.None;
			}
		}
		tempPos = playerCtrl.trans.position;
		tempPos = playerCtrl.PositionFix(tempPos);
		playerCtrl.trans.position = tempPos;
	}

	public bool isMoveState() {
		return curState == ActionState.Run || curState == ActionState.DefendMoveBack;
	}

	public bool IsPKFinishHurt() {
		return curState == ActionState.PKFinishHurt;
	}

	/// <summary>
	/// A roll is refused during the roll cooldown. It is allowed from Run, DefendMoveBack, Stand,
	/// or a PK hit while the AI is not using a skill. A roll out of DefendMoveBack goes backward
	/// and any other goes forward; in PK mode the roll restarts the cooldown.
	/// </summary>
	public bool UsePKRoll() {
		if (playerCtrl.rollDelayTimer > 0f) {
			return false;
		}
		else if (isMoveState() || curState == ActionState.Stand || (curState == ActionState.PK受伤 && !PKAIControl.Instance.IsPKSkilling())) {
			SetState(ActionState.Roll, curState == ActionState.DefendMoveBack ? -1 : 1);
			if (GameControl.instance.isPKMode) {
				playerCtrl.rollDelayTimer = GameControl.instance.PKRollDelay;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stores the speed UpdatePKHurt uses and applies it to the animator unless the hit freeze has
	/// paused the clip.
	/// </summary>
	public void TrySetHurtAnimaterSpeed(float speed) {
		hurtMotionSpeed = speed;
		if (curState == ActionState.PK受伤 && !isPKFreezeKeyframe) {
			playerCtrl.characterModelCtrl.SetAnimatorSpeed(hurtMotionSpeed);
		}
	}

	float defendHurtEffectTime = 0;

	/// <summary>
	/// Restarts the defend effect by toggling it off and on, and schedules it to hide after the
	/// particle duration, cancelling any earlier schedule so repeated hits extend it.
	/// </summary>
	public void ShowDefendHurtEffect() {
		if (PKDefendEffect != null) {
			PKDefendEffect.SetActive(false);
			PKDefendEffect.SetActive(true);
			CancelInvoke("HideDefendHurtEffect");
			Invoke("HideDefendHurtEffect", CommonTools.PlayEffect(pkDefendEffects));
		}
	}

	void HideDefendHurtEffect() {
		PKDefendEffect.SetActive(false);
	}
}
