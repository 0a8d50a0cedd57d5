/*
 * Runs the player character: it turns held direction keys into PlayerAction states, eases forward
 * movement and keeps the player inside z limits. It also scores damage in normal, PK, skill and
 * bullet hits, and drives the death camera, resurrection, end-skill camera and enemy push pinning.
 * Awake registers the data-change listeners, and Init must run before Update because Init assigns
 * trans, the cached transform that most methods read. Facing is held twice, as turnDir and as the
 * sign of localScale.z, and TurnRound keeps the two paired. curTime is shared by the death camera,
 * which counts it up, and the resurrection camera, which counts it back down. enemyPushState runs
 * 0, 1, 2 and pauses movement while pinned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game;

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the Instance property falls back to the "Player" object only while this is
    /// still null.
    /// </summary>
    static PlayerControl instance;

    public ShipsControl shipsContrl;

    [HideInInspector]
    public PlayerModelController characterModelCtrl;

    [HowinInspectorLabel("后退移动速度")]
    public float defentMoveBackSpeed = 2f;
    [HowinInspectorLabel("终结技前冲速度")]
    public float pkFinishRushSpeed = 8f;
    [HowinInspectorLabel("翻滚速度")]
    public float pkRollSpeed = 12f;

    /// <summary>
    /// Seconds allowed between hits for RefreshCombo to keep counting; the default of 1 is replaced
    /// in Init from the PK panel or the run UI when GameHelper.isGame is true.
    /// </summary>
    float comboTime = 1f;

    [HowinInspectorLabel("前进移动速度")]
    public float runSpeed;
    [HideInInspector]
    public Transform trans;
    [HideInInspector]
    public ModelControl modelControl;
    [HideInInspector]
    public HoldDirKey holdKeyType;
    [HideInInspector]
    public PlayerAction playerAction;
    [HideInInspector]
    public bool isAutoMove;
    [HideInInspector]
    public bool isPush;
    [HideInInspector]
    public float angerPower;
    /// <summary>
    /// Normalized time of the "Resurrection" animator state at which UpdateResurrection hurts all
    /// enemies, once per resurrection.
    /// </summary>
    public float resurrectKeyframe;
    public Transform ownerArrow;
    public Transform deadLeftTarget;
    public Transform deadRightTarget;
    /// <summary>
    /// Its duration bounds curTime, both while the death camera moves forward and while
    /// resurrection plays the same path back.
    /// </summary>
    public CameraSplineData deadSplineData;
    public PushCamera pushCamera;
    public GameObject endSkillCamera;
    public Transform[] endSkillStartPoints;
    public Transform[] endSkillEndPoints;
    public EndSkillSoundData[] endSkillSounds;
    [HideInInspector]
    public CharacterController characterController;
    /// <summary>
    /// The world x position captured in Awake.
    /// </summary>
    [HideInInspector]
    public float xOffset;
    [HideInInspector]
    public bool isEndSkill;
    /// <summary>
    /// Z bounds from SetPlayerLimited, already moved inward by sideOffset; Update clamps to them
    /// outside PK mode while the level is unfinished.
    /// </summary>
    float leftLimited;
    float rightLimited;
    /// <summary>
    /// Backing field of EnableInput; OnDeadCoroutine writes it directly, so holdKeyType is not
    /// cleared on that path.
    /// </summary>
    bool enableInput;
    [HideInInspector]
    public TurnDir turnDir;
    /// <summary>
    /// Target speed; Update eases moveSpeed toward it and does no forward movement while it is 0.
    /// </summary>
    float currentSpeed;
    /// <summary>
    /// Realtime stamp of the last RefreshCombo call.
    /// </summary>
    float curComboTime;
    int comboCount;
    /// <summary>
    /// Snapshot of the main camera taken when death starts, used as the start of the rotation
    /// blend.
    /// </summary>
    Vector3 initCameraPos;
    Quaternion initCameraRot;
    float initFieldOfView;
    /// <summary>
    /// Death-camera timer: it rises from 0 to deadSplineData.duration while dying, and Resurrection
    /// leaves it at that value so UpdateResurrection can count it back to 0.
    /// </summary>
    float curTime;
    /// <summary>
    /// deadLeftTarget or deadRightTarget, chosen from the facing at death; its rotation is where
    /// the dying camera ends up.
    /// </summary>
    Transform deadTarget;
    /// <summary>
    /// Sound table for the running end skill, or null when none matched the animation name, which
    /// also turns off pause and resume.
    /// </summary>
    EndSkillSoundData curEndSkillSound;
    Animation endSkillCameraAni;
    [HowinInspectorLabel("PK开场动画与摄像机")]
    public GameObject pkStartCameraObj;
    [HideInInspector]
    public Animation[] pkStartAnis;
    [HideInInspector]
    public ParticleSystem[] pkStartParticles;

    [HideInInspector]
    public bool isPKSkilling = false;
    public bool hasWin;
    [HideInInspector]
    public bool needPKStartCameraFix;
    [HideInInspector]
    public float rollDelayTimer;
    [HideInInspector]
    public bool isBeSkillHurting;

    public PetControl pkPetCtrl;

    [HowinInspectorLabel("玩家脚下圆圈")]
    public GameObject groundCircle;

    [HideInInspector]
    public bool isPKStartGame;
    /// <summary>
    /// Becomes true once the animator actually enters the end-skill state, so keyframe times are
    /// not read from the previous state.
    /// </summary>
    bool isAnimPlaying;
    /// <summary>
    /// Index of the next keyframe of curEndSkillSound to fire; keyframes are consumed strictly in
    /// order.
    /// </summary>
    int soundIndex;
    float tempAnimatorSpeed;
    /// <summary>
    /// Resurrection phase flags: the whole sequence, whether the animator has entered its state,
    /// and whether the one-time enemy hurt has fired.
    /// </summary>
    bool isResurrection;
    bool isResurrectAnim;
    bool isResurrectEnemyHurt;
    [HideInInspector]
    public bool isInHurt;
    [HideInInspector]
    public int beAttackedKeyId;

    /// <summary>
    /// Caches components and collects the PK intro animations and particles, then hides their
    /// object until the intro plays.
    /// </summary>
    void Awake()
    {
        instance = this;
        characterController = GetComponent<CharacterController>();
        playerAction = GetComponent<PlayerAction>();
        xOffset = transform.position.x;
       
        GameEventDispatcher.addListener("GameDataChangeEvent", OnPlayerChanged);
        GameEventDispatcher.addListener("PlayerLevelUpEvent", OnPetLevelUp);
        if (pkStartCameraObj != null)
        {
            // Collected while the object is still active, because GetComponentsInChildren without
            // includeInactive skips inactive children.
            pkStartAnis = pkStartCameraObj.GetComponentsInChildren<Animation>();
            pkStartParticles = pkStartCameraObj.GetComponentsInChildren<ParticleSystem>();
            pkStartCameraObj.SetActive(false);
        }
        needPKStartCameraFix = true;
        // Outside the game scene the PK start counts as already begun, so rage growth and input
        // are not held back.
        if(!GameHelper.isGame) isPKStartGame = true;
    }
    
    /// <summary>
    /// Removes the same two handlers Awake added, keyed by the same event names.
    /// </summary>
    public void OnDestroy()
    {
        GameEventDispatcher.removeListener("GameDataChangeEvent", OnPlayerChanged);
        GameEventDispatcher.removeListener("PlayerLevelUpEvent", OnPetLevelUp);
    }
    
    /// <summary>
    /// Re-applies equipment after game data changes: it resets health and the blood bar, re-equips
    /// the weapon only when the stored id differs, then refreshes wing, gold dress, weapon effect
    /// and the animator's weaponId.
    /// </summary>
    private void OnPlayerChanged(System.Object sender,GameEvent evt)
    {
        shipsContrl.healthy.InitAttribute();
        GameRunUI.instance.OnPlayerDropBlood(0);

        int skinId = GameDataManager.getVali(G_DataType.CRT_WEAPON, false);
        if (skinId != shipsContrl.weaponId)
        {
            shipsContrl.weaponId = skinId;
            characterModelCtrl.PutOnWeapon(skinId);
        }
        characterModelCtrl.isWingShow = DataController.instance.GetWingStatus();
        characterModelCtrl.ShowWing(Instance.characterModelCtrl.isWingShow);
        // The dress is shown only when the stored value equals 1.
        characterModelCtrl.ShowGoldDress(GameDataManager.getVali(G_DataType.CRT_TIMERDESS, false) == 1);
        playerAction.ChangeWeaponEffect(skinId);
        characterModelCtrl.SetInteger("weaponId", skinId);
    }

    /// <summary>
    /// When the stored pet value differs from shipsContrl.petId, the pet is rebuilt and fenced to
    /// the current ground limits. Otherwise only the skin and level of the pet already in play are
    /// refreshed: the PK pet in PK mode, the shared PetControl.instance elsewhere.
    /// </summary>
    private void OnPetLevelUp(System.Object sender, GameEvent evt)
    {
        int petLevel = GameDataManager.getVali((G_DataType)GameData_Type.Data_Pet, false);
        if (petLevel != shipsContrl.petId)
        {
            shipsContrl.petId = petLevel;
            shipsContrl.createPet();
            if (shipsContrl.isHavePet)
            {
                PetControl.instance.SetPetLimited(GroundManager.instance.curLeftLimit, GroundManager.instance.curRightLimit);
            }
        }
        else
        {
            if (shipsContrl.isHavePet)
            {
                if (GameControl.instance != null && GameControl.instance.isPKMode)
                {
                    if (PlayerControl.Instance.pkPetCtrl.petModelCtrl != null)
                    {
                        PlayerControl.Instance.pkPetCtrl.petModelCtrl.ChangeSkin(DataSaveManger.instance.GetVal(GameData_Type.Data_PetUseSkin));
                    }
                    PlayerControl.Instance.pkPetCtrl.Init(petLevel);
                }
                else
                {
                    if (PetControl.instance.petModelCtrl != null)
                    {
                        PetControl.instance.petModelCtrl.ChangeSkin(DataSaveManger.instance.GetVal(GameData_Type.Data_PetUseSkin));
                    }
                    PetControl.instance.Init(petLevel);
                }
            }
        }
    }

    /// <summary>
    /// Lazy accessor; it returns null when Awake has not run and no object named "Player" exists.
    /// </summary>
    public static PlayerControl Instance
    {
        get
        {
            if (instance == null)
            {
                if(GameObject.Find("Player")) instance = GameObject.Find("Player").GetComponent<PlayerControl>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Resets per-round state before play: facing right, input on, no PK skill, no win, combo clock
    /// started, no recorded attack key, empty rage. In PK mode the ground circle is hidden.
    /// </summary>
    public void Init(ModelControl modelControl)
    {
        isPKSkilling = false;
        this.modelControl = modelControl;
        rollDelayTimer = 0;
        trans = transform;
        EnableInput = true;
        turnDir = TurnDir.Right;
        playerAction.Init();
        hasWin = false;
        curComboTime = Time.realtimeSinceStartup;
        if (GameHelper.isGame)
        {
            if (GameControl.instance.isPKMode)
            {
                comboTime = PKGameRunPanel.instance.getComboTime();
            }else comboTime = GameRunUI.instance.getComboTime();
        }
        PlayerEffect.instance.InitIconPoint(characterModelCtrl.transform);
        if (endSkillCamera) endSkillCamera.SetActive(false);
        beAttackedKeyId = -1;
        angerPower = 0;

        if (GameControl.instance.isPKMode)
        {
            if (groundCircle)
            {
                groundCircle.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Insets both ends by sideOffset; for example left 0, right 10 and sideOffset 1 keep z in [1,
    /// 9].
    /// </summary>
    public void SetPlayerLimited(float left, float right)
    {
        leftLimited = left + sideOffset;
        rightLimited = right - sideOffset;
    }

    /// <summary>
    /// Exact equality holds after Update's clamp has pressed the player against a limit.
    /// </summary>
    public bool IsInSide()
    {
        return (trans.position.z == leftLimited || trans.position.z == rightLimited);
    }

    /// <summary>
    /// Starts a finisher on the given enemy: plays the opening animation, hurts all enemies, shows
    /// the enemy's effect and swaps the main camera for the end-skill camera placed at the player.
    /// The named clip restarts at speed 1. Sound tracking is reset and isEndSkill is set, so
    /// LateUpdate drives UpdateEndSkillCamera until StopEndSkill.
    /// </summary>
    public void PlayEndSkill(Enemy enemy, string animName)
    {
        characterModelCtrl.PlayOpenning(animName);
        EnemyManager.instance.AllEnemysResurrectHurt(enemy);
        int effectIndex = enemy.StartEndSkill();
        PlayerEffect.instance.ShowEndSkillEffect(effectIndex);
        if (endSkillCamera)
        {
            CameraFollow.Instance.cam[0].gameObject.SetActive(false);
            endSkillCamera.SetActive(true);
            endSkillCamera.transform.position = trans.position;
            // The Animation is looked up on first use only and reused afterwards.
            if (endSkillCameraAni == null)
            {
                endSkillCameraAni = endSkillCamera.GetComponentInChildren<Animation>();
            }
            endSkillCameraAni.Stop();
            endSkillCameraAni[animName].speed = 1f;
            endSkillCameraAni.Play(animName);
        }
        isAnimPlaying = false;
        soundIndex = 0;
        curEndSkillSound = GetCurEndSkillSound(animName);
        isEndSkill = true;
    }

    /// <summary>
    /// Freezes the clip named by the current sound data by setting its speed to 0;
    /// ResumeEndSkillCameraAni puts it back to 1.
    /// </summary>
    public void PauseEndSkillCameraAni()
    {
        if (endSkillCamera.activeSelf && curEndSkillSound != null)
        {
            endSkillCameraAni[curEndSkillSound.endKillName].speed = 0;
        }
    }

    public void ResumeEndSkillCameraAni()
    {
        if (endSkillCamera.activeSelf && curEndSkillSound != null)
        {
            endSkillCameraAni[curEndSkillSound.endKillName].speed = 1;
        }
    }

    /// <summary>
    /// Called from LateUpdate, after the Animation component has posed the camera child this frame,
    /// so the mirroring below is applied over the animated pose every frame.
    /// </summary>
    public void UpdateEndSkillCamera()
    {
        // For a left-facing player the authored camera is mirrored: it is rotated about up by
        // twice the unsigned angle between world right and its flattened forward.
        if (IsDirectLeft())
        {
            Vector3 cameraForward = endSkillCamera.transform.GetChild(0).rotation * Vector3.forward;
            cameraForward.y = 0;
            float offsetAngle = Vector3.Angle(Vector3.right, cameraForward.normalized);
            endSkillCamera.transform.GetChild(0).rotation = Quaternion.AngleAxis(2 * offsetAngle, Vector3.up) * endSkillCamera.transform.GetChild(0).rotation;
            Vector3 cameraPosition = endSkillCamera.transform.GetChild(0).position;
            // Reflects the camera position across the plane through the player perpendicular to
            // world z; a camera 3 units ahead in z moves by -6 and ends 3 units behind.
            float offsetPosition = Vector3.Dot(Vector3.forward, cameraPosition - trans.position);
            cameraPosition -= Vector3.forward * 2 * offsetPosition;
            endSkillCamera.transform.GetChild(0).position = cameraPosition;
        }

        // Sounds wait until the end-skill state is current, then fire at most one keyframe per
        // frame once normalized time passes it; keyframes must be in ascending order because only
        // the next index is checked.
        if (curEndSkillSound != null)
        {
            if (!isAnimPlaying)
            {
                if (characterModelCtrl.aniControl.IsName(curEndSkillSound.endKillName))
                {
                    isAnimPlaying = true;
                }
            }
            else
            {
                if (soundIndex < curEndSkillSound.keyframes.Length)
                {
                    if (characterModelCtrl.aniControl.GetCurrentStateNormalTime() >= curEndSkillSound.keyframes[soundIndex].keyframe)
                    {
                        PlayEndSkillSound(curEndSkillSound.keyframes[soundIndex].soundType);
                        soundIndex++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only open6 and open9 map to an opening clip; other sound types play nothing. Nothing plays
    /// without a MusicManager.
    /// </summary>
    public void PlayEndSkillSound(EndSkillSoundType soundType)
    {
        if (MusicManager.instance)
        {
            if (soundType == EndSkillSoundType.open6)
            {
                MusicManager.instance.PlayOpenAudio(5);
            }
            else if (soundType == EndSkillSoundType.open9)
            {
                MusicManager.instance.PlayOpenAudio(8);
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first entry whose endKillName equals the animation name, or
    /// null.
    /// </summary>
    private EndSkillSoundData GetCurEndSkillSound(string name)
    {
        if (endSkillSounds != null)
        {
            for (int i = 0; i < endSkillSounds.Length; i++)
            {
                if (endSkillSounds[i].endKillName == name)
                {
                    return endSkillSounds[i];
                }
            }
        }
        return null;
    }

    void LateUpdate()
    {
        if (isEndSkill)
        {
            UpdateEndSkillCamera();
        }
    }

    /// <summary>
    /// Undoes PlayEndSkill: restores the main camera, clears the action state, resumes enemies and
    /// lets the enemy finish its own end skill.
    /// </summary>
    public void StopEndSkill(Enemy enemy)
    {
        if (endSkillCamera)
        {
            CameraFollow.Instance.cam[0].gameObject.SetActive(true);
            endSkillCamera.SetActive(false);
        }
        playerAction.SetState(PlayerAction.ActionState.None);
        EnemyManager.instance.ResumeAllEnemysBySkill(enemy);
        enemy.StopEndSkill();
        isEndSkill = false;
    }

    /// <summary>
    /// Cleared at the start of every Update; while true for the rest of a frame, CheckHurt and
    /// CheckPKSkillHurt treat the player as protected.
    /// </summary>
    [HideInInspector]
    public bool stateFrameProtect;
    /// <summary>
    /// In Running it counts down the roll cooldown, fills rage, reads input, moves, pins and clamps
    /// the player. In Die it moves the camera along the death spline.
    /// </summary>
    void Update()
    {
        stateFrameProtect = false;
        if (Master.GameState == GameState.Running)
        {
            // The roll cooldown stops at 0 and is mirrored to the PK panel against
            // GameControl.instance.PKRollDelay.
            if (rollDelayTimer > 0)
            {
                rollDelayTimer -= Time.deltaTime;
                if (rollDelayTimer <= 0)
                {
                    rollDelayTimer = 0;
                }
                if (GameControl.instance.isPKMode && GameHelper.isGame)
                {
                    PKGameRunPanel.instance.SetRollCDTime(rollDelayTimer, GameControl.instance.PKRollDelay);
                }
            }

            if (GameControl.instance != null && GameControl.instance.isPKMode && !TutorialManager.instance.isTutorial && PlayerControl.Instance.isPKStartGame)
            {
                // The rate rises as health falls: if HPPercent is a 0–1 fraction, full health
                // gives 10/6 ≈ 1.67 per second (60 s to fill) and zero health 2.5 per second (40
                // s).
                angerPower += Time.deltaTime * 10f / 6f * (1f + (-0.5f * shipsContrl.healthy.HPPercent() + 0.5f));
                if (angerPower > 100) angerPower = 100;
                if (GameHelper.isGame)
                {
                    PKGameRunPanel.instance.m_energyUI.SetEnegyPoint(angerPower);
                }
            }

            // Keyboard controls are read only in the editor.
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                HandleDebugControls();
            }
            // Input events run before movement, so the state chosen from this frame's keys is the
            // one that moves.
            UpdateResurrection();
            UpdateEvent();
            // While pinned by an enemy push (state 2), neither movement nor PlayerAction updates
            // run.
            if (enemyPushState < 2)
            {
                if (CurrentSpeed != 0 && !playerAction.IsRoll())
                {
                    // Exponential easing: with moveDamp 5 and a 0.02 s frame, moveSpeed closes 10%
                    // of the gap to CurrentSpeed.
                    moveSpeed = Mathf.Lerp(moveSpeed, CurrentSpeed, Time.deltaTime * moveDamp);
                    tempAnimatorSpeed = moveSpeed / CurrentSpeed;
                    // The animator MoveSpeed ratio is never written as exactly 0.
                    if (tempAnimatorSpeed == 0) tempAnimatorSpeed = 0.00001f;
                    characterModelCtrl.aniControl.SetFloat("MoveSpeed", tempAnimatorSpeed);

                    // UpdateRunOnBoss gets this frame's distance first; only if it returns false
                    // does the CharacterController move along the facing.
                    if (!playerAction.UpdateRunOnBoss(Time.deltaTime * moveSpeed))
                    {
                        characterController.Move(GetForwardDirect() * Time.deltaTime * moveSpeed);
                    }
                }
                playerAction.OnUpdate();
            }
            // Runs after movement, so a pinned player's z is overwritten by the push point.
            UpdateEnemyPush();
            LevelModelManager.Instance.UpdateRewardBox();
            Vector3 tempPos;

            if (GameControl.instance.isPKMode == false)
            {
                tempPos = trans.position;
                if (LevelModelManager.Instance.isLevelFinish)
                {
                    // After the level finishes the bound is the visible screen inset by sideOffset
                    // rather than the level limits.
                    tempPos.z = Mathf.Clamp(tempPos.z, CameraFollow.Instance.leftScreenSide + sideOffset, CameraFollow.Instance.rightScreenSide - sideOffset);
                }
                else
                {
                    tempPos.z = Mathf.Clamp(tempPos.z, leftLimited, rightLimited);
                }
                trans.position = tempPos;
            }

            // 修正主角在PK时的坐标
            if (GameControl.instance.isPKMode && playerAction.curState != PlayerAction.ActionState.PKStart)
            {
                // The PK intro state is left alone. While the AI is in finisher hurt or action the
                // position is not changed; otherwise PositionFix keeps the player on its own side
                // of the AI.
                tempPos = trans.position;
                if (!PKAIControl.Instance.IsPKFinishHurt() && !PKAIControl.Instance.IsPKFinishAction())
                {
                    if (!PKAIControl.Instance.IsRoll() && !playerAction.IsRoll() && !IsPKSkilling() && !PKAIControl.Instance.IsPKSkilling() && !UnSafePos())
                    {
                        tempPos = PositionFix(tempPos);
                    }
                    else
                    {
                        if (!playerAction.IsAttackState() && !playerAction.IsRoll() && !IsPKSkilling() && !PKAIControl.Instance.IsPKSkilling()) SeekAI();
                        tempPos.z = Mathf.Clamp(tempPos.z, CameraFollow.Instance.leftScreenSide + sideOffset, CameraFollow.Instance.rightScreenSide - sideOffset);
                    }
                }
                trans.position = tempPos;
                if (shipsContrl.isHavePet)
                {
                    // The PK pet is fenced to the same screen sides.
                    pkPetCtrl.SetPetLimited(CameraFollow.Instance.leftScreenSide, CameraFollow.Instance.rightScreenSide);
                }
            }
        }
        else if (Master.GameState == GameState.Die)
        {
            // Camera moves along the spline and rotates from the death snapshot to deadTarget.
            // Once curTime reaches the duration, ShowDeadTip sets the state to Pause, so this
            // branch runs it only once.
            if (curTime < deadSplineData.duration)
            {
                curTime += Time.deltaTime;
                if (curTime > deadSplineData.duration)
                {
                    curTime = deadSplineData.duration;
                }
                CameraFollow.Instance.cam[0].transform.position = CameraFollow.Instance.GetCameraCurvePos(curTime);
                CameraFollow.Instance.cam[0].transform.rotation = Quaternion.Lerp(initCameraRot, deadTarget.rotation, curTime / deadSplineData.duration);
            }
            else
            {
                ShowDeadTip();
            }
        }
    }

    private float minAtkX = 0;
    private float maxAtkX = 0;
    private float minAtkXE = 0;
    private float maxAtkXE = 0;
    /// <summary>
    /// True when the player is attacking and has already crossed the AI in the direction it faces,
    /// such as facing right with a greater z than the AI.
    /// </summary>
    private bool UnSafePos()
    {
        if (playerAction.IsAttackState())
        {
            if ((turnDir == TurnDir.Right && trans.position.z > PKAIControl.Instance.trans.position.z)
                || (turnDir == TurnDir.Left && trans.position.z < PKAIControl.Instance.trans.position.z))
            {
                return true;
            }
        }

        return false;
    }

    public bool IsPKSkilling()
    {
        return isPKSkilling;
    }

    /// <summary>
    /// Turns to face the AI by z; equal z keeps the current facing.
    /// </summary>
    public void SeekAI()
    {
        if (turnDir == TurnDir.Left)
        {
            if (PKAIControl.Instance.trans.position.z > trans.position.z)
            {
                turnDir = TurnDir.Right;
                TurnRound();
            }
        }
        else
        {
            if (PKAIControl.Instance.trans.position.z < trans.position.z)
            {
                turnDir = TurnDir.Left;
                TurnRound();
            }
        }
    }

    /// <summary>
    /// Flips the model when localScale.z disagrees with turnDir (negative for left, positive for
    /// right).
    /// </summary>
    public void FixDir()
    {
        if (turnDir == TurnDir.Left && trans.localScale.z > 0)
        {
            TurnRound();
        }
        else if (turnDir == TurnDir.Right && trans.localScale.z < 0)
        {
            TurnRound();
        }
    }

    /// <summary>
    /// Freezes play after the death camera finishes: pauses enemies, removes enemy bullets and
    /// hides the Enemy layer on camera 0 and the Skill layer on camera 1. Resurrection adds both
    /// layers back. In game the prompt calls PlayFailEvent as its callback.
    /// </summary>
    private void ShowDeadTip()
    {
        Master.GameState = GameState.Pause;
        EnemyManager.instance.PauseAllEnemys();
        EnemyManager.instance.DestoryAllEnemyBullets();
        CameraFollow.Instance.cam[0].cullingMask &= ~(1 << LayerMask.NameToLayer("Enemy"));
        CameraFollow.Instance.cam[1].cullingMask &= ~(1 << LayerMask.NameToLayer("Skill"));
        if (GameHelper.isGame) PushUI.Show(PlayFailEvent);
        else Debug.LogError("主角死亡");
    }
    
    /// <summary>
    /// Plays the fail animation event, raises camera 1 to depth 20 and hides the tip UI.
    /// </summary>
    private void PlayFailEvent()
    {
        GameEventDispatcher.dispatcherEvent(characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Fail));
        CameraFollow.Instance.cam[1].depth = 20;
        LTUIInterface.instance.ShowTipUI(false);
    }

    /// <summary>
    /// Same steps as PlayFailEvent, but the camera and UI change waits until the animator is in
    /// "Fail" and that state's full length has passed.
    /// </summary>
    private IEnumerator PlayFailCoroutine()
    {
        GameEventDispatcher.dispatcherEvent(characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Fail));
        while (!characterModelCtrl.aniControl.IsName("Fail"))
        {
            yield return 1;
        }
        yield return new WaitForSeconds(characterModelCtrl.aniControl.GetCurrentStateTotalTime());
        CameraFollow.Instance.cam[1].depth = 20;
        LTUIInterface.instance.ShowTipUI(false);
    }

    /// <summary>
    /// Detects the Resurrection state, hurts all enemies once at resurrectKeyframe and rewinds the
    /// death camera by counting curTime down, restoring the saved field of view at 0. Input returns
    /// only when the camera is back and the animator reports its last state finished.
    /// </summary>
    void UpdateResurrection()
    {
        if (isResurrection)
        {
            if (!isResurrectAnim)
            {
                if (characterModelCtrl.aniControl.IsName("Resurrection"))
                {
                    isResurrectAnim = true;
                }
            }
            else
            {
                if (!isResurrectEnemyHurt && characterModelCtrl.aniControl.GetCurrentStateNormalTime() >= resurrectKeyframe)
                {
                    isResurrectEnemyHurt = true;
                    EnemyManager.instance.AllEnemysResurrectHurt();
                }
            }
            if (curTime > 0)
            {
                curTime -= Time.deltaTime;
                if (curTime <= 0)
                {
                    CameraFollow.Instance.SetFieldOfView(initFieldOfView);
                    curTime = 0;
                }
                CameraFollow.Instance.cam[0].transform.position = CameraFollow.Instance.GetCameraCurvePos(curTime);
                CameraFollow.Instance.cam[0].transform.rotation = Quaternion.Lerp(initCameraRot, deadTarget.rotation, curTime / deadSplineData.duration);
            }
            else if (characterModelCtrl.aniControl.CheckAnimatorLastStateFinished())
            {
                enableInput = true;
                isResurrection = false;
            }
        }
    }

    /// <summary>
    /// Refills health and renderers, resets the action state, plays the resurrect animation and
    /// sets Running so Update resumes. It restores the layers ShowDeadTip hid and camera depth.
    /// curTime is left at the death duration for UpdateResurrection to rewind.
    /// </summary>
    public void Resurrection()
    {
        shipsContrl.ResurrectionRefresh();
        shipsContrl.healthy.InitAttribute();
        shipsContrl.healthy.RefreshRenderers();
        shipsContrl.healthy.Resurrection();
        if (GameRunUI.instance) GameRunUI.instance.OnPlayerDropBlood(0);
        playerAction.SetState(PlayerAction.ActionState.None);
        GameEventDispatcher.dispatcherEvent(characterModelCtrl, new PlayerAnimatorEvent(PlayerAnimatorEventType.Resurrect));
        Master.GameState = GameState.Running;
        isResurrection = true;
        isResurrectAnim = false;
        isResurrectEnemyHurt = false;
        EnemyManager.instance.ResumeAllEnemys();
        CameraFollow.Instance.cam[0].cullingMask |= 1 << LayerMask.NameToLayer("Enemy");
        CameraFollow.Instance.cam[1].cullingMask |= 1 << LayerMask.NameToLayer("Skill");
        CameraFollow.Instance.ResetDepth();
        PlayerEffect.instance.ShowResurrectEffect();
        LevelModelManager.Instance.Resurrection();
        if(MusicManager.instance) MusicManager.instance.PlayHuman(MusicManager.Human.Rebirth);
    }
    
    /// <summary>
    /// Counts hits that arrive within comboTime of the previous one. With comboTime 1: calls at 0 s
    /// and 0.8 s give 2 (shown), and a call at 2.0 s restarts at 1. Realtime is used, so
    /// Time.timeScale does not stretch the window. A count of 1 is not shown.
    /// </summary>
    public void RefreshCombo(int count)
    {
        if (GameHelper.isGame)
        {
            if (Time.realtimeSinceStartup - curComboTime <= comboTime)
            {
                comboCount += count;
            }
            else
            {
                comboCount = count;
            }
            curComboTime = Time.realtimeSinceStartup;
            if (comboCount > 1)
            {
                GameRunUI.instance.ShowCombo(comboCount);
            }
        }
    }

    /// <summary>
    /// Enemies target the protected NPC while one exists, otherwise the player.
    /// </summary>
    public Transform GetTargetTrans()
    {
        if (LevelModelManager.Instance.IsProtectedNpcExist())
        {
            return LevelModelManager.Instance.protectTrans;
        }
        else
        {
            return trans;
        }
    }

    /// <summary>
    /// Facing left is done by negating localScale.z, which leaves transform.forward unchanged, so
    /// left-facing uses -forward.
    /// </summary>
    public Vector3 GetForwardDirect()
    {
        if (turnDir == TurnDir.Left) return -trans.forward;
        else return trans.forward;
    }

    /// <summary>
    /// Copies the target's x and y into the player's position, so the result is a unit vector
    /// purely along z toward the target; player z 2 and target z 5 give (0,0,1). At equal z it
    /// falls back to the facing direction.
    /// </summary>
    public Vector3 GetRelativeForwardDirect(Transform target)
    {
        Vector3 V1 = trans.position;
        V1.x = target.position.x;
        V1.y = target.position.y;
        Vector3 V2 = (target.position - V1).normalized;
        if (V2 != Vector3.zero)
        {
            return V2;
        }
        else return GetForwardDirect();
    }

    public bool IsDirectLeft()
    {
        return turnDir == TurnDir.Left;
    }

    /// <summary>
    /// A wins over D when both are held; Space calls CheckDoubleAttack when the tutorial allows
    /// either attack or roll. All of it is skipped on IPTV, in the PK tutorial, while input is
    /// closed, while the camera stops the player, or after PK end.
    /// </summary>
    void HandleDebugControls()
    {
        if (GameHelper.IsIPTV) return;
        if (GameControl.instance.isPKMode && TutorialManager.instance.isTutorial) return;
        if (CloseButtonEvent() || CameraFollow.Instance.playerStop || GameControl.instance.PKEND) return;
        if (Input.GetKey(KeyCode.A) && TutorialManager.instance.CanPressedButton(GameRunTeachingUI.TypeTeaching.Left))
        {
            holdKeyType = HoldDirKey.Left;
        }
        else if (Input.GetKey(KeyCode.D) && TutorialManager.instance.CanPressedButton(GameRunTeachingUI.TypeTeaching.Right))
        {
            holdKeyType = HoldDirKey.Right;
        }

        if (Input.GetKey(KeyCode.Space) && (
            TutorialManager.instance.CanPressedButton(GameRunTeachingUI.TypeTeaching.Attack)
            || TutorialManager.instance.CanPressedButton(GameRunTeachingUI.TypeTeaching.Roll)))
        {
            playerAction.CheckDoubleAttack();
        }
    }

    float holdTime;
    float releaseTime;
    bool isDoubleAttack;
    HoldDirKey preHoldKeyType;
    /// <summary>
    /// Direction keys are consumed each frame: after acting on holdKeyType it is reset to None, so
    /// input must set it again every frame to keep moving.
    /// </summary>
    void UpdateEvent()
    {
        // Runs first so isDoubleAttack is already set when the run events decide between running
        // and rolling.
        UpdateDoublePressed();

        if (CloseButtonEvent())
        {
            holdKeyType = HoldDirKey.None;
        }
        else if (holdKeyType == HoldDirKey.Left && !CameraFollow.Instance.playerStop)
        {
            // While bouncing to the boss, left and right are swapped.
            if (playerAction.isBounceToBoss)
                RightRunEvent();
            else
                LeftRunEvent();
            TutorialManager.instance.SetButtonPressed();
            // In PK mode, a true UpdateDefendTime leaves holdKeyType set to Left for the next
            // frame; this early return exists only for the left key.
            if (GameControl.instance.isPKMode && TutorialManager.instance.UpdateDefendTime()) return;
            holdKeyType = HoldDirKey.None;
        }
        else if (holdKeyType == HoldDirKey.Right && !CameraFollow.Instance.playerStop)
        {
            if (playerAction.isBounceToBoss)
                LeftRunEvent();
            else
                RightRunEvent();
            TutorialManager.instance.SetButtonPressed();
            holdKeyType = HoldDirKey.None;
        }
        else
        {
            StandEvent();
        }
    }

    /// <summary>
    /// Double-tap detector. A press shorter than 0.3 s leaves preHoldKeyType on that direction; a
    /// release shorter than 0.3 s keeps it; pressing the same direction again then sets
    /// isDoubleAttack for one frame. Longer holds or releases clear preHoldKeyType, and switching
    /// direction restarts the hold timer.
    /// </summary>
    void UpdateDoublePressed()
    {
        if (!GameControl.instance.isPKMode && TutorialManager.instance.isTutorial) return;
        if (isDoubleAttack) isDoubleAttack = false;
        if (holdKeyType == HoldDirKey.Left)
        {
            if (preHoldKeyType == HoldDirKey.Right) holdTime = 0;
            releaseTime = 0;
            // holdTime 0 means this is the first frame of a new press. Setting holdTime to 0.3
            // then stops further holding from timing again or retriggering.
            if (holdTime == 0 && preHoldKeyType == HoldDirKey.Left)
            {
                preHoldKeyType = HoldDirKey.None;
                holdTime = 0.3f;
                isDoubleAttack = true;
            }
            else
            {
                if (holdTime < 0.3f)
                {
                    holdTime += Time.deltaTime;
                    if (holdTime >= 0.3f)
                    {
                        preHoldKeyType = HoldDirKey.None;
                    }
                    else
                    {
                        preHoldKeyType = HoldDirKey.Left;
                    }
                }
            }
        }
        else if (holdKeyType == HoldDirKey.Right)
        {
            if (preHoldKeyType == HoldDirKey.Left) holdTime = 0;
            releaseTime = 0;
            if (holdTime == 0 && preHoldKeyType == HoldDirKey.Right)
            {
                preHoldKeyType = HoldDirKey.None;
                holdTime = 0.3f;
                isDoubleAttack = true;
            }
            else
            {
                if (holdTime < 0.3f)
                {
                    holdTime += Time.deltaTime;
                    if (holdTime >= 0.3f)
                    {
                        preHoldKeyType = HoldDirKey.None;
                    }
                    else
                    {
                        preHoldKeyType = HoldDirKey.Right;
                    }
                }
            }
        }
        else
        {
            if (releaseTime < 0.3f)
            {
                releaseTime += Time.deltaTime;
                if (releaseTime >= 0.3f)
                {
                    preHoldKeyType = HoldDirKey.None;
                }
            }
            // Any frame without a direction key resets holdTime, so the next press counts as new.
            holdTime = 0;
        }
    }

    /// <summary>
    /// True when movement input must be ignored. During the non-PK Roll teaching step the
    /// game-state test is skipped; in PK it stays closed until the PK start. Otherwise it is closed
    /// while input is disabled, buttons are locked, the player auto-moves or is pushed.
    /// </summary>
    public bool CloseButtonEvent()
    {
        if (!GameControl.instance.isPKMode && TutorialManager.instance.IsTeaching(GameRunTeachingUI.TypeTeaching.Roll))
        {
        }
        else if (Master.GameState != GameState.Running)
            return true;
        if(GameControl.instance.isPKMode && !isPKStartGame) return true;
        return !(EnableInput && !playerAction.LockButtonState() && !isAutoMove) || isPush;
    }

    /// <summary>
    /// Stricter than CloseButtonEvent: it also checks the skill lock and the camera's playerStop,
    /// with no tutorial exception.
    /// </summary>
    public bool CloseSkillButtonEvent()
    {
        if (Master.GameState != GameState.Running)
            return true;
        if(GameControl.instance.isPKMode && !isPKStartGame) return true;
        return !(EnableInput && !playerAction.SkillLockButtonState() && !CameraFollow.Instance.playerStop && !isAutoMove) || isPush;
    }

    /// <summary>
    /// Like CloseSkillButtonEvent, but it also allows the Pause state and does not wait for the PK
    /// start.
    /// </summary>
    public bool CloseSkillButtonEventIgnorePause()
    {
        if (Master.GameState != GameState.Running && Master.GameState != GameState.Pause)
            return true;
        return !(EnableInput && !playerAction.SkillLockButtonState() && !CameraFollow.Instance.playerStop && !isAutoMove) || isPush;
    }

    /// <summary>
    /// In PK mode, pressing toward the AI (AI at lower z) faces left and runs, or rolls on a double
    /// tap. Pressing away keeps facing the AI and backs off in DefendMoveBack. On a double tap the
    /// state is assigned directly, without SetState, before rolling. While attacking, only non-PK
    /// play turns, through TurnDirById(1).
    /// </summary>
    void LeftRunEvent()
    {
        if (!playerAction.IsAttackState())
        {
            if (GameControl.instance.isPKMode)
            {
                if (PKAIControl.Instance.trans.position.z < trans.position.z)
                {
                    TurnLeft();
                    // A true UsePKRoll means the roll started, so the run state is skipped.
                    if (!isDoubleAttack || !playerAction.UsePKRoll())
                    {
                        playerAction.SetState(PlayerAction.ActionState.Run);
                    }
                }
                else
                {
                    TurnRight();
                  
                    if (isDoubleAttack)
                    {
                        playerAction.curState = PlayerAction.ActionState.DefendMoveBack;
                        playerAction.UsePKRoll();
                    }
                    else
                    {
                        playerAction.SetState(PlayerAction.ActionState.DefendMoveBack);
                    }
                }
            }
            else
            {
                TurnLeft();
                if (!isDoubleAttack || !playerAction.UsePKRoll())
                {
                    playerAction.SetState(PlayerAction.ActionState.Run);
                }
            }
        }
        else
        {
            if (!GameControl.instance.isPKMode) playerAction.TurnDirById(1);
        }
    }

    /// <summary>
    /// Mirror of LeftRunEvent with the sides swapped; the attacking turn uses TurnDirById(2).
    /// </summary>
    void RightRunEvent()
    {
        if (!playerAction.IsAttackState())
        {
            if (GameControl.instance.isPKMode)
            {
                if (PKAIControl.Instance.trans.position.z < trans.position.z)
                {
                    TurnLeft();
                 
                    if (isDoubleAttack)
                    {
                        playerAction.curState = PlayerAction.ActionState.DefendMoveBack;
                        playerAction.UsePKRoll();
                    }
                    else
                    {
                        playerAction.SetState(PlayerAction.ActionState.DefendMoveBack);
                    }
                }
                else
                {
                    TurnRight();
                    if (!isDoubleAttack || !playerAction.UsePKRoll())
                    {
                        playerAction.SetState(PlayerAction.ActionState.Run);
                    }
                }
            }
            else
            {
                TurnRight();
                if (!isDoubleAttack || !playerAction.UsePKRoll())
                {
                    playerAction.SetState(PlayerAction.ActionState.Run);
                }
            }
        }
        else
        {
            if (!GameControl.instance.isPKMode) playerAction.TurnDirById(2);
        }
    }

    /// <summary>
    /// Falls back to Stand unless attacking, moving is skill-locked, or the PK has ended in PKWin
    /// or PKDead; the held direction is always cleared.
    /// </summary>
    public void StandEvent()
    {
        if (!playerAction.IsAttackState() && !SkillManage.isSkillLockMove() 
            && playerAction.curState != PlayerAction.ActionState.PKWin 
            && playerAction.curState != PlayerAction.ActionState.PKDead)
        {
            playerAction.SetState(PlayerAction.ActionState.Stand);
        }
        holdKeyType = HoldDirKey.None;
    }

    #region 属性的属性

    /// <summary>
    /// Disabling input also drops any held direction so no stale move runs.
    /// </summary>
    public bool EnableInput
    {
        get
        {
            return enableInput;
        }
        set
        {
            enableInput = value;
            if (!enableInput)
            {
                holdKeyType = HoldDirKey.None;
            }
        }
    }

    public float CurrentSpeed
    {
        get
        {
            return currentSpeed;
        }
        set
        {
            currentSpeed = value;
        }
    }

    #endregion

    /// <summary>
    /// Flips only on a real change, because every TurnRound call toggles the scale.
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
    /// Negating localScale.z mirrors the model, and ownerArrow is mirrored on x. Each call toggles,
    /// so it must always go together with a change of turnDir.
    /// </summary>
    void TurnRound()
    {
        Vector3 tmpScale = trans.localScale;
        tmpScale.z = tmpScale.z * -1;
        trans.localScale = tmpScale;

        if (ownerArrow != null)
        {
            tmpScale = ownerArrow.localScale;
            tmpScale.x = tmpScale.x * -1;
            ownerArrow.localScale = tmpScale;
        }
    }

    /// <summary>
    /// Offset z follows the facing and is mirrored, while x uses trans.right, which the flip leaves
    /// unchanged. Facing left, (0,1,2) gives position − 2·forward + up.
    /// </summary>
    public Vector3 GetPlayerOffset(Vector3 offset)
    {
        return trans.position + GetForwardDirect() * offset.z + trans.up * offset.y + trans.right * offset.x;
    }

    bool isWakeUp;
    bool isAttack;
    bool isDefend;
    /// <summary>
    /// Stores the flags in fields and starts the coroutine by name, which is what lets
    /// StopAttackDefendEffect stop it by name.
    /// </summary>
    public void ShowAttackDefendEffect(bool isWakeup, bool isAttack, bool isDefend)
    {
        isWakeUp = isWakeup;
        this.isAttack = isAttack;
        this.isDefend = isDefend;
        StartCoroutine("StartAttackDefendEffect");
    }

    /// <summary>
    /// Plays the attack effect and waits its length, then the defend effect. Each is skipped if the
    /// game is paused when it is reached. A wake-up then marks scene entry finished and, in game,
    /// shows the level story.
    /// </summary>
    private IEnumerator StartAttackDefendEffect()
    {
        float attackTime = 0;
        if (isAttack && Master.GameState != GameState.Pause)
        {
            attackTime = PlayerEffect.instance.PlayAttack(false);
            yield return new WaitForSeconds(attackTime);
        }
        float defendTime = 0;
        if (isDefend && Master.GameState != GameState.Pause)
        {
            defendTime = PlayerEffect.instance.PlayDefend(false);
            yield return new WaitForSeconds(defendTime);
        }
        if (isWakeUp)
        {
            LevelModelManager.Instance.isEnterSceneFinish = true;
            if (GameHelper.isGame)
            {
                LevelModelManager.Instance.ShowLevelStory();
            }
        }
    }

    public void StopAttackDefendEffect()
    {
        StopCoroutine("StartAttackDefendEffect");
    }

    /// <summary>
    /// Non-PK damage. Only taken in Running, outside skills and resurrection, when PlayerAction
    /// allows it and health is above 0. Damage is (damage − defend) × 0.95–1.05, truncated, at
    /// least 1; 100 against defend 20 gives 76–84. A blow at or above remaining health sets health
    /// to 0 and starts death. Returns true whenever a hit was taken.
    /// </summary>
    public bool OnHurt(Transform sender, HurtType hurtType, float damage)
    {
        if (!SkillManage.isSkill() && !isResurrection && Master.GameState == GameState.Running)
        {
            if (!playerAction.CantPlayerHurt())
            {
                int curHealthyValue = shipsContrl.healthy.HealthyValue;
                if (curHealthyValue > 0)
                {
                    int newHealthyValue = (int)((damage - shipsContrl.healthy.defend) * UnityEngine.Random.Range(0.95f, 1.05f));
                    if (newHealthyValue <= 0) newHealthyValue = 1;
                    if (curHealthyValue > newHealthyValue)
                    {
                        playerAction.SetHurtType(hurtType);
                        // Any type other than 普通受伤 forces the Hurt state with parameter 1 and a
                        // direction from the sender being ahead in z. The plain type keeps an
                        // ongoing attack and only flashes the hurt effect.
                        if (hurtType != HurtType.普通受伤)
                        {
                            if (!playerAction.IsForceHurtState())
                            {
                                playerAction.SetState(PlayerAction.ActionState.None);
                            }
                            playerAction.SetState(PlayerAction.ActionState.Hurt, 1);
                            playerAction.SetHurtDirection(sender.position.z > trans.position.z);
                        }
                        else
                        {
                            if (!playerAction.IsAttackState())
                            {
                                playerAction.SetState(PlayerAction.ActionState.Hurt);
                            }
                            characterModelCtrl.PlayHurtEffect();
                        }
                        shipsContrl.healthy.HealthyValue -= newHealthyValue;
                        if(MusicManager.instance) MusicManager.instance.PlayHuman(MusicManager.Human.Hurt);
                    }
                    else
                    {
                        shipsContrl.healthy.HealthyValue = 0;
                        OnDead();
                    }
                    // Reports the rolled damage even when it exceeded the remaining health.
                    if (GameRunUI.instance) GameRunUI.instance.OnPlayerDropBlood(newHealthyValue);
                    return true;
                }
            }
        }
        return false;
    }

    public void OnDead()
    {
        // Started by name like the attack/defend effect coroutine.
        StartCoroutine("OnDeadCoroutine");
    }

    /// <summary>
    /// Waits out any forced hurt so the knockback ends first, then enters Dead and Die, disables
    /// input and snapshots the camera as the start of the death spline toward the target on the
    /// facing side.
    /// </summary>
    private IEnumerator OnDeadCoroutine()
    {
        while (playerAction.IsForceHurtState())
        {
            yield return 1;
        }
        playerAction.SetState(PlayerAction.ActionState.Dead);
        Master.GameState = GameState.Die;
        enableInput = false;
        CameraFollow.Instance.StopSmoothCameraShake();
        curTime = 0;
        initCameraPos = CameraFollow.Instance.cam[0].transform.position;
        initCameraRot = CameraFollow.Instance.cam[0].transform.rotation;
        initFieldOfView = CameraFollow.Instance.cam[0].fieldOfView;
        CameraFollow.Instance.ResetFieldOfView();
        deadTarget = IsDirectLeft() ? deadLeftTarget : deadRightTarget;
        CameraFollow.Instance.SetupSplineInterpolator(deadSplineData, deadTarget.position);
        PlayerEffect.instance.StopAllEffects();
        StopAttackDefendEffect();
        if(MusicManager.instance) MusicManager.instance.PlayHuman(MusicManager.Human.Dead);
    }

    /// <summary>
    /// Dispatches by tag to the component on the collider or its parents. Enemies get
    /// OnLightAttackHurt(true) on entry and (false) while contact lasts.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Obstacle"))
        {
            ObstacleComponent obstacleComp = collider.GetComponentInParent<ObstacleComponent>();
            if (obstacleComp != null)
            {
                obstacleComp.GetObstacle(this);
            }
        }
        else if (collider.CompareTag("Trap"))
        {
            TrapBase trap = collider.GetComponentInParent<TrapBase>();
            if (trap != null)
            {
                trap.TriggerEnterEvent();
            }
        }
        else if (collider.CompareTag("Boss"))
        {
            NianBoss boss = collider.GetComponentInParent<NianBoss>();
            if (boss != null)
            {
                boss.OnFireAttackHurt();
            }
        }
        else if (collider.CompareTag("Enemy"))
        {
            Enemy enemy = collider.GetComponentInParent<Enemy>();

            enemy.OnLightAttackHurt(true);
        }
    }
    public void OnTriggerStay(Collider collider)
    {
        if (collider.CompareTag("Enemy"))
        {
            Enemy enemy = collider.GetComponentInParent<Enemy>();
            enemy.OnLightAttackHurt(false);
        }
    }

    /// <summary>
    /// 0 = no push, 1 = armed and waiting for the player to reach the push point, 2 = pinned to it
    /// with input off.
    /// </summary>
    int enemyPushState;
    Enemy pushEnemy;
    Transform enemyPushPoint;
    float enemyPushOffset;
    /// <summary>
    /// dis is the player's signed distance past pushPoint along the enemy's forward. It arms only
    /// if dis ≥ −range; a player already behind the point is recorded with dis as the offset, so
    /// the point moves onto the player. With range 2: dis −1.5 gives offset −1.5, dis 0.5 gives 0,
    /// dis −3 does not arm.
    /// </summary>
    public void StartEnemyPush(Enemy enemy, Transform pushPoint, float range)
    {
        if (shipsContrl.healthy.HealthyValue > 0)
        {
            float dis = Vector3.Dot(enemy.GetForwardDirect(), trans.position - pushPoint.position);
            if (dis >= -range)
            {
                enemyPushOffset = dis < 0 ? dis : 0;
                enemyPushState = 1;
                pushEnemy = enemy;
                enemyPushPoint = pushPoint;
                // Hands the enemy the z distance from the push point to the enemy, widened by
                // sideOffset.
                enemy.SetPushEnemyData(Mathf.Abs(GetEnemyPushPoint().z - enemy.transform.position.z) + sideOffset, true);
            }
            else
            {
                enemyPushState = 0;
            }
        }
    }

    /// <summary>
    /// Push point shifted along the enemy's forward by enemyPushOffset, which is 0 or negative.
    /// </summary>
    Vector3 GetEnemyPushPoint()
    {
        return enemyPushPoint.position + pushEnemy.GetForwardDirect() * enemyPushOffset;
    }

    /// <summary>
    /// Ends any push. A pinned player gets input back, a cleared state and the hit through OnHurt;
    /// an armed push is simply dropped.
    /// </summary>
    public void StopEnemyPush(Enemy enemy, HurtType hurtType, float damage)
    {
        if (enemyPushState > 0)
        {
            enemy.SetPushEnemyData(0, false);
            if (enemyPushState == 2)
            {
                EnableInput = true;
                playerAction.SetState(PlayerAction.ActionState.None);
                instance.OnHurt(enemy.transform, hurtType, damage);
                PlayerEffect.instance.StopPushEffect();
            }
            enemyPushState = 0;
        }
    }

    /// <summary>
    /// Armed becomes pinned once the player is at or behind the push point (dot ≤ 0) and not in
    /// forced hurt. With a negative offset the dot is already 0, so pinning happens on the next
    /// update. While pinned, z is snapped to the point every frame.
    /// </summary>
    void UpdateEnemyPush()
    {
        if (enemyPushState == 1)
        {
            if (Vector3.Dot(pushEnemy.GetForwardDirect(), trans.position - GetEnemyPushPoint()) <= 0 && !playerAction.IsForceHurtState())
            {
                enemyPushState = 2;
                EnableInput = false;
                playerAction.SetState(PlayerAction.ActionState.Push);
                PlayerEffect.instance.ShowPushEffect();
            }
        }

        if (enemyPushState == 2)
        {
            Vector3 tmpPos = trans.position;
            tmpPos.z = GetEnemyPushPoint().z;
            trans.position = tmpPos;
        }
    }

    /// <summary>
    /// PK melee test. The AI's reach is a z window: facing right, [z+min, z+max]; facing left,
    /// [z−max, z−min]. The player's body is z ± sideOffset/2. AI at 5 facing right with reach 0.5–2
    /// gives [5.5, 7]; a player at 6 with sideOffset 1 spans [5.5, 6.5]. HasMixed compares the two.
    /// </summary>
    public bool CheckHurt(PlayerAttackData attackData, int beAtkKeyId)
    {
        if (PKAIControl.Instance.IsDirectLeft())
        {
            minAtkX = PKAIControl.Instance.trans.position.z - attackData.maxAttackDistance;
            maxAtkX = PKAIControl.Instance.trans.position.z - attackData.minAttackDistance;
        }
        else
        {
            minAtkX = PKAIControl.Instance.trans.position.z + attackData.minAttackDistance;
            maxAtkX = PKAIControl.Instance.trans.position.z + attackData.maxAttackDistance;
        }
		//判断一下两个人z轴上的差距在不在sideOffset的距离内
		minAtkXE = trans.position.z - sideOffset * 0.5f;
		maxAtkXE = trans.position.z + sideOffset * 0.5f;

        // Protected cases (defend or roll, frame protection, PK受伤浮空 or own PK skill) always return
        // false. Only DefendMoveBack takes chip damage: attack value × damageMultiple × 0.95–1.05,
        // at least 1, then × PK_HurtPercent × 0.1.
        if (playerAction.IsDefendOrRoll() || stateFrameProtect || playerAction.curState == PlayerAction.ActionState.PK受伤浮空 || IsPKSkilling())
        {
            // 在防御状态下被攻击时扣血
            if (playerAction.curState == PlayerAction.ActionState.DefendMoveBack)
            {
                if (shipsContrl.healthy.HealthyValue > 0 && playerAction.HasMixed(minAtkX, maxAtkX, minAtkXE, maxAtkXE))
                {
                    bool isCrit = false;
                    int val = (int)(PKAIControl.Instance.GetAttackValue(PKAIControl.Instance.GetAttack(), true, out isCrit) * attackData.damageMultiple * UnityEngine.Random.Range(0.95f, 1.05f));
                    if (val <= 0) val = 1;
                    val = (int)(val * shipsContrl.healthy.PK_HurtPercent * 0.1f);
                    shipsContrl.healthy.HealthyValue -= val;
                    if (shipsContrl.healthy.HealthyValue < 0)
                    {
                        shipsContrl.healthy.HealthyValue = 0;
                    }
                   if(PKGameRunPanel.instance) PKGameRunPanel.instance.OnPlayerDropBlood(val);
                }
                // 判断人物的死活
                if (shipsContrl.healthy.HealthyValue == 0)
                {
                    // Chip damage that empties health ends the PK here: the player enters PKDead,
                    // the AI wins, slow motion starts and the panel hides.
                    playerAction.SetState(PlayerAction.ActionState.PKDead, 1);

                    PKAIControl.Instance.hasWin = true;
                    GameControl.instance.StartSlow();
                    GameControl.instance.PKEND = true;
                    if (GameHelper.isGame)
                    {
                        PKGameRunPanel.Hide();
                    }
                    return false;
                }
            }

            // Defend-hurt feedback plays only when in reach and not already in the defend-hurt
            // animation, so back-to-back blocks don't restart it.
            if (playerAction.curState == PlayerAction.ActionState.DefendMoveBack && !characterModelCtrl.aniControl.IsName(playerAction.defendHurtAnimName))
            {
                if (playerAction.HasMixed(minAtkX, maxAtkX, minAtkXE, maxAtkXE))
                {
                    characterModelCtrl.aniControl.playDefendHurt();
                    playerAction.ShowDefendHurtEffect();
                    if (MusicManager.instance)
                    {
                        MusicManager.instance.OnPKDefendSound();
                        MusicManager.instance.PlayHuman(MusicManager.Human.DefendHurt);
                    }
                }
            }
            return false;
        }
        else
        {
            // Unprotected: the same attack key is ignored, as is a player higher above the AI than
            // maxAttackHeight. A hit in reach records its key and returns true.
            if (beAtkKeyId == beAttackedKeyId) return false;
            float distance = Vector3.Dot(Vector3.up, trans.position - PKAIControl.Instance.trans.position);
            if (distance > attackData.maxAttackHeight) return false;

            if (playerAction.HasMixed(minAtkX, maxAtkX, minAtkXE, maxAtkXE))
            {
                    beAttackedKeyId = beAtkKeyId;
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Applies a PK hit that got through: it turns to face the AI and deals the full PK damage,
    /// without the 0.1 chip factor. A fatal final hit (attackEnd) returns true with no knockback.
    /// Otherwise it sets knockback, ends the PK at 0 health and chooses airborne above height 1.5
    /// or grounded with the attack's hurtId. Returns false only after PK end.
    /// </summary>
    public bool OnPKHurt(PlayerAttackData attackData, bool attackEnd)
    {
        if (GameControl.instance.PKEND) return false;
        isInHurt = true;
        SeekAI();
        if (shipsContrl.healthy.HealthyValue > 0)
        {
            bool isCrit = false;
            int val = (int)(PKAIControl.Instance.GetAttackValue(PKAIControl.Instance.GetAttack(), true, out isCrit) * attackData.damageMultiple * UnityEngine.Random.Range(0.95f, 1.05f));
            if (val <= 0) val = 1;
            // 掉血
            val = (int)(val * shipsContrl.healthy.PK_HurtPercent);
            shipsContrl.healthy.HealthyValue -= val;
            if (shipsContrl.healthy.HealthyValue < 0)
            {
                shipsContrl.healthy.HealthyValue = 0;
            }
            if(MusicManager.instance) MusicManager.instance.PlayHuman(MusicManager.Human.Hurt);
            if (PKGameRunPanel.instance) PKGameRunPanel.instance.OnPlayerDropBlood(val);
        }

        if (shipsContrl.healthy.HealthyValue <= 0 && attackEnd)
        {
            return true;
        }
        else
        {
            // An airborne player keeps the higher of its current height and the new one, so a
            // juggle never lowers the player.
            if (playerAction.curHurtHeight > 0)
            {
                playerAction.hurtHeight = Mathf.Max(playerAction.curHurtHeight, attackData.enemyFlyHeight);
            }
            else
            {
                playerAction.hurtHeight = attackData.enemyFlyHeight;
            }
            playerAction.hurtGravity = attackData.enemyFlyGravity;
            playerAction.hurtDistance = attackData.enemyDistance;
            playerAction.accelerate = attackData.enemyAccelerate;

            // 判断人物的死活
            if (shipsContrl.healthy.HealthyValue == 0)
            {
                PKAIControl.Instance.hasWin = true;
                GameControl.instance.StartSlow();
                GameControl.instance.PKEND = true;
                if (GameHelper.isGame)
                {
                    PKGameRunPanel.Hide();
                }
            }


            if (playerAction.hurtHeight > 1.5)
            {
                playerAction.SetState(PlayerAction.ActionState.PK受伤浮空);
            }
            else
            {
                playerAction.SetState(PlayerAction.ActionState.PK受伤, attackData.hurtId);
            }
            return true;
        }
     
    }

    /// <summary>
    /// Skill hit: damage is the shared config's hurtValue, at least 1, × PK_HurtPercent, applied
    /// only when a skill instance is given. The first group of skill types uses a fixed knockback;
    /// the second reads it from the skill's SkillEnemyDataFSM component. Other types keep the
    /// previous knockback values. Health 0 ends the PK, and height above 1.5 chooses the airborne
    /// state.
    /// </summary>
    public void OnHurtSkill(SkillManage.TypeSkill m_typeSkill, SkillBase m_skillbase,Transform transform = null, bool isLastAttack = false)
    {
        if (SkillBase.s_skillConfig == null) return;
        isInHurt = true;
        // 掉血
        int val;
        if (shipsContrl.healthy.HealthyValue > 0 && m_skillbase != null)
        {
            val = (int)SkillBase.s_skillConfig.hurtValue;
            if (val <= 0) val = 1;
            val = (int) (val * shipsContrl.healthy.PK_HurtPercent);
            shipsContrl.healthy.HealthyValue -= val;
            if (shipsContrl.healthy.HealthyValue < 0)
            {
                shipsContrl.healthy.HealthyValue = 0;
            }
            if (MusicManager.instance) MusicManager.instance.PlayHuman(MusicManager.Human.Hurt);
            if (PKGameRunPanel.instance) PKGameRunPanel.instance.OnPlayerDropBlood(val);
        }
        SkillEnemyData enemyData = GetSkillEnemyData(m_typeSkill); 
        switch (m_typeSkill)
        {
            case SkillManage.TypeSkill.火龙卷:
            case SkillManage.TypeSkill.飓风:   
            case SkillManage.TypeSkill.龙卷风:
            case SkillManage.TypeSkill.雷霆万钧:
            case SkillManage.TypeSkill.龙卷风群:
               // Fixed knockback: height 2.5 (or more if already airborne), gravity 30, distance
               // 0.3, acceleration 3.
               if (playerAction.curHurtHeight > 0)
                   playerAction.hurtHeight = Mathf.Max(playerAction.curHurtHeight, 2.5f);
               else
                   playerAction.hurtHeight = 2.5f;

               playerAction.hurtGravity = 30;
               playerAction.hurtDistance = 0.3f;
               playerAction.accelerate = 3;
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
                 SkillEnemyDataFSM skill = (SkillEnemyDataFSM)enemyData;
                    if (playerAction.curHurtHeight > 0)
                        playerAction.hurtHeight = Mathf.Max(playerAction.curHurtHeight, skill.m_maxHeight);
                    else
                        playerAction.hurtHeight = skill.m_maxHeight;

                    playerAction.hurtGravity = skill.m_gravity;
                    playerAction.hurtDistance = skill.m_distance;
                    playerAction.accelerate = skill.m_accelerate;

                    break;
        }

        // 判断人物的死活
        if (shipsContrl.healthy.HealthyValue == 0)
        {
                PKAIControl.Instance.hasWin = true;
                GameControl.instance.StartSlow();
                GameControl.instance.PKEND = true;
                if (GameHelper.isGame)
                {
                    PKGameRunPanel.Hide();
                }
        }

        if (playerAction.hurtHeight > 1.5)
        {
            playerAction.SetState(PlayerAction.ActionState.PK受伤浮空);
        }
        else
        {
            playerAction.SetState(PlayerAction.ActionState.PK受伤);
        }

    }

    /// <summary>
    /// Cache keyed by the TypeSkillName name of the skill type; the component is looked up on
    /// SkillManage.instance by that name once, and a null result is cached as well.
    /// </summary>
    Dictionary<string, SkillEnemyData> skillEnemyDataDict = new Dictionary<string, SkillEnemyData>();
    public SkillEnemyData GetSkillEnemyData(SkillManage.TypeSkill type)
    {
        // None has no data and returns null without touching the cache.
        if (type == SkillManage.TypeSkill.None) return null;

        string skillName = ((SkillManage.TypeSkillName)type).ToString();
        if (skillEnemyDataDict.ContainsKey(skillName))
        {
            return skillEnemyDataDict[skillName];
        }
        else
        {
            SkillEnemyData skillData = SkillManage.instance.GetComponent(skillName) as SkillEnemyData;
            skillEnemyDataDict.Add(skillName, skillData);
            return skillData;
        }
    }

    /// <summary>
    /// Position saved when a PK skill starts; ResetPlayerPosBeforeSkill puts the player back there,
    /// and saving also marks the player as PK skilling, which Init clears.
    /// </summary>
    Vector3 skillStartPos;
    public void ResetPlayerPosBeforeSkill()
    {
        trans.position = skillStartPos;
    }
    public void SetPlayerPosBeforeSkill()
    {
        skillStartPos = trans.position;
        Instance.isPKSkilling = true;
    }

    /// <summary>
    /// PK skill hit test. Returns false after PK end, without a skill config, or while defending,
    /// rolling or frame-protected. In DefendMoveBack it first takes chip damage of hurtValue ×
    /// PK_HurtPercent × 0.3 (200 and 1 give 60) and may end the PK. Unprotected returns true.
    /// </summary>
    public bool CheckPKSkillHurt()
    {
        if (GameControl.instance.PKEND) return false;
        if (SkillBase.s_skillConfig == null) return false;
        if (playerAction.IsDefendOrRoll() || stateFrameProtect)
        {
              if (playerAction.curState == PlayerAction.ActionState.DefendMoveBack)
              {
                  if (shipsContrl.healthy.HealthyValue > 0)
                  {
                      int val = (int)SkillBase.s_skillConfig.hurtValue;
                      if (val <= 0) val = 1;
                      val = (int)(val * shipsContrl.healthy.PK_HurtPercent * 0.3f);
                      shipsContrl.healthy.HealthyValue -= val;
                      if (shipsContrl.healthy.HealthyValue < 0)
                      {
                          shipsContrl.healthy.HealthyValue = 0;
                      }
                      if (PKGameRunPanel.instance) PKGameRunPanel.instance.OnPlayerDropBlood(val);
                  }
                  // 判断人物的死活
                  if (shipsContrl.healthy.HealthyValue == 0)
                  {
                      playerAction.SetState(PlayerAction.ActionState.PKDead, 1);
                      PKAIControl.Instance.hasWin = true;
                      GameControl.instance.StartSlow();
                      GameControl.instance.PKEND = true;
                      if (GameHelper.isGame)
                      {
                          PKGameRunPanel.Hide();
                      }
                      return false;
                  }
              }

              // Same defend feedback as in CheckHurt, without the reach test.
              if (playerAction.curState == PlayerAction.ActionState.DefendMoveBack && !characterModelCtrl.aniControl.IsName(playerAction.defendHurtAnimName))
              {
                  characterModelCtrl.aniControl.playDefendHurt();
                  playerAction.ShowDefendHurtEffect();
                  if (MusicManager.instance)
                  {
                      MusicManager.instance.OnPKDefendSound();
                      MusicManager.instance.PlayHuman(MusicManager.Human.DefendHurt);
                  }
              }
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Stops every intro Animation and ParticleSystem collected in Awake.
    /// </summary>
    public void StopPKStartAni()
    {
        for (int i = 0; i < pkStartAnis.Length; i++)
        {
            pkStartAnis[i].Stop();
        }
        for (int i = 0; i < pkStartParticles.Length; i++)
        {
            pkStartParticles[i].Stop();
        }
    }

    /// <summary>
    /// Animations are set in normalized time on their default clip, while particles take time in
    /// seconds, hence two parameters.
    /// </summary>
    public void SetPKStartAnisTime(float normalTime, float time)
    {
        for (int i = 0; i < pkStartAnis.Length; i++)
        {
            pkStartAnis[i][pkStartAnis[i].clip.name].normalizedTime = normalTime;
        }
        for (int i = 0; i < pkStartParticles.Length; i++)
        {
            pkStartParticles[i].time = time;
        }

    }

    /// <summary>
    /// Starts the intro animations and particles, and the three opening sounds when a MusicManager
    /// exists.
    /// </summary>
    public void PlayPKStartAnis()
    {
        for (int i = 0; i < pkStartAnis.Length; i++)
        {
            pkStartAnis[i].Play();
        }
        for (int i = 0; i < pkStartParticles.Length; i++)
        {
            pkStartParticles[i].Play();
        }
        if (MusicManager.instance) StartCoroutine("PlayPKOpenningSound");
    }

    /// <summary>
    /// Cues 0, 1 and 2 play at 0 s, 0.6 s and 1.8 s after the start.
    /// </summary>
    private IEnumerator PlayPKOpenningSound()
    {
        MusicManager.instance.PKOpeningSound(0);
        yield return new WaitForSeconds(0.6f);
        MusicManager.instance.PKOpeningSound(1);
        yield return new WaitForSeconds(1.2f);
        MusicManager.instance.PKOpeningSound(2);
    }

    /// <summary>
    /// Finisher damage applied directly with no protection checks; at 0 health the PK ends with
    /// PKDead parameter 2.
    /// </summary>
    public void OnPKFinishHurt(int attackValue)
    {
        if (shipsContrl.healthy.HealthyValue > 0)
        {
            shipsContrl.healthy.HealthyValue -= attackValue;
            if (shipsContrl.healthy.HealthyValue < 0)
            {
                shipsContrl.healthy.HealthyValue = 0;
            }
            if (PKGameRunPanel.instance) PKGameRunPanel.instance.OnPlayerDropBlood(attackValue);
        }

        if (shipsContrl.healthy.HealthyValue == 0)
        {
            playerAction.SetState(PlayerAction.ActionState.PKDead, 2);

            PKAIControl.Instance.hasWin = true;
            GameControl.instance.StartSlow();
            GameControl.instance.PKEND = true;
            if (GameHelper.isGame)
            {
                PKGameRunPanel.Hide();
            }
        }
    }

    /// <summary>
    /// Bullet damage is ignored after PK end, while defending or rolling, while skilling and during
    /// finisher action or hurt. Death is declared only while the player is grounded (curHurtHeight
    /// ≤ 0).
    /// </summary>
    public void OnHurtBullet(int attackValue)
    {
        if (GameControl.instance.PKEND) return;
        if (playerAction.IsDefendOrRoll() || IsPKSkilling() 
            || playerAction.curState == PlayerAction.ActionState.PKFinishAction 
            || playerAction.curState == PlayerAction.ActionState.PKFinishHurt) return;
        if (shipsContrl.healthy.HealthyValue > 0)
        {
            shipsContrl.healthy.HealthyValue -= attackValue;
            if (shipsContrl.healthy.HealthyValue < 0)
            {
                shipsContrl.healthy.HealthyValue = 0;
            }
            if (PKGameRunPanel.instance) PKGameRunPanel.instance.OnPlayerDropBlood(attackValue);
        }

        if (shipsContrl.healthy.HealthyValue == 0 && playerAction.curHurtHeight <= 0)
        {
            playerAction.SetState(PlayerAction.ActionState.PKDead, 1);

            PKAIControl.Instance.hasWin = true;
            GameControl.instance.StartSlow();
            GameControl.instance.PKEND = true;
            if (GameHelper.isGame)
            {
                PKGameRunPanel.Hide();
            }
        }
    }

    /// <summary>
    /// Eased speed actually moved each frame; it trails CurrentSpeed by moveDamp.
    /// </summary>
    [HideInInspector]
    public float moveSpeed;
    [HowinInspectorLabel("缓动速率")]
    public float moveDamp = 5;
    /// <summary>
    /// Gap kept from every z bound and the player's body width in PK reach tests, half of it on
    /// each side.
    /// </summary>
    public float sideOffset = 1f;

    /// <summary>
    /// How far PositionFix lets the player close in past the two sideOffsets toward the AI.
    /// </summary>
    public float pkAiOffset = 0.3f;

    /// <summary>
    /// Shows or hides the pet container, only when a pet exists.
    /// </summary>
    public void ShowPet()
    {
        if (shipsContrl.isHavePet)
        {
            shipsContrl.PetContainer.SetActive(true);
        }
    }

    public void HidePet()
    {
        if (shipsContrl.isHavePet)
        {
            shipsContrl.PetContainer.SetActive(false);
        }
    }
    float minZValue;
    float maxZValue;
    Vector3 tempPos;
    /// <summary>
    /// Keeps a PK player on its own side of the AI. Facing right, z stays between the left screen
    /// side + sideOffset and AI z − AI sideOffset − sideOffset + pkAiOffset, itself kept on screen.
    /// A rolling AI frees the whole screen, and an empty range pins z to the screen-side end.
    /// Screen [0, 20], both offsets 1, pkAiOffset 0.3 and AI at 10 give [1, 8.3]. Facing left
    /// mirrors this.
    /// </summary>
    public Vector3 PositionFix(Vector3 pos)
    {

        if (turnDir == TurnDir.Right)
        {
            minZValue = CameraFollow.Instance.leftScreenSide + sideOffset;
            if (PKAIControl.Instance.IsRoll())
            {
                maxZValue = CameraFollow.Instance.rightScreenSide - sideOffset;
            }
            else
            {
                maxZValue = Mathf.Clamp(PKAIControl.Instance.trans.position.z - PKAIControl.Instance.sideOffset - sideOffset + pkAiOffset, CameraFollow.Instance.leftScreenSide + sideOffset, CameraFollow.Instance.rightScreenSide - sideOffset);
            }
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
            if (PKAIControl.Instance.IsRoll())
            {
                minZValue = CameraFollow.Instance.leftScreenSide + sideOffset;
            }
            else
            {
                minZValue = Mathf.Clamp(PKAIControl.Instance.trans.position.z + PKAIControl.Instance.sideOffset + sideOffset - pkAiOffset, CameraFollow.Instance.leftScreenSide + sideOffset, CameraFollow.Instance.rightScreenSide - sideOffset);
            }
            maxZValue = CameraFollow.Instance.rightScreenSide - sideOffset;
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
}
