/*
 * Runs the in-game tutorial in two modes. Level mode walks the teaching list taken from GameRunUI,
 * and each step advances when its condition is met: a button press, a distance walked, the end of
 * an attack combo, or the clearing of spawned tutorial enemies. PK mode steps through
 * PKTutorialType values while the AI's attacks and the countdown stay paused, until the last
 * step's callback resumes them. Progress lives in teachIndex, curTeach and curState. Completion is
 * stored in PlayerPrefs through IsTutorial. After InitLevelModeTutorial, ShowTutorial must run
 * before the game is Running, because the per-frame update reads curTeach.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	/// <summary>
	/// curState goes None (waiting) to Pressed (set by SetButtonPressed) to Release (set at the end
	/// of that LateUpdate). ShowTutorial resets it to None.
	/// </summary>
	private const int State_None = 0;
	private const int State_Pressed = 1;
	private const int State_Release = 2;

	public static TutorialManager instance;

	[HowinInspectorLabel("是否跳过教学")]
	public bool isSkip = true;
	public TutorialEnemyData[] attackEnemyData;
	public TutorialEnemyData[] skillEnemyData;
	public float enemyDelay = 0.5f;
	public float pkAttackKeyframe = 0.3f;
	/// <summary>
	/// Seconds of the PK defend step, counted down by UpdateDefendTime. Nothing resets it, so it
	/// runs down only once per instance.
	/// </summary>
	public float pkDefendTime = 3;
	private Enemy[] enemys;
	[HideInInspector]
	public bool isTutorial;

	GameRunTeaching[] teaches;
	GameRunTeaching curTeach;
	int teachIndex;

	Vector3 startPos;
	int curState;
	bool attacksEnd;

	float curTime;

	PKTutorialType pkType;

	void Awake() {
		instance = this;
	}

	public void InitLevelModeTutorial() {
		if (!GameControl.instance.isPKMode) {
			if (GameHelper.isGame) {
				isTutorial = IsTutorial;
				if (isTutorial) {
					teachIndex = 0;
					teaches = GameRunUI.instance.m_teachUI.m_listTeaching;

				}
			}

			// The story flag follows isTutorial even outside the game, where isTutorial keeps
			// whatever value it had before.
			GameDataManager.setVal(G_DataType.isInStory, isTutorial ? 1 : 0);
		}
	}

	public void InitPKModeTutorial() {
		if(GameHelper.isGame && GameControl.instance.isPKMode) {
			isTutorial = IsTutorial;
			if(isTutorial) {
				teachIndex = 0;
				PKAIControl.Instance.stopAttack = true;

				PKGameRunPanel.instance.PauseCountDown();
				ShowPKModeTutorial();
			}
		}
	}

	public void ShowPKModeTutorial() {
		if(isTutorial) {
			if (GameControl.instance.isPKMode) {
				// The first call gives enum value 1, the next gives 2, and so on. Any value past
				// the three named steps ends the tutorial.
				pkType = (PKTutorialType)(1 + teachIndex);
				teachIndex++;
				if(pkType == PKTutorialType.翻滚) {
					PKGameRunPanel.instance.m_teachUI.WelcomeToGame();
				}else if(pkType == PKTutorialType.攻击) {
					PKGameRunPanel.instance.m_teachUI.ShowTeaching(1, null);
				}else if(pkType == PKTutorialType.防御) {
					PKGameRunPanel.instance.m_teachUI.ShowTeaching(2, null);
				}else {
					// The done flag is saved before the final screen is shown. The isTutorial
					// field stays true, which keeps the AI and the countdown paused until CallBack
					// runs.
					IsTutorial = false;
					PKGameRunPanel.instance.m_teachUI.ShowTeaching(3, CallBack);
				}

				void CallBack(){
					isTutorial = false;
					PKAIControl.Instance.stopAttack = false;
					PKGameRunPanel.instance.ContinueCountDown();
				}
			}
		}
	}

	public bool IsPKTutorialType(PKTutorialType type) {
		return GameControl.instance.isPKMode && isTutorial && pkType == type;
	}

	/// <summary>
	/// Also true after HidePKTutorialUI, because pkType is then None.
	/// </summary>
	public bool IsPKTutorialTypeEscept(PKTutorialType type) {
		return GameControl.instance.isPKMode && isTutorial && pkType != type;
	}

	/// <summary>
	/// Returns true while the defend step is still timing. With 3 seconds at 60 fps that is about
	/// 180 frames. On the frame the timer reaches zero, it releases the held direction and advances
	/// to the next PK step.
	/// </summary>
	public bool UpdateDefendTime() {
		if(isTutorial) {
			if(pkDefendTime > 0) {
				pkDefendTime -= Time.deltaTime;
				if(pkDefendTime <= 0) {
					PlayerControl.Instance.holdKeyType = HoldDirKey.None;
					ShowPKModeTutorial();
				}
			}
			return pkDefendTime > 0;
		}
		return false;
	}

	/// <summary>
	/// LateUpdate runs after every Update, so a press recorded this frame is checked by the step
	/// logic before it becomes Release.
	/// </summary>
	void LateUpdate()
	{
		if(isTutorial && Master.GameState == GameState.Running)
		{
			if(GameControl.instance.isPKMode) {
				UpdatePKModeTutorial();
			}else{
				UpdateLevelModeTutorial();
			}
		}
	}

	void UpdateLevelModeTutorial()
	{
		if(curTeach.type == GameRunTeachingUI.TypeTeaching.Attack || curTeach.type == GameRunTeachingUI.TypeTeaching.Defend)
		{
			// A zero or negative distance means the step is finished by pressing, not by walking.
			if(curTeach.distance <= 0)
			{
				if(curState == State_Pressed)
				{
					ShowTutorial();
				}
			}
			else
			{
				var distance = Vector3.Distance(PlayerControl.Instance.trans.position, startPos);
				if(distance >= curTeach.distance)
				{
					// Pulls the player back onto the allowed radius. For example, with a limit of
					// 5 and a measured distance of 5.3, the player moves 0.3 toward startPos.
					PlayerControl.Instance.trans.position -= (PlayerControl.Instance.trans.position - startPos).normalized * (distance - curTeach.distance);
					ShowTutorial();
				}
			}
		}
		else if(curTeach.type == GameRunTeachingUI.TypeTeaching.Common)
		{
			// A common step waits until the pressed action's attack state has finished.
			if(curState != State_None
				&& !PlayerControl.Instance.playerAction.IsAttackState())
			{
				ShowTutorial();
			}
		}
		else if(curTeach.type == GameRunTeachingUI.TypeTeaching.Attacks)
		{
			// Input stays off for enemyDelay seconds after the enemies spawn, and then the prompt
			// appears.
			if(!PlayerControl.Instance.EnableInput)
			{
				curTime += Time.deltaTime;
				if(curTime >= enemyDelay)
				{
					PlayerControl.Instance.EnableInput = true;
					GameRunUI.instance.m_teachUI.ShowTeching (curTeach);
				}
			}

			if(attacksEnd)
			{
				ShowTutorial();
			}
		}
		else if(curTeach.type == GameRunTeachingUI.TypeTeaching.Skill)
		{
			if(!PlayerControl.Instance.EnableInput)
			{
				curTime += Time.deltaTime;
				if(curTime >= enemyDelay)
				{
					PlayerControl.Instance.EnableInput = true;
					GameRunUI.instance.m_teachUI.ShowTeching (curTeach);
				}
			}

			// After the press, once no skill is active, any tutorial enemy still alive is
			// recycled.
			if(curState != State_None
				&& SkillManage.isType(SkillManage.TypeSkill.None))
			{
				Enemy enemy = null; 
				for (int i = 0; i < EnemyManager.instance.enemyList.Count; i++) {
					enemy = EnemyManager.instance.enemyList[i] as Enemy;
					if (enemy != null) {
						if (enemy.IsTutorialEnemy()) {
							if((!enemy.CheckDead()))
							{
								enemy.Recycle();
								i--;
							}
						}
					}
				}

				// Advances only when no tutorial enemy is left in the enemy list.
				if(CheckEnemysRecycle())
				{
					ShowTutorial();
				}
			}
		}

		// A press is acted on for only one frame. SetButtonPressed accepts a press only from None,
		// so further presses are ignored until the next step.
		if(curState == State_Pressed)
		{
			curState = State_Release;
		}
	}

	/// <summary>
	/// Each frame, passes pkAttackKeyframe to the AI's normal-attack pause.
	/// </summary>
	void UpdatePKModeTutorial() {
		PKAIControl.Instance.aiAction.PauseNormalAttack(pkAttackKeyframe);
	}

	public void HidePKTutorialUI() {
		if(GameControl.instance.isPKMode && isTutorial) {
			pkType = PKTutorialType.None;
			PKGameRunPanel.instance.m_teachUI.init();
		}
		
	}

	bool CheckEnemysRecycle()
	{
		Enemy enemy = null; 
		for (int i = 0; i < EnemyManager.instance.enemyList.Count; i++) {
			enemy = EnemyManager.instance.enemyList[i] as Enemy;
			if (enemy != null) {
				if (enemy.IsTutorialEnemy()) {
					return false;
				}
			}
		}

		return true;
	}

	public bool IsTutorial {
		get {
			if (isSkip)
				return false;
			// The stored flags default to 1, which means not yet completed. PK mode on IPTV falls
			// through to the level-mode rule, which needs level 1.
			if(GameControl.instance.isPKMode && !GameHelper.IsIPTV) {
				return PlayerPrefs.GetInt("IsPKTutorial", 1) == 1;
			} else{
				return (LevelModelManager.Instance.levelID == 1) && PlayerPrefs.GetInt ("IsTutorial", 1) == 1;
			}
		}
		// PK mode on IPTV stores nothing, which matches the getter never reading the PK flag
		// there.
		set {
			if(GameControl.instance.isPKMode) {
				if(!GameHelper.IsIPTV) {
					PlayerPrefs.SetInt("IsPKTutorial", value ? 1 : 0);
				}
			} else{
				PlayerPrefs.SetInt("IsTutorial", value ? 1 : 0);
			}
			
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Works only in level mode, and only for the first press of the current step.
	/// </summary>
	public void SetButtonPressed()
	{
		if(!GameControl.instance.isPKMode && isTutorial && curState == State_None && curTeach != null)
		{
			curState = State_Pressed;
			if (GameRunUI.instance != null) GameRunUI.instance.m_teachUI.Hide ();
		}
	}
	
	public void AttacksEnd(bool attackEnd)
	{
		if(IsTeaching(GameRunTeachingUI.TypeTeaching.Attacks))
		{
			if(attackEnd)
			{
				attacksEnd = true;
			}
		}
	}

	/// <summary>
	/// Moves curTeach forward. A Jump step is shown directly and returns false, so ShowTutorial
	/// goes on to EndTutorial.
	/// </summary>
	bool HasNextTutorial()
	{
		if(teachIndex < teaches.Length)
		{
			curTeach = teaches[teachIndex++];
			if(curTeach.type == GameRunTeachingUI.TypeTeaching.Jump)
			{
				GameRunUI.instance.m_teachUI.ShowTeching (curTeach);
				return false;
			}
			
			return true;
		}
		
		return false;
	}

	public void ShowTutorial()
	{
		if(!GameControl.instance.isPKMode && GameHelper.isGame && isTutorial)
		{
			if(HasNextTutorial())
			{
				startPos = PlayerControl.Instance.trans.position;
				curState = State_None;
				PlayerControl.Instance.holdKeyType = HoldDirKey.None;

				// Attack-combo and skill steps freeze input and spawn their enemy sets. The prompt
				// appears later, from UpdateLevelModeTutorial. All other steps show the prompt at
				// once.
				if(curTeach.type == GameRunTeachingUI.TypeTeaching.Attacks)
				{
					attacksEnd = false;
					curTime = 0;
					PlayerControl.Instance.EnableInput = false;
					PlayerControl.Instance.StandEvent();

					enemys = new Enemy[attackEnemyData.Length];
					for (int i = 0; i < attackEnemyData.Length; i++) {
						 enemys[i] = CreateEnemy (attackEnemyData [i]);
				   }
				}
				else if(curTeach.type == GameRunTeachingUI.TypeTeaching.Skill)
				{
					curTime = 0;
					PlayerControl.Instance.EnableInput = false;
					PlayerControl.Instance.StandEvent();

					enemys = new Enemy[skillEnemyData.Length];
					for (int i = 0; i < skillEnemyData.Length; i++) {
						enemys[i] = CreateEnemy (skillEnemyData [i]);
					}
				}
				else
				{
					GameRunUI.instance.m_teachUI.ShowTeching (curTeach);
				}
			}
			else
			{
				EndTutorial();
			}
		}
	}

	public bool IsTeaching(GameRunTeachingUI.TypeTeaching type)
	{
		if(!GameControl.instance.isPKMode && isTutorial && curTeach.type == type)
		{
			// For press-driven steps, the step counts as active only until its press has been
			// taken. Distance and combo steps stay active until they advance.
			if(type == GameRunTeachingUI.TypeTeaching.Common
				|| type == GameRunTeachingUI.TypeTeaching.Skill)
				return curState == State_None;
			else if((type == GameRunTeachingUI.TypeTeaching.Attack
				|| type == GameRunTeachingUI.TypeTeaching.Defend)
				&& curTeach.distance <= 0)
				return curState == State_None;
			
			return true;
		}
		
		return false;
	}

	public bool IsTeachingSkill()
	{
		return !GameControl.instance.isPKMode && isTutorial && curTeach.type == GameRunTeachingUI.TypeTeaching.Skill;
	}
	
	/// <summary>
	/// Outside a tutorial every button is allowed. During one, only the button for the current step
	/// is allowed.
	/// </summary>
	public bool CanPressedButton(GameRunTeachingUI.TypeTeaching type)
	{
		return !isTutorial || IsTeaching(type);
	}

	public void HideTeachUI()
	{
		if(GameHelper.isGame && !GameControl.instance.isPKMode)
		{
			GameRunUI.instance.m_teachUI.Hide ();
		}
	}

	/// <summary>
	/// Saves completion, hides the prompt and starts the level story. The story flag is cleared
	/// even when the game is not running.
	/// </summary>
	public void EndTutorial()
	{
		if(!GameControl.instance.isPKMode)
		{
			if(GameHelper.isGame)
			{
				isTutorial = false;
				IsTutorial = false;
				GameRunUI.instance.m_teachUI.Hide ();
				LevelModelManager.Instance.ShowLevelStory ();
			}

			GameDataManager.setVal(G_DataType.isInStory, 0);
		}
	}

	public Enemy CreateEnemy(TutorialEnemyData data)
	{
		var obj = SpawnManager.Instance.GetSpawnObject (SpawnType.小怪, data.enemyID);
		// A missing pool entry is logged and null is returned. Callers store that null in enemys.
		if (obj == null)
			Debug.LogError ("怪物" + data.enemyID + "不存在");
		else {
			obj.transform.parent = transform;
			obj.transform.position = PlayerControl.Instance.GetPlayerOffset(data.offset);
			obj.transform.rotation = Quaternion.identity;
			// isDirLeft mirrors the enemy by flipping its z scale.
			obj.transform.localScale = data.isDirLeft ? new Vector3(1, 1, -1) : Vector3.one;

			var enemy = obj.GetComponent<Enemy>();
			enemy.InitTutorial (data.enemyID, data.actionID);
			enemy.Init (null, null, null, true);
			// During a skill step, the field is activated even when no ground field is active.
			if (GroundManager.instance.hasFieldActive || instance.IsTeachingSkill ()) {
				enemy.FieldActive ();
			}
			obj.SetActive (true);
			EnemyManager.instance.AddEnemy (enemy);
			return enemy;
		}

		return null;
	}
}

[System.Serializable]
public class TutorialEnemyData{
	public int enemyID;
	public int actionID;
	public Vector3 offset;
	public bool isDirLeft;
}
