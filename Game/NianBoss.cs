/*
 * Runs a boss fight as a state machine driven from LateUpdate: each ActionState has an Init method
 * that SetActionState calls once on entry and an Update method that runs every frame while the
 * game is Running, and most of them move on when the boss animation stops playing. The boss idles,
 * shows a warning, picks an attack from the hp tier it is in, and applies that attack at a
 * keyframe of its animation. Damage from hits, bullets or skills can push it into one of two weak
 * states or, at zero hp, through a QTE state to death. Sound and particle keyframes are matched to
 * the current state and advanced by the current animation's normalizedTime. A separate fade pulses
 * the material alpha after each non-lethal hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NianBoss : EnemyBase
{
	/// <summary>
	/// Values of this enum index the switches in SetActionState and LateUpdate and select sound and
	/// effect tracks by matching NianBossSoundData.actionState and NianBossEffectData.actionState.
	/// </summary>
	public enum ActionState
	{
		出场,
		待机,
		攻击,
		手臂虚弱,
		手臂虚弱恢复,
		手臂虚弱结束QTE,
		倒地虚弱,
		倒地虚弱结束QTE,
		死亡,
	}

	/// <summary>
	/// The integer value of each AttackType indexes attackWarningEffect, so that array must list
	/// its warnings in this same order.
	/// </summary>
	public enum AttackType
	{
		左手拍地板,
		右手拍地板,
		扔火球,
		喷火,
	}

	/// <summary>
	/// PlaySound maps these values to MusicManager calls; a value with no case plays nothing.
	/// </summary>
	public enum SoundType
	{
		砸地,
		吼叫,
		死亡,
		BossQTE,
		open9
	}

	//=== boss动作
	private const string Boss_Action_Name = "QTE_出场_boss";
	private const string Boss_Stand_Name = "QTE_boss_游戏中待机";
	private const string Boss_Dead_Name = "QTE_boss死亡_boss";

	private const string Boss_AttackLeft_Name = "QTE_boss_左手攻击";
	private const string Boss_AttackRight_Name = "QTE_boss_右手攻击";
	private const string Boss_AttackThrow_Name = "QTE_boss召唤动作";
	private const string Boss_AttackFire_Name = "QTE_boss_游戏中吐火动作";

	private const string Boss_Weak_Name = "QTE_boss虚弱状态";
	private const string Boss_WeakRestore_Name = "QTE_boss虚弱状态恢复";
	private const string Boss_WeakSuccess_Name = "QTE_QTE1_boss";

	private const string Boss_HeadWeak_Name = "QTE_boss倒地状态";
	private const string Boss_HeadWeakSuccess_Name = "QTE_QTE2_boss";

	//== 相机动作
	private const string Camera_Action_Name = "QTE_出场_摄像机";
	private const string Camera_Dead_Name = "QTE_boss死亡_摄像机";
	private const string Camera_WeakSuccess_Name = "QTE_QTE1_摄像机";
	private const string Camera_HeadWeakSuccess_Name = "QTE_QTE2_摄像机";

	public enum WeakType
	{
		手臂虚弱,
		倒地虚弱
	}

	/// <summary>
	/// Selects which QTE end state follows a weak phase; it is read from the current
	/// NianBossWeakData tier.
	/// </summary>
	public enum WeakSuccessType
	{
		手臂虚弱结束QTE,
		倒地虚弱结束QTE
	}

	public UnityEngine.Animation bossAni;//boss动画
	public UnityEngine.Animation cameraAni;//镜头动画

	public float weakTime;//虚弱状态维持时间
	public float weakPlayerDis;//虚弱状态跳出时玩家的位置距离boss前脚多近触发
	public float headWeakTime;//倒地虚弱状态维持时间

	public float playerJumpHeight;//被boss抓住时所跳的最高高度
	public float playerJumpGravity;//被boss抓住时跳跃的重力

	//=== boss前脚的位置
	public UnityEngine.Transform leftHandPoint;
	public UnityEngine.Transform rightHandPoint;
	public UnityEngine.Transform leftAttackPoint;
	public UnityEngine.Transform rightAttackPoint;

	//=== 虚弱状态的位置
	public UnityEngine.Transform armWeakPoint;
	public UnityEngine.Transform headWeakPoint;

	public float handWidth;//boss前脚掌的宽度
	public float leftAttackRange;//左手攻击范围
	public float rightAttackRange;//右手攻击范围

	public GameObject fireBallPrefab;//火球Prefab
	public GameObject fireEffect;//喷火的时候的火焰粒子特效
	public float fireBallDis;//火球的距离
	public float fireBallRange;//火球的范围
	public float fireBallHeight;//火球的高度

	/// <summary>
	/// Rolled once per idle period by InitStandState to get that period's length in seconds.
	/// </summary>
	public FloatRandom standTime;//boss待机时间

	/// <summary>
	/// The first entry is the point the player is bounced to in 手臂虚弱, and the whole array is the
	/// node list handed to the player's track while that state lasts.
	/// </summary>
	public UnityEngine.Transform[] wayPoints;//boss一边行进一边攻击的位置移动路线

	/// <summary>
	/// Keyframes are normalizedTime values of the attack animation; an attack type with no entry
	/// gets 0, which fires its effect on the first update.
	/// </summary>
	public NianBossAttackKeyframeData[] attacksKeyframe;//boss攻击的关键帧

	//=== 镜头的位置
	public UnityEngine.Vector3 mainCameraPos;
	public UnityEngine.Vector3 mainCameraRot;
	public float mainCameraFieldOfView;

	//=== 音效数据
	public NianBossSoundData[] soundData;

	//=== 特效数据
	public NianBossEffectData[] effectData;

	public Renderer bossRenderer;//渲染器
	public float maxAlpha;//最大透明度
	public float alphaDuration;//透明度在最小值和最大值之间渐变的时间

	/// <summary>
	/// Indexed by (int)AttackType, and null entries are skipped.
	/// </summary>
	public GameObject[] attackWarningEffect;//动画开始之前的警告效果
	public float attackWarningTime;//动画开始之前显示警告效果的时间

	private int curHp;//当前血量
	private int maxHp;//最大血量

	private int attack;//攻击力

	/// <summary>
	/// Shared by the idle, arm-weak and head-weak states; each Init resets it to 0, and each state
	/// counts it toward its own limit.
	/// </summary>
	private float curTime;//当前时间
	private float totalTime;
	/// <summary>
	/// A normalizedTime threshold, so 0.5 means halfway through one play of the attack clip.
	/// </summary>
	private float curAttackKeyframe;

	private NianBossAttackDamage attackDamage;//目标攻击伤害
	private List<Vector3> fireBallPosList = new List<Vector3>();

	private ActionState actionState;//当前动作状态

	private EnemyTrackInfo trackInfo = new EnemyTrackInfo();

	/// <summary>
	/// Tiers of hp thresholds, scanned in array order, so the first entry whose lastHp is at or
	/// below the current hp ratio wins.
	/// </summary>
	private NianBossAttackData[] attackData;
	/// <summary>
	/// Weak tiers used in a cycle; weakIndex points to the next one and wraps back to 0 after the
	/// last.
	/// </summary>
	private NianBossWeakData[] weakLastBlood;

	private int weakIndex = 0;
	private NianBossWeakData curWeakLastBlood;

	/// <summary>
	/// The weak threshold is measured against this value rather than maxHp, and it is set to curHp
	/// each time a weak phase ends, so every weak phase needs a fresh share of hp lost since the
	/// previous one.
	/// </summary>
	private int curMaxHp;//血量开始降低时的最大血量
	/// <summary>
	/// One-shot guards: isAttacked keeps the attack effect to one firing per attack animation, and
	/// isAttackReady keeps the attack choice and warning to one per idle period.
	/// </summary>
	private bool isAttacked;//该轮攻击动作是否已经执行了攻击效果
	private bool isAttackReady;//该轮准备动作是否已经执行了准备效果
	private bool isPlayerJump;//玩家是否已经被boss抓住了

	#region 特效组件
	/// <summary>
	/// Captured in Init before the intro moves the player onto the boss, and used with its z
	/// replaced by the boss z to put the player back after each QTE.
	/// </summary>
	private Vector3 m_originalPos;

	private int soundIndex;
	private int effectIndex;

	/// <summary>
	/// Holds the effects that are currently shown, each with its cached particle systems;
	/// UpdateEffects drops an entry when its particles stop, and RemoveAllEffects clears it on
	/// every state change.
	/// </summary>
	private Dictionary<GameObject, ParticleSystem[]> effectList= new Dictionary<GameObject, ParticleSystem[]>();

	/// <summary>
	/// The animation state whose normalizedTime drives attack, sound and effect keyframes; every
	/// Init method sets it before the keyframe tracks are read.
	/// </summary>
	private AnimationState curAnimState;

	private NianBossSoundKeyframe[] curSoundKeyframeData;
	private NianBossEffectKeyframe[] curEffectKeyframeData;
	#endregion

	#region 动画组件
	private Material[] bossMaterials; 
	/// <summary>
	/// 0 means no fade, 1 means fading in toward maxAlpha, and 2 means fading back out to 0.
	/// </summary>
	private int curAlphaState;//受伤的淡入淡出状态
	private float curAlpha;
	private float alphaSpeed;

	private Vector3 initCameraPos;//镜头的初始位置
	private Quaternion initCameraRot;//镜头的初始角度
	private float initCameraFieldOfView;//镜头的初始视野角度

	private float cameraAniSpeed;//镜头动画的速度
	private string curCameraAniName;//当前正在播放的镜头动画
	#endregion

	/// <summary>
	/// Fireballs that are still alive; each one removes itself through the RemoveFireBall callback,
	/// and while any remain the idle timer does not advance.
	/// </summary>
	private List<GameObject> fireBallList = new List<GameObject>();

	//=== dubug 用于标记boss的路线
	public void OnDrawGizmos()
	{
		// Draws the waypoint route as connected red segments in the editor; it needs at least two
		// points.
		if (wayPoints != null && wayPoints.Length > 1)
		{
			Gizmos.color = Color.red;
			Vector3 s = wayPoints[0].position;
			for (int i = 1; i < wayPoints.Length; i++)
			{
				Gizmos.DrawLine(s, wayPoints[i].position);
				s = wayPoints[i].position;
			}
		}
	}

	public void Awake()
	{
		// Renderer.materials hands back this renderer's own material instances, so later alpha
		// changes affect only this boss.
		bossMaterials = bossRenderer.materials;

		// The fade covers 0 to maxAlpha and back within alphaDuration; with maxAlpha 0.6 and
		// alphaDuration 1.2 the speed is 1 per second, 0.6 s up and 0.6 s down.
		alphaSpeed = maxAlpha * 2 / alphaDuration;
	}

	public override void Init (EnemyControl enemyControl, ObstacleMoveComponent moveComponent, CallBack_Void _keyEnemyActive, bool isTutorial = false)
	{
		base.Init (enemyControl, moveComponent, _keyEnemyActive, isTutorial);
		// When enemyControl is null, hp and attack keep their current values.
		if (enemyControl != null)
		{
			maxHp = enemyControl.hp;
			attack = enemyControl.attack;
			curHp = curMaxHp = maxHp;
		}
		// The fireball grid is built from the player and boss positions at this moment and stays
		// fixed for the rest of the fight.
		InitFireBallPosArray();
		// Registers BossPauseField as the boss's callback with the current enemy field.
		GroundManager.instance.curEnemyField.BossCreated(BossPauseField);

		trackInfo.curGroundNodes = wayPoints;

		fireEffect.SetActive(false);

		// Must run before SetActionState(出场), because InitActionState moves the player onto the
		// boss position.
		m_originalPos = PlayerControl.Instance.trans.position;

		// Saves the main camera's pose and field of view before switching to the boss framing, and
		// ResetBossCamera puts them back at death.
		InitBossCamera();

		HideAllEffects();
		// Starts fully transparent with the fade idle, so a reused boss does not keep a leftover
		// tint.
		ResetRendererColor(0f);
		curAlphaState = 0;
		curAlpha = 0f;

		for (int i = 0; i < attackWarningEffect.Length; i++)
		{
			if (attackWarningEffect[i])
			{
				attackWarningEffect[i].SetActive(false);
			}
		}

		// actionState still holds its value from any earlier use of this object, so the exit
		// checks at the top of SetActionState run against that value.
		SetActionState(ActionState.出场);
	}

	private bool BossPauseField()
	{
		// Returns false in 待机, 攻击 and 倒地虚弱, and true in every other state.
		return actionState != ActionState.待机 && actionState!= ActionState.攻击 && actionState != ActionState.倒地虚弱;
	}

	/// <summary>
	/// 隐藏动作相关的特效
	/// </summary>
	private void HideAllEffects()
	{
		// Deactivates every effect object named in any effect track and then clears the cache, so
		// the next PlayEffect looks up the particle systems again.
		for (int i = 0; i < effectData.Length; i++)
		{
			for (int j = 0; j < effectData[i].keyframeData.Length; j++)
			{
				for (int n = 0; n < effectData[i].keyframeData[j].effects.Length; n++)
				{
					CommonTools.SetSafeActive(effectData[i].keyframeData[j].effects[n],false);
				}
			}
		}
		effectList.Clear();
	}

	/// <summary>
	/// 设置boss数据
	/// </summary>
	/// <param name="data">设置每一档血量boss的攻击方式包括生成火球数量、攻击力和等级的数据</param>
	/// <param name="weakLastBlood">设置boss在每一档血量下虚弱状态发生的概率</param>
	public void SetBossData(NianBossAttackData[] data,NianBossWeakData[] weakLastBlood)
	{
		// Must be called before the first idle warning, since GetAttackDamage and EnterWeakState
		// read these arrays.
		attackData = data;
		this.weakLastBlood = weakLastBlood;
		weakIndex = 0;
		// Restarts the weak cycle at the first tier.
		curWeakLastBlood = GetCurWeakLastBlood();
	}

	/// <summary>
	/// 初始化火球可攻击的位置
	/// </summary>
	private void InitFireBallPosArray()
	{
		fireBallPosList.Clear();
		// The centre point uses the player's x and y with the boss's z; the other points are that
		// point shifted along z in both directions.
		Vector3 pos = PlayerControl.Instance.trans.position;
		pos.z = trans.position.z;
		fireBallPosList.Add(pos);

		float dis = fireBallDis;
		Vector3 vector3 = pos;
		// With fireBallDis 2 and fireBallRange 5 the offsets are 0, +2, −2, +4 and −4, which gives
		// five positions.
		while (dis <= fireBallRange)
		{
			vector3.z = pos.z + dis;
			fireBallPosList.Add(vector3);
			vector3.z = pos.z - dis;
			fireBallPosList.Add(vector3);
			dis += fireBallDis;
		}
	}

	/// <summary>
	/// 取得当前boss的虚弱状态
	/// </summary>
	/// <returns>The cur weak last blood.</returns>
	private NianBossWeakData GetCurWeakLastBlood()
	{
		// Wraps the cursor back to the first tier once every tier has been used, and returns null
		// only when the array is empty.
		if (weakIndex >= weakLastBlood.Length)
		{
			weakIndex = 0;
		}
		if (weakIndex< weakLastBlood.Length)
		{
			return weakLastBlood[weakIndex++];
		}
		return null;
	}

	private void InitBossCamera()
	{
		// Camera shake stops before the pose is saved, so the saved values are the camera's own
		// pose.
		CameraFollow.Instance.StopSmoothCameraShake();

		initCameraPos = CameraFollow.Instance.cam[0].transform.localPosition;
		initCameraRot = CameraFollow.Instance.cam[0].transform.localRotation;
		initCameraFieldOfView = CameraFollow.Instance.cam[0].fieldOfView;

		CameraFollow.Instance.cam[0].transform.localPosition = mainCameraPos;
		CameraFollow.Instance.cam[0].transform.localRotation = Quaternion.Euler(mainCameraRot);
		CameraFollow.Instance.SetFieldOfView(mainCameraFieldOfView);

		// Runs after the boss pose is applied, so it sees the new local position.
		CameraFollow.Instance.SetSmoothCameraShakeOrigianlPos();

        GroundManager.instance.UpdateScreenOffset();
    }

	private void ResetBossCamera()
	{
		CameraFollow.Instance.cam[0].transform.localPosition = initCameraPos;
		CameraFollow.Instance.cam[0].transform.localRotation = initCameraRot;
		CameraFollow.Instance.SetFieldOfView(initCameraFieldOfView);

		CameraFollow.Instance.SetSmoothCameraShakeOrigianlPos();

		GroundManager.instance.UpdateScreenOffset();
	}

	/// <summary>
	/// 设置boss的状态
	/// </summary>
	/// <param name="newState">新状态</param>
	private void SetActionState(ActionState newState)
	{
		//boss从待机状态进入攻击发动状态
		if (actionState == ActionState.待机 && isAttackReady && newState != ActionState.攻击)
		{
			// Leaving 待机 after the warning appeared but not for 攻击 hides the warning; when going
			// on to 攻击 it stays visible until the attack ends.
			if (attackWarningEffect [(int)attackDamage.attackType]) 
			{
				attackWarningEffect [(int)attackDamage.attackType].SetActive (false);
			}
		}
		else if(actionState == ActionState.攻击)//boss从攻击状态进入其他状态
		{
			// Leaving 攻击 by any path, whether the animation ended or a hit forced a weak or death
			// state, hides the warning and turns off the breath fire.
			if (attackWarningEffect [(int)attackDamage.attackType]) 
			{
				attackWarningEffect [(int)attackDamage.attackType].SetActive (false);
			}
			if (attackDamage.attackType == AttackType.喷火)
			{
				fireEffect.SetActive(false);
			}
		}

		// The new state must be stored before InitSoundAndEffectPlay, which looks up tracks by
		// actionState.
		actionState = newState;

		// Effects from the previous state are cut off here instead of being allowed to finish.
		RemoveAllEffects();

		switch (newState)
		{
			case ActionState.出场:
				InitActionState();
				break;
			case ActionState.待机:
				InitStandState();
				break;
			case ActionState.攻击:
				InitAttackState();
				break;
			case ActionState.手臂虚弱:
				InitWeakState();
				break;
			case ActionState.手臂虚弱恢复:
				InitWeakRestoreState();
				break;
			case ActionState.手臂虚弱结束QTE:
				InitWeakSuccessState();
				break;
			case ActionState.倒地虚弱:
				InitHeadWeakState();
				break;
			case ActionState.倒地虚弱结束QTE:
				InitHeadWeakSuccessState();
				break;
			case ActionState.死亡:
				InitDeadState();
				break;
		}

		// Runs after the Init method, so curAnimState and, for 攻击, attackDamage already belong to
		// the new state.
		InitSoundAndEffectPlay();
	}

	//=== UPDATE ===
	void LateUpdate()
	{
		// Nothing advances while the game is not Running, including the timers, keyframe tracks
		// and fade.
		if (Master.GameState == GameState.Running)
		{
			switch (actionState)
			{
				case ActionState.出场:
					UpdateActionState();
					break;
				case ActionState.待机:
					UpdateStandState();
					break;
				case ActionState.攻击:
					UpdateAttackState();
					break;
				case ActionState.手臂虚弱:
					UpdateWeakState();
					break;
				case ActionState.手臂虚弱恢复:
					UpdateWeakRestoreState();
					break;
				case ActionState.手臂虚弱结束QTE:
					UpdateWeakSuccessState();
					break;
				case ActionState.倒地虚弱:
					UpdateHeadWeakState();
					break;
				case ActionState.倒地虚弱结束QTE:
					UpdateHeadWeakSuccessState();
					break;
				case ActionState.死亡:
					UpdateDeadState();
					break;
			}
			//=== 更新特效
			UpdateSoundAndEffectPlay();
			//=== 更新受伤透明度
			UpdateHurtAlpha();
		}
	}

	/// <summary>
	/// 进入出场/登场状态
	/// </summary>
	private void InitActionState()
	{
		// The main camera is hidden while the animated camera plays the intro, and
		// UpdateActionState switches them back.
		CameraFollow.Instance.cam[0].gameObject.SetActive(false);
		cameraAni.gameObject.SetActive(true);

		// The player is placed on the boss and turned 180 degrees about y for the intro.
		PlayerControl.Instance.trans.position = trans.position;
		PlayerControl.Instance.trans.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));

		curAnimState = bossAni[Boss_Action_Name];
		bossAni.Play(Boss_Action_Name);
		cameraAni.Play(Camera_Action_Name);

		PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.BossAction);
	}
	/// <summary>
	/// 出场状态更新
	/// </summary>
	private void UpdateActionState()
	{
		// Only the boss clip is checked here, not the camera clip.
		if (!bossAni.isPlaying)
		{
			CameraFollow.Instance.cam[0].gameObject.SetActive(true);
			cameraAni.gameObject.SetActive(false);
			SetActionState(ActionState.待机);

			ShowLostBloodUI();
		}
	}

	/// <summary>
	/// 进入待机状态
	/// </summary>
	private void InitStandState()
	{
		curTime = 0;
		isAttackReady = false;

		// Each idle period rolls a new length from standTime.
		totalTime = standTime.GetValue();

		curAnimState = bossAni[Boss_Stand_Name];
		bossAni.Play(Boss_Stand_Name);
	}

	/// <summary>
	/// 待机状态更新
	/// </summary>
	private void UpdateStandState()
	{
		//===当boss有火球的时候 boss不进入待机状态
		if (fireBallList.Count > 0)
		{
			// While fireballs exist the idle timer does not move, so the boss stays in 待机 until
			// all of them are gone.
			return;
		}

		// The warning and attack choice happen attackWarningTime before the idle ends: with
		// totalTime 3 and attackWarningTime 1, they come at 2 s and the attack at 3 s; if
		// attackWarningTime is at least totalTime, they happen on the first counted frame.
		curTime += Time.deltaTime;

		//=== 即将播放下次攻击动作，提示玩家闪避
		if (!isAttackReady && curTime >= totalTime - attackWarningTime)
		{
			isAttackReady = true;

			// The attack is chosen here from the current hp tier, and InitAttackState reads it
			// when 攻击 begins.
			attackDamage = GetAttackDamage();
			if (attackWarningEffect [(int)attackDamage.attackType]) 
			{
				attackWarningEffect [(int)attackDamage.attackType].SetActive (true);
			}
		}

		//=== 待机状态的时间结束 boss进入其他状态
		if (curTime >= totalTime)
		{
			// Entering 攻击 does not hide the warning, so it stays on through the attack animation.
			SetActionState(ActionState.攻击);
		}
	}

	/// <summary>
	/// 进入攻击状态
	/// </summary>
	private void InitAttackState()
	{
		// The keyframe is looked up before the clip starts, and isAttacked is cleared so this
		// animation can trigger its effect once.
		curAttackKeyframe = GetAttackKeyframe(attackDamage.attackType);

		//=== 进入左拍地
		isAttacked = false;
		if (attackDamage.attackType == AttackType.左手拍地板)
		{
			curAnimState = bossAni[Boss_AttackLeft_Name];
			bossAni.Play(Boss_AttackLeft_Name);
		}
		//=== 进入右拍地
		else if (attackDamage.attackType == AttackType.右手拍地板)
		{
			curAnimState = bossAni[Boss_AttackRight_Name];
			bossAni.Play(Boss_AttackRight_Name);
		}
		//=== 进入扔火球
		else if (attackDamage.attackType == AttackType.扔火球)
		{
			curAnimState = bossAni[Boss_AttackThrow_Name];
			bossAni.Play(Boss_AttackThrow_Name);
		}
		//=== 进入喷火
		else if (attackDamage.attackType == AttackType.喷火)
		{
			curAnimState = bossAni[Boss_AttackFire_Name];
			bossAni.Play(Boss_AttackFire_Name);
		}
	}

	/// <summary>
	/// 攻击状态更新
	/// </summary>
	private void UpdateAttackState()
	{
		//=== 攻击动作的效果在动画的其中阶段会触发
		if (!isAttacked && curAnimState.normalizedTime >= curAttackKeyframe)
		{
			// The flag is set before the effect, so later frames past the keyframe do nothing
			// more.
			isAttacked = true;
			//=== 左拍地
			if (attackDamage.attackType == AttackType.左手拍地板)
			{
				//=== 检查玩家是否在左手攻击的范围之类
				if (Mathf.Abs(leftAttackPoint.position.z - PlayerControl.Instance.trans.position.z) <= leftAttackRange)
				{
					//=== 玩家受伤获得的效果是被攻击并后退
					PlayerControl.Instance.OnHurt(trans, HurtType.后退受伤, attackDamage.damage);
				}
			}
			//=== 右拍地
			else if (attackDamage.attackType == AttackType.右手拍地板)
			{
				//=== 检查玩家是否在右手攻击的范围之类
				if (Mathf.Abs(rightAttackPoint.position.z - PlayerControl.Instance.trans.position.z) <= rightAttackRange)
				{
					//=== 玩家受伤获得的效果是被攻击并后退
					PlayerControl.Instance.OnHurt(trans, HurtType.后退受伤, attackDamage.damage);
				}
			}
			//=== 扔火球
			else if (attackDamage.attackType == AttackType.扔火球)
			{
				//=== 生成火球
				CreateFireBall();
			}
			//=== 喷火
			else if (attackDamage.attackType == AttackType.喷火)
			{
				// The breath applies no damage here; damage arrives through OnFireAttackHurt while
				// this effect is on.
				fireEffect.SetActive(true);
				CommonTools.PlayEffect(fireEffect);
			}
		}

		//=== 下一个状态
		if (!bossAni.isPlaying)
		{
			// The animation end leads back to 待机, which starts a new idle roll and warning cycle.
			if (attackDamage.attackType == AttackType.喷火)
			{
				fireEffect.SetActive(false);
			}
			SetActionState(ActionState.待机);
		}
	}

	public void OnFireAttackHurt()
	{
		// Hurts the player only during a 喷火 attack; in any other state the call does nothing.
		if (actionState == ActionState.攻击 && attackDamage.attackType == AttackType.喷火)
		{
			PlayerControl.Instance.OnHurt(trans, HurtType.后退受伤, attackDamage.damage);
		}
	}

	/// <summary>
	/// 进入手臂虚弱状态
	/// </summary>
	private void InitWeakState()
	{
		// Entering 手臂虚弱 clears the jump flag and hands the player a track that starts at the first
		// waypoint.
		curAnimState = bossAni[Boss_Weak_Name];
		bossAni.Play(Boss_Weak_Name);

		curTime = 0f;
		isPlayerJump = false;

		trackInfo.trackPoint.curIndex = 0;
		trackInfo.trackPoint.deltaDistance = 0;
		PlayerControl.Instance.playerAction.SetTrackInfo(trackInfo);
	}
	/// <summary>
	/// 手臂虚弱状态更新
	/// </summary>
	private void UpdateWeakState()
	{
		// The weak clip must finish before the lift check and the weak timer start.
		if (!bossAni.isPlaying)
		{
			// While a player skill is active, the whole update is skipped, including the timer.
			if(SkillManage.instance.getSkillBaseCurrent () != null)
				return;

			//== 玩家被boss抓起来，玩家弹跳到boss脚前一个MARK
			if (!isPlayerJump && Mathf.Abs(PlayerControl.Instance.trans.position.z - wayPoints[0].position.z) <= weakPlayerDis)
			{
				// The lift happens once per weak phase, when the player comes within weakPlayerDis
				// of the first waypoint along z; it clears fireballs and pauses the other enemies.
				isPlayerJump = true;
				RemoveAllFireBalls();
				if(PetControl.instance)
					PetControl.instance.isFollowPlayer = false;
				EnemyManager.instance.PauseAllEnemysByBoss();
				// bottomHeight is how far the target waypoint is above the player; the apex is the
				// higher of that and playerJumpHeight.
				float bottomHeight = wayPoints[0].position.y - PlayerControl.Instance.trans.position.y;
				float playerHeight = Mathf.Max(playerJumpHeight, bottomHeight);
				// t1 is the rise time to the apex and v0 the launch speed under playerJumpGravity;
				// for example, height 4 and gravity 8 give t1 = 1 and v0 = 8.
				float t1 = Mathf.Sqrt(2 * playerHeight / playerJumpGravity);
				float v0 = playerJumpGravity * t1;
				// When the apex is above the target, the fall time from apex to target is added:
				// with jump height 4, bottomHeight 2 and gravity 8 that is √0.5 ≈ 0.71, so the
				// total is about 1.71 s.
				if (playerHeight == playerJumpHeight)
				{
					t1 += Mathf.Sqrt(2 * (playerJumpHeight - bottomHeight) / playerJumpGravity);
				}
				// The weak timer does not run until the bounce ends.
				PlayerControl.Instance.playerAction.BounceToPosition(PlayerControl.Instance.trans.position, wayPoints[0].position, t1, v0, playerJumpGravity);
			}

			//=== boss抓起玩家的动作执行完之后 boss回到行走路线的下一个MARK
			if (PlayerControl.Instance.playerAction.IsBounceState()) return;

			// weakTime counts only frames after the clip ended, with no active skill and no bounce
			// in progress.
			if (curTime < weakTime)
			{
				curTime += Time.deltaTime;
			}
			else
			{
				// Rebases the weak threshold on the current hp, so the next weak phase needs a new
				// drop measured from here.
				curMaxHp = curHp;
				if (isPlayerJump)
				{
					// A lifted player leads to the QTE end state set by the tier; without a lift
					// the boss only plays the restore clip and goes back to 待机.
					if (curWeakLastBlood.weakSuccessType == WeakSuccessType.手臂虚弱结束QTE)
					{
						SetActionState(ActionState.手臂虚弱结束QTE);
					}
					else
					{
						SetActionState(ActionState.倒地虚弱结束QTE);
					}
				}
				else
				{
					SetActionState(ActionState.手臂虚弱恢复);
				}

				// Moves to the next weak tier after the choice, so this phase's QTE type comes
				// from the tier that triggered it.
				curWeakLastBlood = GetCurWeakLastBlood();
			}
		}
	}

	private void InitWeakRestoreState()
	{
		curAnimState = bossAni[Boss_WeakRestore_Name];
		bossAni.Play(Boss_WeakRestore_Name);
	}

	private void UpdateWeakRestoreState()
	{
		// The restore clip leads straight back to idle.
		if (!bossAni.isPlaying)
		{
			SetActionState(ActionState.待机);
		}
	}

	/// <summary>
	/// 进入手臂虚弱结束QTE状态,如果QTE成功boss进入死亡状态
	/// </summary>
	private void InitWeakSuccessState()
	{
		// Active skills are cleared and other enemies are paused before the scripted QTE scene
		// starts.
		SkillManage.instance.ClearSkill();

		EnemyManager.instance.PauseAllEnemysByBoss();

		CameraFollow.Instance.ExitBossCamera();
		CameraFollow.Instance.cam[0].gameObject.SetActive(false);
		cameraAni.gameObject.SetActive(true);

		// The player is placed on the boss and turned like in the intro, then set to WeakFail for
		// the QTE scene.
		PlayerControl.Instance.trans.position = trans.position;
		PlayerControl.Instance.trans.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));

		curAnimState = bossAni[Boss_WeakSuccess_Name];
		bossAni.Play(Boss_WeakSuccess_Name);
		cameraAni.Play(Camera_WeakSuccess_Name);

		PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.WeakFail);
	}
	/// <summary>
	/// QTE 胜利状态更新
	/// </summary>
	private void UpdateWeakSuccessState()
	{
		// Both the boss clip and the camera clip must finish before control returns.
		if (!bossAni.isPlaying && !cameraAni.isPlaying)
		{
			if(PetControl.instance)
				PetControl.instance.isFollowPlayer = true;
			EnemyManager.instance.ResumeAllEnemysByBoss();

			CameraFollow.Instance.cam[0].gameObject.SetActive(true);
			cameraAni.gameObject.SetActive(false);

			// The player goes back to the x and y saved at Init with the boss's current z.
			m_originalPos.z = trans.position.z;
			PlayerControl.Instance.trans.position = m_originalPos;

			//=== boss进入待机状态或者进入死亡状态
			if (curHp > 0)
			{
				SetActionState(ActionState.待机);
			}
			else
			{
				SetActionState(ActionState.死亡);
			}
		}
	}

	private void InitHeadWeakState()
	{
		// Fireballs are removed when the boss goes down.
		curAnimState = bossAni[Boss_HeadWeak_Name];
		bossAni.Play(Boss_HeadWeak_Name);

		curTime = 0;

		RemoveAllFireBalls();
	}

	private void UpdateHeadWeakState()
	{
		if (!bossAni.isPlaying)
		{
			// Unlike the arm-weak state, there is no lift and no restore path: once headWeakTime
			// has passed after the clip, a QTE end state always follows.
			if (curTime < headWeakTime)
			{
				curTime += Time.deltaTime;
			}
			else
			{
				// As in UpdateWeakState, the weak threshold is rebased and the cycle moves to the
				// next tier after the QTE type is read.
				curMaxHp = curHp;
				if (curWeakLastBlood.weakSuccessType == WeakSuccessType.手臂虚弱结束QTE)
				{
					SetActionState(ActionState.手臂虚弱结束QTE);
				}
				else
				{
					SetActionState(ActionState.倒地虚弱结束QTE);
				}

				curWeakLastBlood = GetCurWeakLastBlood();
			}
		}
	}

	private void InitHeadWeakSuccessState()
	{
		// Sets up the same way as InitWeakSuccessState but with the second QTE clips and the
		// HeadWeakFail player state.
		SkillManage.instance.ClearSkill();

		CameraFollow.Instance.cam[0].gameObject.SetActive(false);

		EnemyManager.instance.PauseAllEnemysByBoss();

		cameraAni.gameObject.SetActive(true);

		PlayerControl.Instance.trans.position = trans.position;
		PlayerControl.Instance.trans.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));

		curAnimState = bossAni[Boss_HeadWeakSuccess_Name];
		bossAni.Play(Boss_HeadWeakSuccess_Name);
		cameraAni.Play(Camera_HeadWeakSuccess_Name);

		PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.HeadWeakFail);
	}

	private void UpdateHeadWeakSuccessState()
	{
		// Hands back control in the same way as UpdateWeakSuccessState.
		if (!bossAni.isPlaying && !cameraAni.isPlaying)
		{
			if(PetControl.instance)
				PetControl.instance.isFollowPlayer = true;
			EnemyManager.instance.ResumeAllEnemysByBoss();

			CameraFollow.Instance.cam[0].gameObject.SetActive(true);
			cameraAni.gameObject.SetActive(false);

			m_originalPos.z = trans.position.z;
			PlayerControl.Instance.trans.position = m_originalPos;

			if (curHp > 0)
			{
				SetActionState(ActionState.待机);
			}
			else
			{
				SetActionState(ActionState.死亡);
			}
		}
	}

	private void InitDeadState()
	{
		// Death plays on the animated camera, clears every other enemy and removes any fireballs
		// left.
		CameraFollow.Instance.cam[0].gameObject.SetActive(false);
		cameraAni.gameObject.SetActive(true);

		curAnimState = bossAni[Boss_Dead_Name];
		bossAni.Play(Boss_Dead_Name);
		cameraAni.Play(Camera_Dead_Name);

		// Other enemies are removed before the death clip plays.
		EnemyManager.instance.ClearAllEnemys();
		RemoveAllFireBalls();
	}

	private void UpdateDeadState()
	{
		if (!bossAni.isPlaying)
		{
			// The camera pose saved in InitBossCamera is restored only here, after the death clip
			// ends.
			ResetBossCamera();
			EnemyManager.instance.enemyList.Remove(this);
			GroundManager.instance.curEnemyField.BossDead();
			CameraFollow.Instance.cam[0].gameObject.SetActive(true);
			GameRunUI.instance.m_tipsUI.PlayBossBoxAnimation();

			// The boss object goes back to the spawn pool as the last step.
			SpawnManager.Instance.PutbackSpawnObject(gameObject);
		}
	}

	private void InitSoundAndEffectPlay()
	{
		// Picks the first sound track and the first effect track whose state matches; in 攻击 the
		// attack type must match as well, and both indices restart at 0.
		soundIndex = 0;
		curSoundKeyframeData = null;
		if (soundData != null)
		{
			for (int i = 0; i < soundData.Length; i++)
			{
				if (soundData[i].actionState == actionState)
				{
					// Outside 攻击 a track's attackType is ignored, so one entry per state is
					// enough.
					if (actionState != ActionState.攻击 || soundData[i].attackType == attackDamage.attackType)
					{
						curSoundKeyframeData = soundData[i].keyframeData;
						break;
					}
				}
			}
		}

		effectIndex = 0;
		curEffectKeyframeData = null;
		if (effectData != null)
		{
			for (int i = 0; i < effectData.Length; i++)
			{
				if (effectData[i].actionState == actionState)
				{
					if (actionState != ActionState.攻击 || effectData[i].attackType == attackDamage.attackType)
					{
						curEffectKeyframeData = effectData[i].keyframeData;
						break;
					}
				}
			}
		}
	}

	private void UpdateSoundAndEffectPlay()
	{
		// At most one sound keyframe and one effect keyframe fire per frame, so tracks must be
		// listed in ascending keyframe order; an entry earlier in the clip listed after a later
		// one waits until the later one fires.
		if (curSoundKeyframeData != null)
		{
			if (soundIndex < curSoundKeyframeData.Length)
			{
				// Keyframes are compared with normalizedTime, where 0.5 means halfway through the
				// first play of the clip.
				if (curAnimState.normalizedTime >= curSoundKeyframeData[soundIndex].keyframe)
				{
					//=== 开始播放音频
					PlaySound(curSoundKeyframeData[soundIndex].soundType);
					soundIndex++;
				}
			}
		}

		if (curEffectKeyframeData != null)
		{
			if (effectIndex < curEffectKeyframeData.Length)
			{
				if (curAnimState.normalizedTime >= curEffectKeyframeData[effectIndex].keyframe)
				{
					//=== 开始播放特效
					PlayEffect(curEffectKeyframeData[effectIndex].effects);
					effectIndex++;
				}
			}
		}

		//=== 更新特效播放的状态 对于不循环播放的特效 在特效播放完毕时将其隐藏
		UpdateEffects();
	}

	/// <summary>
	/// 播放音频
	/// </summary>
	/// <param name="soundType">音频类型.</param>
	private void PlaySound(SoundType soundType)
	{
		// If there is no MusicManager, nothing plays.
		if (MusicManager.instance)
		{
			switch (soundType)
			{
				case SoundType.吼叫:
					MusicManager.instance.PlayThing(MusicManager.StoneType.怪物吼叫1, 0, false);
					break;
				case SoundType.死亡:
					MusicManager.instance.PlayThing(MusicManager.StoneType.怪物死亡, 0, false);
					break;
				case SoundType.砸地:
					MusicManager.instance.PlayThing(MusicManager.StoneType.怪物砸地, 0, false);
					break;
				case SoundType.BossQTE:
					MusicManager.instance.PlayBossAudio(MusicManager.BossType.年);
					break;
				case SoundType.open9:
					MusicManager.instance.PlayOpenAudio(8);
					break;
			}
		}
	}

	/// <summary>
	/// 播放特效
	/// </summary>
	/// <param name="effects">特效数据.</param>
	private void PlayEffect(GameObject[] effects)
	{
		// Each effect object is turned on and its particles restarted; the particle systems are
		// looked up only the first time, then cached in effectList.
		for (int i = 0; i < effects.Length; i++)
		{
			effects[i].SetActive(true);
			if (effectList.ContainsKey(effects[i]))
			{
				CommonTools.PlayEffect(effectList[effects[i]]);
			}
			else
			{
				ParticleSystem[] effect = effects[i].GetComponentsInChildren<ParticleSystem>();
				CommonTools.PlayEffect(effect);
				effectList.Add(effects[i], effect);
			}
		}
	}

	/// <summary>
	/// 更新所有的特效
	/// </summary>
	private void UpdateEffects()
	{
		// Effects whose particles have stopped are hidden and dropped, so they are looked up again
		// the next time they play.
		if (effectList.Count > 0)
		{
			// The keys are copied first because a Dictionary cannot be changed while its key
			// collection is being enumerated.
			List<GameObject> gameObjects = new List<GameObject>(effectList.Keys);
			for (int i = 0; i < gameObjects.Count; i++)
			{
				if (!CommonTools.IsEffectPlaying(effectList[gameObjects[i]]))
				{
					gameObjects[i].SetActive(false);
					effectList.Remove(gameObjects[i]);
				}
			}
		}
	}

	/// <summary>
	/// 移除所有的特效 可以用于动作突然改变时候
	/// </summary>
	private void RemoveAllEffects()
	{
		// Hides every tracked effect whether or not its particles have finished.
		if (effectList.Count > 0)
		{
			List<GameObject> gameObjects = new List<GameObject>(effectList.Keys);
			for (int i = 0; i < gameObjects.Count; i++)
			{
				gameObjects[i].SetActive(false);
				effectList.Remove(gameObjects[i]);
			}
		}
	}

	/// <summary>
	/// 根据当前boss的血量情况获取下一次攻击的攻击力和攻击类型
	/// </summary>
	/// <returns>The attack damage.</returns>
	private NianBossAttackDamage GetAttackDamage()
	{
		// The first tier in array order whose lastHp is at or below the hp ratio wins; with tiers
		// 0.6, 0.3 and 0 and a ratio of 0.45, the 0.3 tier is used and one of its attacks is
		// picked at random.
		for (int i = 0; i < attackData.Length; i++)
		{
			if (LastBloodRate() >= attackData[i].lastHp)
			{
				return attackData[i].attackDamage[Random.Range(0, attackData[i].attackDamage.Length)];
			}
		}
		// Returns null when no tier matches.
		return null;
	}
	private int GetBossFirBallCount()
	{
		// Uses the same tier rule as GetAttackDamage and returns 0 when no tier matches.
		for (int i = 0; i < attackData.Length; i++)
		{
			if (LastBloodRate() >= attackData[i].lastHp)
			{
				return attackData[i].fireBallCount.GetValue();
			}
		}
		return 0;
	}

	/// <summary>
	/// 获取boss的攻击方式的关键帧
	/// </summary>
	private float GetAttackKeyframe(AttackType attackType)
	{
		for (int i = 0; i < attacksKeyframe.Length; i++)
		{
			if (attacksKeyframe[i].attackType == attackType)
			{
				return attacksKeyframe[i].keyframe;
			}
		}
		return 0;
	}

	private void CreateFireBall()
	{
		// The count is capped by the positions CommonTools.RandomRange returns for the grid, and
		// each fireball is a new instance, not a pooled one.
		Vector3[] fireBallTargets = GetFireBallTargets(GetBossFirBallCount());

		for (int i = 0; i < fireBallTargets.Length; i++)
		{
			GameObject go = GameObject.Instantiate(fireBallPrefab);
			go.transform.position = fireBallTargets[i];
			go.SetActive(true);

			BossFireBall fireBall = go.GetComponent<BossFireBall>();
			// Each fireball gets the current attack's damage and RemoveFireBall as its callback.
			fireBall.Init(fireBallHeight, attackDamage.damage, RemoveFireBall);

			fireBallList.Add(go);
		}
	}
	private void RemoveFireBall(GameObject fireBall)
	{
		fireBallList.Remove(fireBall);
	}
	/// <summary>
	/// Removes from the front of the list until it is empty, destroying each fireball object.
	/// </summary>
	public void RemoveAllFireBalls()
	{
		while (fireBallList.Count > 0)
		{
			GameObject go = fireBallList[0];

			fireBallList.RemoveAt(0);
			UnityEngine.Object.Destroy(go);
		}
	}

	/// <summary>
	/// 取得敌人动画
	/// </summary>
	/// <returns>The enemy animation.</returns>
	protected override UnityEngine.Animation GetEnemyAnimation()
	{
		return bossAni;
	}

	/// <summary>
	/// 剩余血量比例
	/// </summary>
	/// <returns>The blood rate.</returns>
	public override float LastBloodRate()
	{
		// With curHp 300 and maxHp 1000 this returns 0.3, and the float multiply keeps integer
		// division from rounding it to 0.
		return (1.0f * curHp) / maxHp;
	}

	/// <summary>
	/// 受攻击掉血
	/// </summary>
	/// <param name="attackData">传入的攻击包.</param>
	/// <param name="attackEnd">攻击是否进入结束状态.</param>
	/// <param name="hurtId">被击中的手臂的ID;-1 --- 不是被击中的手臂.</param>
	public override bool OnHurt(PlayerAttackData attackData, bool attackEnd, int hurtId)
	{
		// The boss ignores hits during the intro and both QTE end states.
		if (IgnoreEnemyHurt()) return false;

		if (curHp > 0)
		{
			bool isTempCritical = false;
			// Damage is the player's attack value times the attack's multiplier times a random
			// factor from 0.95 to 1.05, cut to an integer; for example 200 × 1.5 × 0.97 gives 291.
			// A result of 0 or less becomes 1.
			int subHp = (int)(PlayerControl.Instance.shipsContrl.healthy.GetAttackValue(PlayerControl.Instance.shipsContrl.healthy.GetAttack(), true, out isTempCritical) * attackData.damageMultiple * Random.Range(0.95f, 1.05f));
			if (subHp <= 0)
			{
				subHp = 1;
			}

			// hurtId −1 marks a hit on the arm weak point from CheckEnemyHurt; any other value
			// indexes the part arrays of getMinZ for the current state, and the number shows at
			// the middle of that part.
			if (hurtId == -1)
			{
				LostBloodUI(armWeakPoint, subHp, isTempCritical);
			}
			else
			{
				float offset = getMinZ()[hurtId] + handWidth / 2;
				Vector3 vector3 = trans.position;
				vector3.z = offset;
				LostBloodUI(vector3, subHp, isTempCritical);
			}

			// Hp is reduced after the UI is shown; it reaches death at 0 or below, and any other
			// hit may start a weak phase and the fade.
			curHp -= subHp;
			if (curHp <= 0)
			{
				curHp = 0;
				EnterDeadState();
				ResetRendererColor(0f);
				curAlphaState = 0;
			}
			else
			{
				// The fade starts on every non-lethal hit, whether or not a weak phase begins.
				EnterWeakState();
				curAlphaState = 1;
			}
			
			return true;
		}
		
		return false;
	}

	public override bool CheckEnemyHurt(PlayerAttackData attackData, out int hurtId)
	{
		// While the player is lifted in 手臂虚弱, a hit counts when the distance to the arm weak
		// point, measured along the player's forward direction, lies within the attack's min and
		// max distance.
		if (actionState == ActionState.手臂虚弱 && isPlayerJump)
		{
			float offset = Vector3.Dot(PlayerControl.Instance.GetForwardDirect(), armWeakPoint.transform.position - PlayerControl.Instance.trans.position);
			hurtId = -1;
			return offset >= attackData.minAttackDistance && offset <= attackData.maxAttackDistance;
		}
		else
		{
			// In every other case the base class does the check.
			return base.CheckEnemyHurt(attackData, out hurtId);
		}
	}

	/// <summary>
	/// 显示血条
	/// </summary>
	public override void ShowLostBloodUI()
	{
		// Refreshes the enemy health bar with current and max hp.
		if (GameRunUI.instance)
		{
			GameRunUI.instance.m_enemyUI.ShowEnemy(curHp, maxHp, deadImgName, gameObject);
		}
	}

	/// <summary>
	/// 取得boss每只手的碰撞盒的最低点位置
	/// </summary>
	/// <returns>The minz.</returns>
	public override float[] getMinZ()
	{
		// Each hittable part is a z span of handWidth around its point; index 0 is the boss body,
		// followed by the hands, with the head added in 倒地虚弱.
		float[] pos;
		// During a slam the attacking hand is left out, so only the other hand can be hit; during
		// fireball or breath attacks only the body is listed.
		if (actionState == ActionState.攻击)
		{
			if (attackDamage.attackType == AttackType.左手拍地板)
			{
				pos = new float[2] {
					trans.position.z - handWidth / 2,
					rightHandPoint.position.z- handWidth / 2
				};
			}
			else if (attackDamage.attackType == AttackType.右手拍地板)
			{
				pos = new float[2] {
					trans.position.z - handWidth / 2,
					leftHandPoint.position.z- handWidth / 2
				};
			}
			else
			{
				pos = new float[1] {
					trans.position.z - handWidth / 2
				};
			}
		}
		else if (actionState == ActionState.倒地虚弱)
		{
			pos = new float[4] {
					trans.position.z - handWidth / 2,
					leftHandPoint.position.z- handWidth / 2,
					 rightHandPoint.position.z- handWidth / 2,
					headWeakPoint.position.z- handWidth / 2
				};
		}
		else
		{
			pos = new float[3] {
					trans.position.z - handWidth / 2,
					leftHandPoint.position.z- handWidth / 2,
					rightHandPoint.position.z- handWidth / 2
				};
		}

		return pos;
	}

	/// <summary>
	/// 取得boss每只手的碰撞盒的最高点位置
	/// </summary>
	/// <returns>The maxz.</returns>
	public override float[] getMaxZ()
	{
		// Gives the upper ends of the same spans, in the same order as getMinZ.
		float[] pos;
		if (actionState == ActionState.攻击)
		{
			if (attackDamage.attackType == AttackType.左手拍地板)
			{
				pos = new float[2] {
					trans.position.z + handWidth / 2,
					rightHandPoint.position.z + handWidth / 2
				};
			}
			else if (attackDamage.attackType == AttackType.右手拍地板)
			{
				pos = new float[2] {
					trans.position.z + handWidth / 2,
					leftHandPoint.position.z + handWidth / 2
				};
			}
			else
			{
				pos = new float[1] {
					trans.position.z + handWidth / 2
				};
			}
		}
		else if (actionState == ActionState.倒地虚弱)
		{
			pos = new float[4] {
					trans.position.z + handWidth / 2,
					leftHandPoint.position.z+ handWidth / 2,
					 rightHandPoint.position.z+ handWidth / 2,
					headWeakPoint.position.z+ handWidth / 2
				};
		}
		else
		{
			pos = new float[3] {
					trans.position.z + handWidth / 2,
					leftHandPoint.position.z+ handWidth / 2,
					rightHandPoint.position.z+ handWidth / 2
				};
		}

		return pos;
	}

	/// <summary>
	/// 获取boss的受伤目标 boss可能受伤的部位有手和头 具体看当前boss动作状态
	/// </summary>
	/// <returns>The shoot target.</returns>
	public override Transform GetShootTarget()
	{
		// Returns null in the intro and in the arm-weak states, so there is nothing to shoot.
		if (actionState == ActionState.手臂虚弱 || actionState == ActionState.手臂虚弱结束QTE || actionState == ActionState.出场)
			return null;

		// Starts with the body and keeps whichever part is nearest along z; on a tie the earlier
		// candidate stays.
		Transform target = trans;
		float minDis = Mathf.Abs(trans.position.z - PlayerControl.Instance.trans.position.z);

		//=== 拍地左手有攻击效果的时候 不能被几种  展示出来是左手发出黄光的时候
		if (actionState != ActionState.攻击 || attackDamage.attackType != AttackType.左手拍地板)
		{
			// The hand doing a slam is not offered as a target during that attack.
			minDis = TestEnemyTargetDistance(ref target, leftHandPoint, minDis);
		}
		//=== 拍地右手有攻击效果的时候 不能被几种  右手
		if (actionState != ActionState.攻击 || attackDamage.attackType != AttackType.右手拍地板)
		{
			minDis = TestEnemyTargetDistance(ref target, rightHandPoint, minDis);
		}

		//=== 倒地虚弱状态下 可以攻击头部
		if (actionState == ActionState.倒地虚弱)
		{
			// The head can be targeted only in 倒地虚弱.
			minDis = TestEnemyTargetDistance(ref target, headWeakPoint, minDis);
		}

		return target;
	}
	/// <summary>
	/// 寻找距离最近的有可能受伤部位
	/// </summary>
	/// <returns>The enemy target distance.</returns>
	private float TestEnemyTargetDistance(ref Transform target, Transform trans, float minDis)
	{
		float distance = Mathf.Abs(trans.position.z - PlayerControl.Instance.trans.position.z);
		// The comparison is strict, so a part at the same distance as the current best does not
		// replace it.
		if (minDis > distance)
		{
			minDis = distance;
			target = trans;
		}
		return minDis;
	}

	/// <summary>
	/// 受子弹击打减血
	/// </summary>
	/// <param name="target">子弹击中出效果的点</param>
	/// <param name="damage">子弹伤害</param>
	public override void OnHurtBullet(Transform target, int damage)
	{
		if (IgnoreEnemyHurt()) return;

		if (curHp > 0)
		{
			// Bullet damage uses the same ±5% roll and minimum of 1 as melee, but the number is
			// shown at the given hit point.
			int subHp = (int)(damage * Random.Range(0.95f, 1.05f));

			if (subHp <= 0)
			{
				subHp = 1;
			}
			curHp -= subHp;

			LostBloodUI(target, subHp, false);
			ShowLostBloodUI();

			if (curHp <= 0)
			{
				curHp = 0;
				EnterDeadState();
				ResetRendererColor(0f);
				curAlphaState = 0;
			}
			else
			{
				EnterWeakState();
				curAlphaState = 1;
			}
		}
	}

	public override bool OnHurtSkill(SkillManage.TypeSkill type, SkillBase skill, Transform tf, bool isLastAttack)
	{
		// A skill hit is refused when damage is ignored or hp is already zero.
		if (IgnoreEnemyHurt() || curHp <= 0) return false;
		
		ILostBlood();
		return true;
	}

	/// <summary>
	/// 判断是否死亡
	/// </summary>
	/// <returns><c>true</c>, if dead was checked, <c>false</c> otherwise.</returns>
	public override bool CheckDead()
	{
		return curHp <= 0;
	}
	/// <summary>
	/// 当前是否处于死亡状态
	/// </summary>
	/// <returns><c>true</c>, if dead state was ised, <c>false</c> otherwise.</returns>
	public override bool IsDeadState()
	{
		return true;
	}

	public override void PlayerResurrectHurt()
	{

	}

	/// <summary>
	/// 判断是否可以免疫伤害
	/// </summary>
	/// <returns><c>true</c>, if enemy hurt was ignored, <c>false</c> otherwise.</returns>
	public override bool IgnoreEnemyHurt()
	{
		// These three states are scripted scenes, so every damage path returns early during them.
		return actionState == ActionState.出场 || actionState == ActionState.手臂虚弱结束QTE || actionState == ActionState.倒地虚弱结束QTE;
	}

	protected override void SkillLostBlood()
	{
		// Does nothing without a static skill config; otherwise hp is clamped at 0 and the combo
		// counter is refreshed.
		if (SkillBase.s_skillConfig != null)
		{
			bool isTempCritical = false;
			int subHp = (int)PlayerControl.Instance.shipsContrl.healthy.GetSkillAttackValue(SkillBase.s_skillConfig, false, out isTempCritical);
			curHp = Mathf.Max(curHp - subHp, 0);
			LostBloodUI(trans, subHp, isTempCritical);
			ShowLostBloodUI();
			PlayerControl.Instance.RefreshCombo(1);

			if (curHp <= 0)
			{
				curHp = 0;
				EnterDeadState();
				ResetRendererColor(0f);
				curAlphaState = 0;
			}
			else
			{
				EnterWeakState();
				curAlphaState = 1;
			}
		}
	}

	private bool EnterWeakState()
	{
		// Does not enter a new weak phase while already weak or recovering.
		if (actionState != ActionState.手臂虚弱 && actionState != ActionState.倒地虚弱 && actionState != ActionState.手臂虚弱恢复)
		{
			// The ratio is against curMaxHp: with curMaxHp 1000 and a tier threshold of 0.7, a
			// drop to 690 gives 0.69 and starts a weak phase.
			if(curHp > 0 && 1.0f * curHp / curMaxHp <= curWeakLastBlood.lastBloodRate)
			{
				// The weak kind is picked at random from the tier's list, so a list with both
				// kinds gives each one equal odds.
				WeakType weakType = curWeakLastBlood.weakType[Random.Range(0, curWeakLastBlood.weakType.Length)];
				if (weakType == WeakType.手臂虚弱)
				{
					SetActionState(ActionState.手臂虚弱);
				}
				else
				{
					SetActionState(ActionState.倒地虚弱);
				}
				return true;
			}
		}
		return false;
	}

	private void EnterDeadState()
	{
		// A lethal hit during a lifted arm-weak phase or a head-weak phase goes to that tier's QTE
		// end state first, and that state moves to 死亡 because hp is 0.
		if ((actionState == ActionState.手臂虚弱 && isPlayerJump) || actionState == ActionState.倒地虚弱)
		{
			if (curWeakLastBlood.weakSuccessType == WeakSuccessType.手臂虚弱结束QTE)
			{
				SetActionState(ActionState.手臂虚弱结束QTE);
			}
			else
			{
				SetActionState(ActionState.倒地虚弱结束QTE);
			}
		}
		else if (actionState != ActionState.手臂虚弱结束QTE && actionState != ActionState.倒地虚弱结束QTE)
		{
			// Outside those cases the boss dies at once, unless a QTE end state is already
			// running.
			SetActionState(ActionState.死亡);
		}
	}

	protected override void Pause()
	{
		base.Pause();
		//===控制镜头动画播放
		if (cameraAni != null)
		{
			//=== 当前可能存在屏幕效果
			AnimationState animState;
			// Finds the first playing clip on the camera animation, saves its speed and sets it to
			// 0; Resume puts the saved speed back.
			IEnumerator enumerator1 = cameraAni.GetEnumerator();
			while (enumerator1.MoveNext())
			{
				animState = (AnimationState)enumerator1.Current;
				if (cameraAni.IsPlaying(animState.name))
				{
					// A clip that is already stopped is not recorded, so Resume does not restart
					// it.
					if (cameraAni[animState.name].speed > 0)
					{
						cameraAniSpeed = cameraAni[animState.name].speed;
						cameraAni[animState.name].speed = 0f;
						curCameraAniName = animState.name;
					}
					// Only the first playing clip is handled.
					break;
				}
			}
		}
	}

	protected override void Resume()
	{
		base.Resume();
		//===控制镜头动画开始播放
		if (cameraAniSpeed > 0)
		{
			cameraAni[curCameraAniName].speed = cameraAniSpeed;
		}
	}

	/// <summary>
	/// 返回boss的火球目标点
	/// </summary>
	/// <returns>The fire ball targets.</returns>
	/// <param name="fireBallCount">Fire ball count.</param>
	private Vector3[] GetFireBallTargets(int fireBallCount)
	{
		// The length of the returned index array caps the fireball count when fewer positions
		// exist than requested.
		int[] poss = CommonTools.RandomRange(0, fireBallPosList.Count - 1);
		if (poss.Length < fireBallCount)
			fireBallCount = poss.Length;

		Vector3[] vector3s = new Vector3[fireBallCount];
		for (int i = 0; i < fireBallCount; i++)
		{
			vector3s[i] = fireBallPosList[poss[i]];
		}

		return vector3s;
	}

	/// <summary>
	/// 改变受伤透明度
	/// </summary>
	private void UpdateHurtAlpha()
	{
		// Fades in at alphaSpeed until maxAlpha, then fades out to 0 and stops; a new hit during
		// the fade-out sets the state back to 1 and fades in again from the current alpha.
		if (curAlphaState == 1)
		{
			//=== 淡入
			if (curAlpha < maxAlpha)
			{
				curAlpha += alphaSpeed * Time.deltaTime;
			}
			// The value is clamped so an overshoot in one frame does not go past maxAlpha.
			if (curAlpha >= maxAlpha)
			{
				curAlpha = maxAlpha;
				curAlphaState = 2;
			}
			ResetRendererColor(curAlpha);
		}
		else if (curAlphaState == 2)
		{
			//=== 淡出
			if (curAlpha > 0)
			{
				curAlpha -= alphaSpeed * Time.deltaTime;
			}
			// The value is clamped to 0 and the fade goes idle.
			if (curAlpha <= 0)
			{
				curAlpha = 0;
				curAlphaState = 0;
			}
			ResetRendererColor(curAlpha);
		}
	}

	private void ResetRendererColor(float alpha)
	{
		Color color;
		for (int i = 0; i < bossMaterials.Length; i++)
		{
			// Only the alpha of each material's "_Color" changes; its RGB stays the same.
			color = bossMaterials[i].GetColor("_Color");
			color.a = alpha;
			bossMaterials[i].SetColor("_Color", color);
		}
	}
}
