/*
 * Drives a character model's body and wing animators and the props and effects attached to it.
 * init collects parts from the hierarchy (model child, weapons, dresses, wing and selection
 * objects), adds animator controls, and calls AutoFit; every other method relies on that having
 * run. Play requests reach the body first and reach the wing only when CheckWingShow passes,
 * either directly or through DoAnimator's event switch. Several actions dispatch a
 * PlayerAnimatorEvent and then start a coroutine, started by string name so a repeat call can stop
 * it, which polls the animator and fires a weapon swap or effect at a per-player keyframe.
 */
using UnityEngine;
using System.Collections;

// 这个脚本是控制模型动画用的
public class PKAIModelController : MonoBehaviour
{
	#region 模型控制
	public PlayerAnimatorControl aniControl = null;
	// 翅膀
	[HideInInspector]
	public WingAnimatorControl wingControl = null;
	[HideInInspector]
	public Transform modelTrans;
	[HideInInspector]
	public Transform wingTrans;
	public bool isWingShow = true;
	public float[] wingEffectKeyframe;		//翅膀特效关键帧
	public float[] weaponChangeKeyframe;	//武器切换特效关键帧

	public float wingLevelUpKeyframe;		//翅膀升级屏幕震动

	/// <summary>
	/// Slots 0..2 hold the objects tagged Weapon1..Weapon3; PutOnWeapon shows slot i only for
	/// weaponId i+1.
	/// </summary>
	Transform[][] weapons;					// 三种武器
	ParticleSystem[] hurtParticles;		// 被击中特效
	Transform[] select1 = null;
	Transform[] select2 = null;
	ParticleSystem[] wingParticles;			//翅膀特效
	/// <summary>
	/// Set through SetPlayerId and used as the index into wingEffectKeyframe and
	/// weaponChangeKeyframe, so it must be within both lengths.
	/// </summary>
	int playerId;
	Transform[] normalDress;
	Transform[] goldDress;

	Transform brokenScreenEffect;
	[HideInInspector]
	public GameObject pkEndSkillEffect;
	[HideInInspector]
	public GameObject pkDefendEffect;

	/// <summary>
	/// Set by the first playGoldDressRoleAni; nothing here clears it, so the preview refresh is
	/// scheduled at most once.
	/// </summary>
	bool isGoldDressAni;

	public void init()
	{
		getAnimatorCtrl();
	}

	//设置玩家id号
	public void SetPlayerId(int playerId){
		this.playerId = playerId;
	}

	/// <summary>
	/// When modelTrans is unassigned it becomes the first child. Controls are added to the model
	/// object only while their fields are empty, so a repeated init does not stack components.
	/// Stopping all coroutines at the end drops any wait still pointing at parts that were just
	/// re-collected; AutoFit then initialises the controls.
	/// </summary>
	void getAnimatorCtrl()
	{
		if (modelTrans == null)
		{
			if (this.transform.childCount > 0)
			{
				if (this.modelTrans == null)
					this.modelTrans = this.transform.GetChild(0);
				if (this.modelTrans == null)
					this.modelTrans = this.transform.Find("PlayerModel");
			}
		}
		// 收集动画控制器
		if (aniControl == null)
		{
			aniControl = this.modelTrans.gameObject.AddComponent<PlayerAnimatorControl>();
			// 控制器是必须挂在物体上的才行
			if (aniControl == null)
			{
				HowinLog.Error("AnimatorControl aniControl is null");
			}
		}
		
		// 初始化武器
		{
			this.weapons = new Transform[3][];
			for (int i = 0; i < this.weapons.Length; ++i)
			{
				this.weapons[i] = CommonTools.FindChildByTags(transform, "Weapon" + (i + 1));
			}
		}
		//碎屏特效
		{
			brokenScreenEffect = CommonTools.FindChildByName(transform,"Broken screen");
		}
		
	
		//翅膀效果
		{
			wingTrans = CommonTools.FindChildByTag(transform, "Wing");
			if (wingTrans != null)
			{
				wingParticles = wingTrans.GetComponentsInChildren<ParticleSystem>(true);
			}
			if(wingControl == null){
				wingControl = this.modelTrans.gameObject.AddComponent<WingAnimatorControl>();
			}
		}

		// 初始化衣服
		normalDress = CommonTools.FindChildByTags(this.transform, "NormalDress");
		goldDress = CommonTools.FindChildByTags(this.transform, "GoldDress");
		// 选中武器时出现的特效
		select1 = CommonTools.FindChildsByName(transform, "select1");
		select2 = CommonTools.FindChildsByName(transform, "select2");
		StopAllCoroutines();
		
		AutoFit();
	}

	public void AutoFit()
	{
		if (aniControl != null)
		{
			aniControl.Init(null);
			//链接PK事件发送器
			if (GameControl.instance.isPKMode){
				// Added only once per animator object; the PKAIID passed to Init chooses which
				// sound name the receiver plays.
				if (aniControl.animator.gameObject.GetComponent<PKAnimatorEventReceiver>() == null) {
					aniControl.animator.gameObject.AddComponent<PKAnimatorEventReceiver>().Init(GameControl.instance.PKAIID);
				}
			}
		}
		if (wingControl != null && wingTrans != null)
		{
			// Only runs when a wing was found, because wingTrans is read here.
			wingControl.Init(wingTrans.GetComponentInChildren<Animator>());
		}
	}

	//改变动画控制器
	public void ChangeAnimatorController(int playerId){
		// Example: playerId 0 loads Players/AnimatorController/player1contorller into the body
		// animator only; the wing animator keeps its controller.
		aniControl.animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Players/AnimatorController/player" + (playerId + 1) + "contorller");

	}
	//加载显示额外特效
	public void LoadAndShowEffect(int playerId){
		pkEndSkillEffect = CreatePlayerEffect("Players/Effect/Player_" + (playerId + 1) + "/EndSkill");
		pkDefendEffect = CreatePlayerEffect("Players/Effect/All/"+ "Defend");
		//受击特效
		GameObject hurt = CreatePlayerEffect("Players/Effect/All/"+ "HurtEffect");
		hurt.SetActive(true);
		hurtParticles = hurt.GetComponentsInChildren<ParticleSystem>(true);
		CommonTools.StopEffect(hurtParticles);
		CreatePlayerEffect("Players/Effect/Player_" + (playerId + 1) + "/AttackEffect");
		CreatePlayerEffect("Players/Effect/Player_" + (playerId + 1) + "/Hurt_effec");
		CreatePlayerEffect("Players/Effect/All/baoqi");
		CreatePlayerEffect("Players/Effect/All/Yingzi");
	}

	/// <summary>
	/// Returns null when the path does not load. Otherwise the clone takes the prefab's name and is
	/// reset onto the model's origin with identity rotation and unit local scale.
	/// </summary>
	GameObject CreatePlayerEffect(string path){
		GameObject effectOri = Resources.Load<GameObject>(path);
		if(effectOri == null){
			return null;
		}
		GameObject effect = GameObject.Instantiate(effectOri);
		effect.name = effectOri.name;
		effect.transform.parent = modelTrans;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localRotation = Quaternion.identity;
		effect.transform.localScale = Vector3.one;
		return effect;
	}

	//预览模型是否显示金衣
	public void ShowGoldDress(bool showGold)
	{
		// Bails out if either set is empty, so a model with only one dress set is never left with
		// both hidden.
		if(normalDress.Length == 0 || goldDress.Length == 0) return;

		for (int i = 0; i < normalDress.Length; ++i)
		{
			normalDress[i].gameObject.SetActive(!showGold);
		}
		for (int i = 0; i < goldDress.Length; ++i)
		{
			goldDress[i].gameObject.SetActive(showGold);
		}
	}
	//播放受击特效
	public void PlayHurtEffect(){
		CommonTools.PlayEffect(hurtParticles);
	}


	#region 控制接口



	/// <summary>
	/// Gate for every wing forward below: the wing exists, is active itself, and isWingShow is
	/// true.
	/// </summary>
	public bool CheckWingShow()
	{
		if (wingTrans != null && wingTrans.gameObject.activeSelf && isWingShow)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Inactive entries are skipped. Non-mesh particles have speed and size multiplied by this
	/// object's lossyScale.x, and the change compounds. For example, at scale 0.5 a size of 1
	/// becomes 0.5 on the first call and 0.25 on a second call.
	/// </summary>
	public void AdaptEffectScale(Transform[] effect){
		if(effect != null){
			for (int i = 0; effect != null && i < effect.Length; ++i) {
				if(effect[i].gameObject.activeSelf){
					ParticleSystem[] wingPar = effect[i].GetComponentsInChildren<ParticleSystem>(true);
					for (int k = 0; k < wingPar.Length; ++k)
					{
						if(wingPar[k].GetComponent<ParticleSystemRenderer>().renderMode != ParticleSystemRenderMode.Mesh){
							wingPar[k].startSpeed *= transform.lossyScale.x;
							wingPar[k].startSize *= transform.lossyScale.x;
						}
					}
					CommonTools.PlayEffect(wingPar);
				}
			}
		}
		
	}

	#endregion

	#region 包装动作
	//武器变换动作
	public void playWakeUp(int weaponId){
		// Stopping the pending run first keeps only one wait alive. The wing particles are stopped
		// so that they replay from the keyframe.
		StopCoroutine("PlayWakeUpCoroutine");
		CommonTools.StopEffect(wingParticles);
		GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.WakeUp, weaponId));
		StartCoroutine("PlayWakeUpCoroutine",playerId);
	}
	
	/// <summary>
	/// Two frames pass first so the wing animator has entered the new state before its normalized
	/// time is read. Then it waits for this player's keyframe; for example, 0.4 means 40% into the
	/// state.
	/// </summary>
	IEnumerator PlayWakeUpCoroutine(int playerId)
	{
		yield return 0;
		yield return 0;
		while (wingControl.GetCurrentStateNormalTime() < wingEffectKeyframe[playerId])
		{
			yield return 0;
		}
		CommonTools.PlayEffect(wingParticles);
	}
	//选择武器动画
	public void playSelectRoleAni(int weaponId){
		//动画
		PlaySelect(weaponId);
		//武器
		PutOnWeapon(weaponId);
		//特效
		Transform[] select = weaponId == 1 ? select1 : select2;
		// The chosen group is switched off and then on, which restarts objects that were already
		// active; the other group ends up hidden.
		for (int i = 0; i < select1.Length; ++i) {
			if(weaponId == 1){
				select1[i].gameObject.SetActive(false);
			}
			select1[i].gameObject.SetActive(weaponId == 1);
		}
		for (int i = 0; i < select2.Length; ++i) {
			if(weaponId != 1){
				select2[i].gameObject.SetActive(false);
			}
			select2[i].gameObject.SetActive(!(weaponId == 1));
		} 
		// Only the chosen group's particles and animations are played.
		for (int i = 0; i < select.Length; ++i)
		{
			ParticleSystem[] particles = select[i].GetComponentsInChildren<ParticleSystem>();
			if (particles != null)
			{
				CommonTools.PlayEffect(particles);
			}
			CommonTools.PlayAnimation(select[i].gameObject);
		}
	}

	//金衣预览升级动画
	public void playGoldDressRoleAni(int weaponId){
		//武器
		PutOnWeapon(weaponId);
		GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.WingLevelUp, weaponId));
		if(brokenScreenEffect != null){
			StopCoroutine("playWingLevelUpEffect");
			StartCoroutine("playWingLevelUpEffect");
		}

		if (!isGoldDressAni)
		{
			isGoldDressAni = true;
			if (PreviewScenes.instance != null && PreviewScenes.instance.gameObject.activeSelf)
			{
				StopCoroutine("refreshPreviewScenesAfterAni");
				StartCoroutine("refreshPreviewScenesAfterAni", "WingLeveUp");
			}
		}
	}

	/// <summary>
	/// Waits for the named body state to start and then to end, then rebuilds the previews. If the
	/// state never starts, it keeps waiting until stopped.
	/// </summary>
	IEnumerator refreshPreviewScenesAfterAni(string name)
	{
		while (!aniControl.IsName(name))
		{
			yield return 0;
		}
		while (aniControl.IsName(name))
		{
			yield return 0;
		}
		PreviewScenes.instance.RefreshPreviews();
	}

	//武器挥舞动作
	public void playSwingWeapon(int weaponId){
		StopCoroutine("SwingWeaponCoroutine");
		// Example: weaponId 2 shows the Weapon1 objects during the swing, and the coroutine
		// switches to Weapon2 at the keyframe; weaponId 1 passes 0, which hides every weapon.
		PutOnWeapon(weaponId - 1);
		GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.Swing, weaponId));
		StartCoroutine("SwingWeaponCoroutine", weaponId);
		
	}
	
	IEnumerator SwingWeaponCoroutine(int weaponId)
	{
		while (!aniControl.IsName("WeaponSwing"))
		{
			yield return 0;
		}
		// Waits for WeaponSwing to start before reading normalized time, so a value left over from
		// the previous state does not trigger the swap early.
		if(PayTwiceInterfaceUI.instance)PayTwiceInterfaceUI.instance.PlayParticleWeapon();
		while (aniControl.GetCurrentStateNormalTime() < weaponChangeKeyframe[playerId])
		{
			yield return 0;
		}
		PutOnWeapon(weaponId);
	}
	//换装
	public void PutOnWeapon(int weaponId)
	{
		// Null slots are skipped; a weaponId outside 1..3 hides every weapon.
		for (int i = 0; i < weapons.Length; ++i)
		{
			if(weapons[i] != null){
				for (int j = 0; j < weapons[i].Length; j ++) {
					weapons[i][j].gameObject.SetActive((weaponId == (i + 1)));
				}
			}
		}
	}
	//我方技能
	public void playSkill(int skillId){
		GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.Skill, skillId));
	}

	//敌方技能
	public void playSkillNext(int skillId){
		GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.SkillNext, skillId));
	}

	public void playSkillBQ(){
		GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.SkillBQ));
	}

	//翅膀升级动画
	public void playWingLevelUp(int weaponId){
		GameEventDispatcher.dispatcherEvent(this, new PlayerAnimatorEvent(PlayerAnimatorEventType.WingLevelUp, weaponId));
		if(brokenScreenEffect != null){
			StopCoroutine("playWingLevelUpEffect");
			StartCoroutine("playWingLevelUpEffect");
		}

	}

	/// <summary>
	/// Fires once WingLeveUp has started and then either reaches wingLevelUpKeyframe or is left
	/// early, so the shake and broken-screen effect still play if the animation is cut short.
	/// </summary>
	IEnumerator playWingLevelUpEffect(){
		while (!aniControl.IsName("WingLeveUp"))
		{
			yield return 0;
		}
		while (aniControl.IsName("WingLeveUp") && aniControl.GetCurrentStateNormalTime() < wingLevelUpKeyframe)
		{
			yield return 0;
		}
		UIShakeManger.instance.ShakePanel();
		brokenScreenEffect.gameObject.SetActive(true);
		CommonTools.PlayEffect(brokenScreenEffect.gameObject);
	}

	#region 衔接
	public void ShowWing(bool show)
	{
		// Acts only on a real change, so the wing effect replays just when the wing goes from
		// hidden to shown.
		if (wingTrans != null && wingTrans.gameObject.activeSelf != show)
		{
			wingTrans.gameObject.SetActive(show);
			if (show)
			{
				CommonTools.PlayEffect(wingTrans.gameObject);
			}
		}
	}
	// 播放开场白动画
	public void PlayOpenning(string openningName)
	{
		aniControl.Play(openningName);
		if (wingControl == null || !CheckWingShow())
			return;
		wingControl.Play(openningName);
	}
	// UI点击某个宝石时的动画
	public void PlayEnterScene(string enterName)
	{
		aniControl.Play(enterName);
		if (wingControl == null || !CheckWingShow()) return;
		wingControl.Play(enterName);
	}
	// 选择动画
	public void PlaySelect(int weaponId)
	{
		aniControl.Play("Weapon" + weaponId +"Selected");
		if (wingControl == null || !CheckWingShow())
			return;
		wingControl.Play("Weapon" + weaponId +"Selected");
	}
	//PlayerUI时待机动画
	public void PlayUIStand(int weaponId){
		aniControl.Play("Weapon" + weaponId +"Stand");
		if (wingControl == null || !CheckWingShow()) return;
		wingControl.Play("Weapon" + weaponId +"Stand");
	}

	/// <summary>
	/// A hidden wing keeps its old speed and still has it when it is shown again.
	/// </summary>
	public void SetAnimatorSpeed(float speed)
	{
		aniControl.animator.speed = speed;
		if (wingControl == null || !CheckWingShow())
			return;
		wingControl.animator.speed = speed;
	}

	public void ResetTrigger()
	{
		aniControl.ClearAllTrigger();
		if (wingControl == null || !CheckWingShow()) return;
		wingControl.ClearAllTrigger();
	}

	public void SetInteger(string name, int value)
	{
		aniControl.SetInteger(name, value);
		if (wingControl == null || !CheckWingShow())
			return;
		wingControl.SetInteger(name, value);
	}
	#endregion
	#endregion

	#region 模型响应游戏事件
	//设计之初是每个角色都有自己的动画控制器，并且可以每个动画控制器有自己的动画本地静态变量。
	//但无奈需求变更，所有角色需要共用一套动画控制器，于是静态变量也没得用了，进而演化成依赖此时唯一的角色控制器，即操控中的角色。
	//这套框架就会走进死胡同，拓展变得很难，所以还是权衡利弊，改回来吧。

	public void DoAnimator(PlayerAnimatorEvent animatorEvt)
	{
		AnimatorEvent(aniControl, animatorEvt);
		if (wingControl == null || !CheckWingShow())
			return;
		AnimatorEvent(wingControl, animatorEvt);
		
	}

	/// <summary>
	/// The parameter aniControl hides the field of the same name, so each call acts on the body or
	/// wing control passed in. Because the wing control is passed here, WingAnimatorControl must be
	/// a PlayerAnimatorControl. Event types with no case are ignored.
	/// </summary>
	void AnimatorEvent(PlayerAnimatorControl aniControl, PlayerAnimatorEvent animatorEvt)
	{
		switch (animatorEvt.eventType)
		{
		case PlayerAnimatorEventType.Stand:
			aniControl.playStand();
			break;
		case PlayerAnimatorEventType.Run:
			aniControl.playRun();
			break;
		case PlayerAnimatorEventType.DefendMoveBack:
			aniControl.playBackRun();
			break;
		case PlayerAnimatorEventType.Attack:
			aniControl.playAttack(animatorEvt.param1, animatorEvt.param2);
			break;
		case PlayerAnimatorEventType.SpecialAttack:
			aniControl.playSpecialAttack(animatorEvt.param1);
			break;
		case PlayerAnimatorEventType.Hurt:
			aniControl.playHurt(animatorEvt.param1);
			break;
		case PlayerAnimatorEventType.Dead:
			aniControl.playDead();
			break;
		case PlayerAnimatorEventType.Skill:
			aniControl.playSkill(animatorEvt.param1);
			break;
		case PlayerAnimatorEventType.SkillBQ:
			aniControl.playSkillBQ();
			break;
		case PlayerAnimatorEventType.SkillNext:
			aniControl.playSkillNext(animatorEvt.param1);
			break;
		case PlayerAnimatorEventType.Resurrect:
			aniControl.playResurrection();
			break;
		case PlayerAnimatorEventType.Success:
			aniControl.playSuccess();
			break;
		case PlayerAnimatorEventType.Select:
			aniControl.playSelectRoleAni(animatorEvt.param1);
			break;
		case PlayerAnimatorEventType.WakeUp:
			aniControl.playWakeUp(animatorEvt.param1);
			break;
		case PlayerAnimatorEventType.Swing:
			aniControl.playSwing(animatorEvt.param1);
			break;
		case PlayerAnimatorEventType.CG:
			aniControl.playCG(animatorEvt.param1);
			break;
		case PlayerAnimatorEventType.Fall:
			aniControl.playFall();
			break;
		case PlayerAnimatorEventType.FallGround:
			aniControl.playFallGround();
			break;
		case PlayerAnimatorEventType.Bounce:
			aniControl.playBounce();
			break;
		case PlayerAnimatorEventType.WingLevelUp:
			aniControl.playWingLevelUp(animatorEvt.param1);
			break;
		case PlayerAnimatorEventType.Fail:
			aniControl.playFail();
			break;
		case PlayerAnimatorEventType.Push:
			aniControl.playPush();
			break;
		case PlayerAnimatorEventType.PKFinishHurt:
			aniControl.PlayPKFinishHurt(animatorEvt.param1);
			break;
		case PlayerAnimatorEventType.Roll:
			aniControl.playPKRoll(animatorEvt.param1);
			break;
		case PlayerAnimatorEventType.HurtFlyUp:
			aniControl.playHurtFlyUp();
			break;
		case PlayerAnimatorEventType.HurtFlyFall:
			aniControl.playHurtFlyFall();
			break;
		case PlayerAnimatorEventType.HurtFlyStand:
			aniControl.playHurtFlyStand();
			break;
		case PlayerAnimatorEventType.PKStart:
			aniControl.playPKStart();
			break;
		case PlayerAnimatorEventType.PKWin:
			aniControl.playPKWin();
			break;
		case PlayerAnimatorEventType.PKDead_Ground:
			aniControl.playPKDeadGround(animatorEvt.param1);
			break;
		}
		#endregion
	}

	/// <summary>
	/// Unlike the Play methods above, these three PK finish steps reach only the body animator,
	/// never the wing.
	/// </summary>
	public void PlayPKFinishStart()
	{
		this.aniControl.PlayPKFinishStart();
	}
	//敌我切到moveback动画
	public void PlayPKFinishAction()
	{
		this.aniControl.PlayPKFinishAction();
	}
	//敌人冲过来。
	public void PlayPKFinishRush()
	{
		this.aniControl.PlayPKFinishRush();
	}
	#endregion
}
