/*
 * Sets up a level scene and runs its loading as a chain of callbacks: Start loads assets,
 * onRoadLoaded initializes the spawn manager, onSpawnLoaded initializes the ground and the
 * player's ships, and onPlayerCreated configures the PK opponent and starts the StartCG coroutine.
 * Awake publishes the static instance and seeds the level loadout. When GameHelper.isGame is
 * false, it writes the inspector ids into GameDataManager. When it is true and PK mode is on, it
 * reads the opponent's setup from DataSaveManger. Pause and Resume freeze and restore the
 * animators of the player, wing, pets and enemies, and StartSlow and RestoreTimeScale handle the
 * end-of-PK slow motion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameControl : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so another script reading it in its own Awake may see null, depending on
	/// script execution order.
	/// </summary>
	public static GameControl instance;



    public GroundManager groundManger;
    public AssetManager assetManager;
    public TutorialManager tutorialManager;
    public SpawnManager spawnManager;
    public StartCGCtrl startCGCtrl;
    public PlayerControl playerControl;
    public ShipsControl shipsControl;

    public int weaponId = 1;
    public int playerId;
    public int petId;
    /// <summary>
    /// Defaults to -1 and is overwritten in Awake only on the PK branch with GameHelper.isGame
    /// true.
    /// </summary>
    public int PKAIPetID = -1;
    public int levelId;

    [HowinInspectorLabel("PK模式")]
    public bool isPKMode = false;
    public int PKAIID = 0;
    public int PKWeaponId = 0;
    public bool PKAI_HasWing = false;
    public bool PKAI_HasSkin = false;

    [HideInInspector]
    public bool PKEND = false;
    [HowinInspectorLabel("看观众的摄像机")]
    public Transform PKAudienceCameraTrans;

    [HowinInspectorLabel("PK小技能音效名")]
	public string PKSpecialAttackMusicName;

    [HowinInspectorLabel("PK翻滚CD时长")]
    public float PKRollDelay = 5f;
    [HowinInspectorLabel("PK防御力转换防御百分比系数")]
    public float PKDefendTransValue = 20933.33f;

    [HowinInspectorLabel("PK开场白屏时间")]
    public float PKShowWhiteTime = 0.9f;
    [HowinInspectorLabel("PK开场白屏持续时间")]
    public float PKWhiteEffectTime = 0.5f;

    [HideInInspector]
    public Camera uicamera;

    [HideInInspector]
    public bool isStopPKAISkill = false;
    void Awake()
    {
        instance = this;
        GameDataManager.Initialize();
        GameDataManager.ResetInGame();
        if (!GameHelper.isGame)
        {
            // The role id is stored with Constant.ROLE_ID_FIX added. ShipsControl.createPlayer
            // accepts ids both below and above that offset.
            GameDataManager.setVal(G_DataType.LEVEL_PLAYER, Constant.ROLE_ID_FIX + this.playerId);
            GameDataManager.setVal(G_DataType.LEVEL_PET, this.petId);
            GameDataManager.setVal(G_DataType.LEVEL_WEAPON, this.weaponId);
        }
        else
        {
            if (isPKMode)
            {
                playerId = GameDataManager.getCurrentRoleIndex();
                PKAIID = DataSaveManger.instance.GetVal(GameData_Type.PKAIID);
                PKAIPetID = DataSaveManger.instance.GetVal(GameData_Type.PKAIEquipPetID);
                // The saved weapon index is shifted up by one, so a saved 0 becomes PKWeaponId 1.
                PKWeaponId = DataSaveManger.instance.GetVal(GameData_Type.PKAIWeaponID) + 1;
                PKAI_HasWing = DataSaveManger.instance.GetVal(GameData_Type.PKAIHasWing) == 1 ? true : false;
                PKAI_HasSkin = DataSaveManger.instance.GetVal(GameData_Type.PKAIColour) == 1 ? true : false;
                // Needs PKAIControl.Instance to exist already during this Awake, because the saved
                // HP is written straight into it.
                PKAIControl.Instance.HP = DataSaveManger.instance.GetVal(GameData_Type.PKAIBlood);
                // Looks up the object by the name "UICamera". ShowGameUI later disables this
                // camera in PK mode.
                uicamera = GameObject.Find("UICamera").GetComponent<Camera>();
            }
        }
    }

    void Start()
    {
        if (LTUIInterface.instance!=null)
            LTUIInterface.instance.SetUIInterface(new RowingUIGameInterface());
        tutorialManager = TutorialManager.instance;
        groundManger = GroundManager.instance;
        spawnManager = SpawnManager.Instance;
        assetManager = AssetManager.instance;
        if (DataController.instance)
            DataController.instance.initGameData();
        LevelModelManager.Instance.Initialize();

        if (groundManger != null)
            groundManger.InitLevelModel(LevelModelManager.Instance.levelID);
        // Starts the load chain. Nothing after this line waits for it, so the remaining Start
        // steps run before the assets finish loading.
        assetManager.LoadAsset(new OnAssetLoaded(onRoadLoaded));

        playerControl = PlayerControl.Instance;
        // The state becomes Running in StartCG only when there is no startCGCtrl. Otherwise the CG
        // path has to advance it.
        Master.GameState = GameState.Start;
        // Cleared on every scene start so a previous PK result does not carry over.
        PKEND = false;
        CameraFollow.Instance.SetSmoothCameraShakeOrigianlPos();
        if (isPKMode)
        {
            // Invoke resolves the method by its string name, so renaming ShowWhiteEffect silently
            // breaks the white flash.
            Invoke("ShowWhiteEffect",PKShowWhiteTime);
        }
    }

    public void ShowWhiteEffect()
    {
        CameraFollow.Instance.ShowWhiteEffect(PKWhiteEffectTime);
    }

    private void onRoadLoaded()
    {
        // Second link of the chain: onSpawnLoaded runs once the spawn manager reports its scene
        // assets as loaded.
        spawnManager.Init(new SpawnManager.LoadSceneAssetCallback(onSpawnLoaded));
    }

    private void onSpawnLoaded()
    {
        HowinLog.Log("OnSpawnLoaded");
        if (groundManger != null)
            groundManger.Initialize();
        if (isPKMode)
        {
            if (GameHelper.isGame)
            {
                // Tells the PK loading panel to finish only when the spawn assets are in, which is
                // before the player model is built.
                PKLoadingPanel.LoadFinish();
            }
        }
        if (PlayerControl.Instance != null)
            PlayerControl.Instance.shipsContrl.Init(new ShipsControl.OnPlayerInitCallback(onPlayerCreated));
    }

    void onPlayerCreated()
    {
        HowinLog.Log("onPlayerCreateCallback.");
        // Marks loading as complete once the player exists, whatever value the asset loader had
        // reached.
        AssetManager.instance.loadedAssetPercent = 1;
        if (isPKMode)
        {
            if (PKAIControl.Instance != null)
            {
                PKAIControl.Instance.init(PKAIID,PKWeaponId,PKAI_HasWing,PKAI_HasSkin,PKAIPetID);
                if (PKAIGroupManager.instance != null)
                {
                    // The opponent's tuning is chosen by the current challenge enemy rank and is
                    // applied after init, so it can override what init set.
                    PKAIConfig config = PKAIGroupManager.instance.GetPKAIConfig(ChallengeManager.EnemyRank.rankEnum);
                    PKAIControl.Instance.SetConfig(config);
                }
            }
        }
        // Unloads resources left unreferenced by the load steps above, then collects garbage
        // before the intro starts.
        Resources.UnloadUnusedAssets();
        DataController.GCCollect();
        // Started by string name, so the coroutine must keep the name StartCG.
        StartCoroutine("StartCG");
    }

    private void onShipInit()
    {
        HowinLog.Log("onShipInit");
       
    }

    private IEnumerator StartCG()
    {

        if (startCGCtrl != null)
            startCGCtrl.MovePlayer();
        // Yielding a plain value waits one frame. This lets MovePlayer take effect before the
        // loading panel is hidden.
        yield return 1;
        if (UIManager.instance != null)
        {
            UIManager.instance.HidePanel("LoadGameScenePanel");
        }
        // With a CG controller present, StartGame and the Running state are left to that
        // controller, and this coroutine only handles BGM and the start step.
        if (startCGCtrl != null)
            startCGCtrl.StartCG();
        else
        {
            StartGame();
            Master.GameState = GameState.Running;
        }
        if(MusicManager.instance!=null)
        {
            MusicManager.instance.PlayGameBGM();
        }
        DevieceLogManager.instance.SendStartGameStep();
    }
    public void StartGame()
    {
        HowinLog.Log("GameContrl__StartGame");
        ItemDropMgr.LevelInit();
    }
    /// <summary>
    /// Shows the normal run UI only outside PK mode. The tutorial and prop buttons are set up in
    /// both modes, picking the PK panel or GameRunUI by mode.
    /// </summary>
    public void ShowGameUI()
    {
        if (UIManager.instance != null)
        {
            if (isPKMode)
            {
            }
            else
                GameRunUI.Show();
            tutorialManager.InitLevelModeTutorial();
            tutorialManager.ShowTutorial();
            if (GameHelper.HasAdType(1))
            {
                if (isPKMode)
                {
                    PKGameRunPanel.instance.ShowPropButtons();
                }
                else
                    GameRunUI.instance.ShowPropButtons();
            }
            if(isPKMode)
            {
                // Hides the UI camera during PK so the scene is rendered without that UI layer.
                uicamera.enabled = false;
            }
        }
    }

    void PassiveSkill()
    {
        int PassiveSkillID = GameRunUI.getPassiveSkillID();
        if (PassiveSkillID > 0)
        {
        }
    }

    public void OnModelLevelComplete(object obj, GameEvent evt)
    {
    }
    /// <summary>
    /// In PK mode the player's pet animator is reached through pkPetCtrl and the opponent's through
    /// PKAIControl. Otherwise the player's pet is the PetControl singleton. This matches how
    /// ShipsControl.createPet assigns pet controllers.
    /// </summary>
    public void Pause()
    {
        playerControl.characterModelCtrl.aniControl.GamePauseAnimator();
        playerControl.PauseEndSkillCameraAni();
        // The wing is paused only while it exists and is shown, so a hidden wing keeps its
        // animator state.
        if (playerControl.characterModelCtrl.wingControl != null && playerControl.characterModelCtrl.CheckWingShow())
        {
            playerControl.characterModelCtrl.wingControl.GamePauseAnimator();
        }
        if (isPKMode)
        {
            if (playerControl.shipsContrl.isHavePet)
            {
                playerControl.pkPetCtrl.petModelCtrl.aniControl.GamePauseAnimator();
            }
            if (PKAIControl.Instance.isHavePet)
            {
                PKAIControl.Instance.pkPetCtrl.petModelCtrl.aniControl.GamePauseAnimator();
            }
        }
        else
        {
            if (playerControl.shipsContrl.isHavePet)
            {
                PetControl.instance.petModelCtrl.aniControl.GamePauseAnimator();
            }
        }
        EnemyManager.instance.PauseAllEnemys();
    }

    /// <summary>
    /// Mirrors Pause step for step. Any controller added to one should be added to the other, or it
    /// stays frozen or never stops.
    /// </summary>
    public void Resume()
    {
        playerControl.characterModelCtrl.aniControl.GameResumeAnimator();
        playerControl.ResumeEndSkillCameraAni();
        if (playerControl.characterModelCtrl.wingControl != null && playerControl.characterModelCtrl.CheckWingShow())
        {
            playerControl.characterModelCtrl.wingControl.GameResumeAnimator();
        }
        if (isPKMode)
        {
            if (playerControl.shipsContrl.isHavePet)
            {
                playerControl.pkPetCtrl.petModelCtrl.aniControl.GameResumeAnimator();
            }
            if (PKAIControl.Instance.isHavePet)
            {
                PKAIControl.Instance.pkPetCtrl.petModelCtrl.aniControl.GameResumeAnimator();
            }
        }
        else
        {
            if (playerControl.shipsContrl.isHavePet)
            {
                PetControl.instance.petModelCtrl.aniControl.GameResumeAnimator();
            }
        }
        EnemyManager.instance.ResumeAllEnemys();
    }

    /// <summary>
    /// Slows the game to one fifth speed until RestoreTimeScale sets it back to 1. The callback
    /// runs when the PK end camera effect completes.
    /// </summary>
    public void StartSlow()
	{
		Time.timeScale = 0.2f;
        CameraFollow.Instance.ShowPKEndCameraEffect(() =>
          {
              // The player is checked first. The opponent's branch runs only when the player has
              // not won, and if neither has won no state changes.
              if (playerControl.hasWin)
              {
                  if (SkillManage.isSkill())
                  {
                      SkillManage.instance.ClearSkill();
                  }
                  if (playerControl.playerAction.isWinState)
                      playerControl.playerAction.SetState(PlayerAction.ActionState.PKWin);
                  else
                      playerControl.playerAction.SetState(PlayerAction.ActionState.Stand);
              }
              else if (PKAIControl.Instance.hasWin)
              {
                  // Any active skill is cleared through SkillManage in both branches. This covers
                  // the opponent's PK skill as well as the player's.
                  if (PKAIControl.Instance.IsPKSkilling())
                  {
                      SkillManage.instance.ClearSkill();
                  }
                  if (PKAIControl.Instance.isWinState)
                      PKAIControl.Instance.SetState(PKAIState.胜利);
                  else
                      PKAIControl.Instance.SetState(PKAIState.站立);
              }

          });
	}

	public void RestoreTimeScale()
	{
		Time.timeScale = 1f;
	}
}
