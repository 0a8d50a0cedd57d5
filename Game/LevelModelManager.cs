/*
 * Sets up and runs one level's goal and its ending. Initialize takes the level record from the
 * ModelLevelData XML (outside the game or in PK mode) or from ModelLevelManager. It parses the
 * target IDs, applies the camera setting, and creates hidden opening or enter-scene objects, plus
 * a hidden protected NPC on defend levels. During play, SetEnemyProgress counts kills on enemy
 * levels, and Update runs the countdown on time levels once StartCountdown has been called; both
 * write the score to GameDataManager. LevelComplete sets isLevelFinish, waits for both reward
 * boxes, collects pickups, stops the player and plays the success camera path, then pauses and
 * shows the tip UI.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using MH;
using MH.ObjView;

/// <summary>
/// 关卡模式
/// </summary>
public class LevelModelManager : MonoBehaviour {
	/// <summary>
	/// Set by Awake to the most recently woken instance; IsProtectedNpcExist reads protectTrans
	/// through it.
	/// </summary>
	public static LevelModelManager Instance;

	public int wingPushLevelID = 3;
    /// <summary>
    /// Seconds of Running state waited after both reward boxes finish, before pickups are collected
    /// automatically.
    /// </summary>
    public float waitTime = 3.0f;
    /// <summary>
    /// Delay step handed to RemoveAllPickup: the i-th pickup in its order waits i times this value.
    /// </summary>
    public float autoPickupInterval = 0.02f;
    /// <summary>
    /// Seconds of Running state waited after auto pickup starts, before the level-complete state is
    /// set.
    /// </summary>
    public float autoPickupWaitTime = 1.0f;
    
    public void Awake()
    {
        Instance = this;
    }

	/// <summary>
	/// Chosen from the record's levelType; it decides whether kills, the countdown or the protected
	/// NPC drive the level.
	/// </summary>
	LevelType type;
	[HideInInspector] public int levelID;
	/// <summary>
	/// Parsed from the comma-separated levelTargetID, e.g. "12,15" gives {12, 15}; an entry of 0
	/// lets any enemy count in SetEnemyProgress.
	/// </summary>
	[HideInInspector] public int[] targetID;
	/// <summary>
	/// Full time limit in seconds; the countdown starts here, and Resurrection never raises the
	/// remaining time above it.
	/// </summary>
	float limitTime;
	[HideInInspector] public float enemyBloodMultiple = 1;					//敌人血量系数
	[HideInInspector] public float enemyAttackMultiple = 1;				//敌人攻击系数

	[HideInInspector] public bool isStartPetPush = false;
	[HideInInspector] public Vector3 petPos = Vector3.zero;
  	[HideInInspector] public bool isLevelFinish = false;
	[HideInInspector] public bool isEnterSceneFinish = false;
    public Transform successTarget;
    public CameraSplineData successSplineData;
    [HideInInspector] public GameObject openning;
    [HideInInspector] public GameObject enterScene;
    [HideInInspector] public Transform protectTrans;
    ProtectedNpc protectedNpc;
    [HideInInspector] public bool hasProtectedNpc = false;
	[HideInInspector] public bool isTrainCG = false;
	int curTargetCount;
	/// <summary>
	/// Last whole second shown, so ShowCountDown is called only when the rounded-up remaining time
	/// changes.
	/// </summary>
	int preLimitTime;
	/// <summary>
	/// Remaining time in seconds, with its fraction; Update lowers it and Resurrection raises it.
	/// </summary>
	float curLimitTime;
	/// <summary>
	/// Update does not tick the countdown until StartCountdown sets this.
	/// </summary>
	bool startCountdown;

	public void Initialize()
	{
        HowinLog.Log("LeveModelManager is Init",!GameHelper.isGame,ModelLevelManager.instance);
		ModelLevelMessage msg = null;
		// In the editor or in PK mode, the record is found by a linear search of the XML for
		// GameControl's levelId, and the first match wins.
		if(!GameHelper.isGame || GameControl.instance.isPKMode)
		{
			levelID = GameControl.instance.levelId;
			ModelLevelMessage[] data = XMLReader<ModelLevelMessage[]>.ImportXMLDataInPlayingMode("data/ModelLevelData");
			for(int i = 0; i < data.Length; i++)
			{
				if(data[i].levelID == levelID)
				{
					msg = data[i];
					break;
				}
			}
			type  = (LevelType)msg.levelType;
			// int.Parse throws on any entry that is not an integer, including the empty entry left
			// by a trailing comma.
			string[] temp = msg.levelTargetID.Split(',');
			targetID = new int[temp.Length];
			for(int i = 0; i < temp.Length; i++)
			{
				targetID[i] = int.Parse(temp[i]);
			}
			limitTime = msg.limitTime;
			// AdjustCamera also calls CameraFollow.Init, even when no camera entry matches.
			AdjustCamera(msg.cameraID);
		}
		else if(ModelLevelManager.instance != null)
		{
			msg = ModelLevelManager.instance.getModelLevelMessage();
			type  = (LevelType)msg.levelType;
			AdjustCamera(msg.cameraID);
			levelID  = msg.levelID;
			string[] temp = msg.levelTargetID.Split(',');
			targetID = new int[temp.Length];
			for(int i = 0; i < temp.Length; i++)
			{
				targetID[i] = int.Parse(temp[i]);
			}
			limitTime = msg.limitTime;
		}
		else
		{
			// With no source for the record, Update stops running, but the rest of Initialize
			// still runs with type, targetID and limitTime left at their current values.
			this.enabled = false;
		}
        // The level's goal, against which the result's stars are graded (ModelLevelMessage.getResultStarNums):
        // the kills asked for, the time limit (the score is the time left), or the protected NPC's blood.
        if (msg != null)
            GameDataManager.setVal(G_DataType.LEVEL_TARGET, type == LevelType.Time ? msg.limitTime : msg.minNumber);
        // Level 1 gets the opening object and every other level the enter-scene object; both start
        // inactive.
        if (levelID == 1)
        {
            openning = Instantiate(Resources.Load<GameObject>("Open_scene/open"));
            openning.SetActive(false);
        }
		else
		{
			enterScene = Instantiate(Resources.Load<GameObject>("Open_scene/goscene"));
			enterScene.SetActive(false);
		}
		curTargetCount  = 0;
		isLevelFinish = false;
        startCountdown = false;
        // Rounded up so the first display is a whole second, e.g. a limit of 30.5 shows 31.
        preLimitTime = Mathf.CeilToInt(limitTime);
        curLimitTime = limitTime;
        // Outside the game the multipliers keep their current values, 1 unless something set them.
        if (GameHelper.isGame)
        {
            enemyBloodMultiple = GameRunUI.getCoefficientEnemyBlood();
            enemyAttackMultiple = GameRunUI.getCoefficientEnemyAttack();
        }

		// The NPC is created hidden; OnCreateProtectedNpc later places and shows it. If the prefab
		// is missing, protectTrans stays null and that method does nothing.
		if (type == LevelType.Defend)
		{
            GameObject pn = Resources.Load<GameObject>("Open_scene/ProtectedNpc");
			if (pn)
			{
				protectTrans = Instantiate(pn).transform;
                protectedNpc = protectTrans.GetComponent<ProtectedNpc>();
				protectTrans.gameObject.SetActive(false);
			}
        }
	}
	public void ShowLevelStory()
	{
		// Nothing happens without the run UI; otherwise input stays off until the story callback
		// shows the target panel.
		if(GameRunUI.instance)
		{
            PlayerControl.Instance.EnableInput = false;
            UISpeak.ShowStory(levelID, (bool isSpeak) => {
				GameRunUI.instance.ShowTargetPanel(true);
                PlayerControl.Instance.EnableInput = true;
            }, null);
		}
	}

	void AdjustCamera(int cameraId)
	{
		// Reads the CameraAdjust XML on every call and copies the entry matching cameraId onto
		// CameraFollow before initializing it.
		CameraAdjustData cameraMessage = GetCurrentCameraData(XMLReader<CameraAdjustData[]>.ImportXMLDataInPlayingMode("data/CameraAdjust"),cameraId);
		if (cameraMessage != null)
		{
			cameraMessage.Deserialize (CameraFollow.Instance);
		}
		CameraFollow.Instance.Init ();
	}
    /// <summary>
    /// Returns the first entry with the given id; if none matches it logs an error and returns
    /// null, while null data returns null without a log.
    /// </summary>
    CameraAdjustData GetCurrentCameraData(CameraAdjustData[] data,int id)
    {
        if (data == null) return null;
        for (int k = 0; k < data.Length; k++)
        {
            if (data[k].id == id)
                return data[k];
        }
		HowinLog.Error( "CameraID=" + id + "未找到");
        return null;
    }

	//是否是防守模式
	public bool IsDefendLevel()
	{
		return type == LevelType.Defend;
	}
    //是否有被保护对象
    public bool IsProtectedNpcExist()
    {
		// True only on a defend level whose NPC object exists and is active and has been set up by
		// OnCreateProtectedNpc.
		return IsDefendLevel() && Instance.protectTrans && Instance.protectTrans.gameObject.activeSelf && hasProtectedNpc;
    }

	/// <summary>
	/// Enemy levels only. Each call adds at most one: the loop stops at the first entry that is 0
	/// or equals enemyID. With targets {5, 8}, enemy 8 adds one and enemy 3 adds nothing, but the
	/// score is written either way.
	/// </summary>
	public void SetEnemyProgress(int enemyID)
	{
        if (type == LevelType.Enemy)
        {
            for (int i = 0; i < targetID.Length; i++)
            {
                if (targetID[i] == 0)
                {
                    curTargetCount += 1;
                    break;
                }
                else if (targetID[i] == enemyID)
                {
                    curTargetCount += 1;
                    break;
                }
                
            }
            GameDataManager.setVal(G_DataType.BASIC_SCORE, curTargetCount);
            if (GameHelper.isGame)
            {
                GameRunUI.instance.m_targetUI.SetTarget(curTargetCount);
            }
        }
	}

	void Update () 
	{
		// The countdown ticks only while the game is Running and the level is unfinished. It also
		// holds still while the player isPush is set or the obstacle camera is active.
		if (Master.GameState == GameState.Running && !isLevelFinish)
		{
            if (type == LevelType.Time && startCountdown && !PlayerControl.Instance.isPush && !CameraFollow.Instance.m_isObstacleCamera)
            {
                if (curLimitTime > 0)
                {
                    curLimitTime -= Time.deltaTime;

                    // At zero the time is clamped and PlayerDead starts. The curLimitTime > 0 test
                    // then stops further ticks, so the coroutine starts once per expiry.
                    if (curLimitTime <= 0)
                    {
                        curLimitTime = 0;
                        StartCoroutine("PlayerDead");
                    }
                    // Whole seconds left, rounded up, so 2.3 gives 3. The score is written every
                    // frame, but the display changes only on a new second, and only when the run
                    // UI exists.
                    int temp = Mathf.CeilToInt(curLimitTime);
                    GameDataManager.setVal(G_DataType.BASIC_SCORE, temp);
                    if(preLimitTime != temp)
                    {
                        if(GameRunUI.instance)
                        {
                            GameRunUI.instance.ShowCountDown(temp);
                            preLimitTime = temp;
                        }
                    }
                }
            }
		}
	}

    IEnumerator PlayerDead()
    {
        // Waits one frame at a time until the player's action state allows death, then kills the
        // player.
        while (!PlayerControl.Instance.playerAction.IsPlayerCanDead())
        {
            yield return 1;
        }
        PlayerControl.Instance.OnDead();
    }

	public void StartCountdown()
	{
        // Only time levels respond; the score and the display start at the rounded-up full limit.
        if (type == LevelType.Time)
        {
            startCountdown = true;
            GameDataManager.setVal(G_DataType.BASIC_SCORE, preLimitTime);
            if(GameRunUI.instance)
            {
                GameRunUI.instance.ShowCountDown(preLimitTime);
            }
        }
	}

    public void Resurrection()
    {
		if (type == LevelType.Time)
		{
			// Adds half the limit, capped at the full limit: with a limit of 60, 5 seconds left
			// becomes 35, and 40 left becomes 60 rather than 70. After an expiry this takes 0 to
			// 30, so Update ticks again.
			curLimitTime = Mathf.Clamp(curLimitTime + limitTime * 0.5f,0,limitTime);
			preLimitTime = Mathf.CeilToInt(curLimitTime);
			if(GameRunUI.instance) GameRunUI.instance.ShowCountDown(preLimitTime);
		}
        else if (IsProtectedNpcExist())
        {
            protectedNpc.Resurrection();
        }
    }

    public void OnCreateProtectedNpc(Transform target, int hp, int defend)
    {
        // Shows the NPC with the pose and scale of target and initializes its health and defence;
        // it does nothing if Initialize created no NPC.
        if (protectTrans)
        {
            protectTrans.gameObject.SetActive(true);
            protectTrans.position = target.position;
            protectTrans.rotation = target.rotation;
            protectTrans.localScale = target.localScale;
            protectedNpc.Init(hp, defend);
            hasProtectedNpc = true;
        }
    }

    public void OnProtectedNpcHurt(int damage)
    {
        // Forwards damage to the NPC component, which exists only on defend levels whose prefab
        // loaded.
        protectedNpc.OnHurt(damage);
    }
/***关卡完成***/
    public void UpdateRewardBox()
    {
        // After the level finishes, a touch that has just begun is raycast up to 100 units from
        // the first camera against the Look layer, and a reward box it hits is hit immediately.
        if (isLevelFinish && Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                RaycastHit hit = new RaycastHit();
                if (Physics.Raycast(CameraFollow.Instance.cam[0].ScreenPointToRay(touch.position), out hit, 100, 1 << LayerMask.NameToLayer("Look")))
                {
                    GameLevelReward reward = hit.collider.GetComponent<GameLevelReward>();
                    if (reward != null)
                    {
                        reward.OnHurtImmediate();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Assigned in LevelCompleteCoroutine, so they are null before the level ends and the hit
    /// methods skip them.
    /// </summary>
    GameLevelReward goldReward;
    GameLevelReward cuprumReward;
    /// <summary>
    /// Set by the two box coroutines; LevelCompleteCoroutine waits until both are true.
    /// </summary>
    bool isGoldFinish = false;
    bool isCuprumFinish = false;
    public void OnRewardBoxHurt(PlayerAttackData data)
    {
        if (isLevelFinish)
        {
            // The attack is compared with each box as a span along z. Facing right it covers
            // position+min to position+max, and facing left position−max to position−min. Example:
            // player at z 0 facing right with min 1 and max 3 covers [1, 3]; a box at z 4 of size
            // 2 covers [3, 5]; they touch at 3, so the box is hurt.
            float playAttackStartPosZ = (PlayerControl.Instance.trans.position + Vector3.forward * (PlayerControl.Instance.IsDirectLeft() ? -data.maxAttackDistance : data.minAttackDistance)).z;
            float playerAttackEndPosZ = (PlayerControl.Instance.trans.position + Vector3.forward * (PlayerControl.Instance.IsDirectLeft() ? -data.minAttackDistance : data.maxAttackDistance)).z;
            float rewardStartPosZ;
            float rewardEndPosZ;
            if (goldReward)
            {
                rewardStartPosZ = (goldReward.transform.position + Vector3.forward * (-goldReward.size / 2)).z;
                rewardEndPosZ = (goldReward.transform.position + Vector3.forward * (goldReward.size / 2)).z;
                if (playerAttackEndPosZ >= rewardStartPosZ && playAttackStartPosZ <= rewardEndPosZ)
                {
                    goldReward.OnHurt();
                }
            }
            if (cuprumReward)
            {
                rewardStartPosZ = (cuprumReward.transform.position + Vector3.forward * (-cuprumReward.size / 2)).z;
                rewardEndPosZ = (cuprumReward.transform.position + Vector3.forward * (cuprumReward.size / 2)).z;
                if (playerAttackEndPosZ >= rewardStartPosZ && playAttackStartPosZ <= rewardEndPosZ)
                {
                    cuprumReward.OnHurt();
                }
            }
        }
    }

    public void InitRewardBoxHurt()
    {
        // Clears the hurt flag on whichever boxes exist, so each can take a hit again.
        if (goldReward)
        {
            goldReward.IsHurt = false;
        }
        if (cuprumReward)
        {
            cuprumReward.IsHurt = false;
        }
    }

    public void LevelComplete()
    {
        StartCoroutine("LevelCompleteCoroutine");
    }

    IEnumerator LevelCompleteCoroutine()
    {
        // Set first, so Update stops the countdown and kill counting, and the reward box input
        // methods begin to respond.
        isLevelFinish = true;

        CameraFollow.Instance.UpdateScreenSide();

        SpawnManager.Instance.goldRewardBox.SetActive(true);
        goldReward = SpawnManager.Instance.goldRewardBox.GetComponent<GameLevelReward>();

        // Random.Range with integers excludes the upper bound, so this is 0 or 1 at even odds, and
        // the copper box takes the other side.
        bool isGoldLeftSide = Random.Range(0, 2) == 0;
        goldReward.Init(isGoldLeftSide);

        SpawnManager.Instance.cuprumRewardBox.SetActive(true);
        cuprumReward = SpawnManager.Instance.cuprumRewardBox.GetComponent<GameLevelReward>();

        bool isCuprumLeftSide = !isGoldLeftSide;
        cuprumReward.Init(isCuprumLeftSide);

        isCuprumFinish = false;
        isGoldFinish = false;

        StartCoroutine("OnUpdateGoldBox");
        StartCoroutine("OnUpdateCuprumBox");

        while (!isGoldFinish || !isCuprumFinish)
        {
            yield return 1;
        }
        float goalTimer = 0;
        // This timer and the one below advance only in Running state, so pausing lengthens the
        // wait.
        while (goalTimer < waitTime)
        {
			if(Master.GameState == GameState.Running)
				goalTimer += Time.deltaTime;
            yield return 1;
        }
        // Starts staggered automatic pickup, farthest from the player first, before the final
        // teardown removes what is left.
        LostItemManager.instance.RemoveAllPickup(autoPickupInterval);
        float countTimer = 0;
        while (countTimer < autoPickupWaitTime)
        {
			if(Master.GameState == GameState.Running)
			{
				countTimer += Time.deltaTime;
			}
            yield return 1;
        }
        // Teardown: freeze the player, switch to the LevelComplete state, stop effects, clear
        // remaining items, hide both boxes and clear skills.
        PlayerControl.Instance.EnableInput = false;
        PlayerControl.Instance.playerAction.SetState(PlayerAction.ActionState.Stand);
        Master.GameState = GameState.LevelComplete;
        PlayerEffect.instance.StopAllEffects();
        PlayerControl.Instance.StopAttackDefendEffect();
        PlayerControl.Instance.TurnRight();
        CameraFollow.Instance.StopSmoothCameraShake();
        LostItemManager.instance.RemoveAllProps();
        LostItemManager.instance.RemoveAllPickupImmediate();
        SpawnManager.Instance.goldRewardBox.SetActive(false);
        SpawnManager.Instance.cuprumRewardBox.SetActive(false);
        SkillManage.instance.ClearSkill();
        OnLevelCompleteEvent();
    }

    IEnumerator OnUpdateCuprumBox()
    {
        // Calls the box's OnUpdate once per frame until it reports done.
        while (!cuprumReward.OnUpdate())
        {
            yield return 1;
        }
        isCuprumFinish = true;
    }

    IEnumerator OnUpdateGoldBox()
    {
        while (!goldReward.OnUpdate())
        {
            yield return 1;
        }
        isGoldFinish = true;
    }

    void OnLevelCompleteEvent()
    {
        // Hides the run UI and hands over to the success camera sequence.
        if(GameRunUI.instance)
        {
            GameRunUI.instance.SetActive(false);
        }
        StartCoroutine("ShowGameFinishDelay");

    }

    IEnumerator ShowGameFinishDelay()
    {
        float timer = 0;
        bool isDirectLeft = PlayerControl.Instance.IsDirectLeft();
        // The camera moves along the success spline for its duration while its rotation blends
        // from the current one to successTarget's. The timer is clamped so the last frame lands
        // exactly at the end of the path.
        Quaternion originalQuat = CameraFollow.Instance.cam[0].transform.rotation;
        CameraFollow.Instance.SetupSplineInterpolator(successSplineData, successTarget.position);
		GameEventDispatcher.dispatcherEvent(PlayerControl.Instance.characterModelCtrl,new PlayerAnimatorEvent(PlayerAnimatorEventType.Success,0,0));
        while (timer < successSplineData.duration)
        {
            timer += Time.deltaTime;
            if (timer > successSplineData.duration)
            {
                timer = successSplineData.duration;
            }
            CameraFollow.Instance.cam[0].transform.position = CameraFollow.Instance.GetCameraCurvePos(timer);
            CameraFollow.Instance.cam[0].transform.rotation = Quaternion.Lerp(originalQuat, successTarget.rotation, timer / successSplineData.duration);
            yield return 1;
        }
        // After the camera move, waits for the character's last animator state to finish before
        // pausing.
        while(!PlayerControl.Instance.characterModelCtrl.aniControl.CheckAnimatorLastStateFinished())
        {
            yield return 1;
        }

        Master.GameState = GameState.Pause;
        // Raises the second camera's depth to 20 so it draws above the others while the tip UI is
        // shown.
        CameraFollow.Instance.cam[1].depth = 20;
        if (GameRunUI.instance) LTUIInterface.instance.ShowTipUI(true);
        else Debug.LogError("任务完成: 成功!");

    }
}
