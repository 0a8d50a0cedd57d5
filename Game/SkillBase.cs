/*
 * Runs the life cycle of one skill effect, either in battle or in a preview scene. The m_isGame
 * flag switches every camera, actor and parent lookup between the battle singletons and
 * PreviewScenes. create instantiates the prefab and sets the static shared state (config, PK AI
 * flag, current skill). initSkill then measures the screen edges, may turn the actor, lets the
 * subclass initialise and starts coroutine_skill. The coroutine pauses enemies and plays sound. It
 * then runs an optional BQ phase, calls the animation callback, runs a delay phase and finally a
 * timed main phase that calls UpdateSkill each running frame. It ends in OnSkillEnd, which
 * restores state and destroys the object. ClearSkill aborts whatever is running.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

public class SkillBase : MonoBehaviour
{
    /// <summary>
    /// Signature of the animation callback that create stores and coroutine_skill invokes once.
    /// </summary>
    public delegate void CallBack_Void_SkillBase(SkillBase sb);

    //技能类型
    public SkillManage.TypeSkill m_type;
    //能够击飞
    public bool m_isHitFly = false;
    //是否设置宝器
    public bool m_isEffectBQ = false;
    //设置宝器镜头
    public bool m_isEffectBQCamera = false;
    /// <summary>
    /// Camera object shown during the BQ phase. It is destroyed, and the main camera re-enabled,
    /// once that phase's wait finishes.
    /// </summary>
    private GameObject m_objectCameraBQ;
    /// <summary>
    /// Length of the main phase in running seconds. m_FdurtionTimeSelf counts up to it.
    /// </summary>
    public float m_FdurationTime;

    /*震屏*/
    public bool m_isShakeScreen = false;
    /// <summary>
    /// Main-phase time at which the shake fires once. The strength and rate parameters are used
    /// only when no skill camera object exists.
    /// </summary>
    public float m_FshakeDelay = 1f;
    public float m_FshakeDuration = 0f;
    public float m_FshakeRateStart;
    public float m_FshakeRateFinish;
    public float m_FshakeRateStrengthStart;
    public float m_FShakeRateStrengthFinish;

    /*变色*/
    public bool m_isColor = false;
    /// <summary>
    /// Main-phase time at which the colour effect fires once, with the duration, two dela values
    /// and background passed through.
    /// </summary>
    public float m_FcolorDelay = 0f;
    public float m_FcolorDuration;
    public float m_FcolorDela1;
    public float m_FcolorDela2;
    public Color m_colorBackground;

    /// <summary>
    /// Fraction of screen width used in initDataSelf for the turning test. For example, 0.2 on a
    /// 1000 px screen tests the points at x = 200 and x = 800.
    /// </summary>
    public float m_screenTurn;

    [HowinInspectorLabel("结束后回到开始位置")]
    public bool resetStartPos = false;

    /// <summary>
    /// Length of the delay phase between the animation callback and the main phase.
    /// </summary>
    public float m_FdelaySkill;

    /// <summary>
    /// Per-run timers and one-shot flags; initDataSelf zeroes all of them on each initSkill.
    /// </summary>
    protected float m_FdelaySkillSelf;
    protected float m_FdurationBQSelf;
    protected bool m_isShakeScreenSelf;
    protected float m_FdurtionTimeSelf;
    protected bool m_isColorSelf;

    /// <summary>
    /// World points at the left and right screen edges, at the player's screen height and depth.
    /// Subclasses read them in initData and UpdateSkill.
    /// </summary>
    protected Vector3 m_vec3ScreenPointLeft;
    protected Vector3 m_vec3ScreenPointRight;
    protected Vector3 m_vec3PlayerPointStart;
    private bool m_isFinish = false;
    public bool isFinish { get { return m_isFinish; } }



    /*播放技能音乐*/
    [System.Serializable]
    public class SkillEffect
    {
        /// <summary>
        /// isPlay gates the sound, index is passed to MusicManager, and delay is in seconds before
        /// playback.
        /// </summary>
        public bool isPlay = false;
        public int index = 0;
        public float delay = 0;
    }

    /// <summary>
    /// Most recently created skill. ClearSkill ends it, and OnSkillEnd clears it.
    /// </summary>
    static SkillBase curSkill;

    /// <summary>
    /// Static, so every instance shares it and each create overwrites it. It selects PK AI or
    /// player for all actor lookups.
    /// </summary>
    public static bool userIsPKAI;

    /// <summary>
    /// Invoked once after the BQ phase, then set to null.
    /// </summary>
    private CallBack_Void_SkillBase m_callbackSkillAnimaiton;

    public bool m_isGame;
    /// <summary>
    /// In battle, returns the PK AI or the player transform according to userIsPKAI; otherwise, the
    /// preview model.
    /// </summary>
    public Transform m_playerTransform
    {
        get
        {
            if (m_isGame)
            {//如果是战斗中，返回主角位置.
                if (userIsPKAI)
                {
                    return PKAIControl.Instance.trans;
                }
                else
                    return PlayerControl.Instance.trans;
            }
            else
            {//如果不是战斗中，返回模特位置.
                return s_playerModelControl.transform;
            }
        }
    }

    /// <summary>
    /// In battle, registers with SkillManage and adds the object to s_listSkill, so that ClearSkill
    /// can destroy it.
    /// </summary>
    public void SetGame(bool isGame)
    {
        m_isGame = isGame;
        if (isGame)
        {
            SkillManage.instance.SetSkillBaseCurrent(this);
            addObjectSkill(gameObject);
        }
    }

    public static string getEffectBQ()
    {
        return "Skill/SkillBaoQi";
    }

    /// <summary>
    /// Every phase timer advances only while this is true, so a non-running game state freezes the
    /// skill. In preview it is always true.
    /// </summary>
    public bool m_isRun
    {
        get
        {
            if (m_isGame)
            {
                return Master.GameState == GameState.Running;
            }
            else
            {
                return true;
            }
        }
    }

    static PlayerModelController s_playerModelControl
    {
        get
        {
            return PreviewScenes.instance.m_modelControlRole;
        }
    }

    static PlayerAction _actionPlayer;
    /// <summary>
    /// Lazily cached. Unity's null check also treats a destroyed component as null, which causes it
    /// to be fetched again.
    /// </summary>
    public static PlayerAction s_actionPlayer
    {
        get
        {
            if (_actionPlayer == null)
            {
                _actionPlayer = PlayerControl.Instance.GetComponent<PlayerAction>();
            }
            return _actionPlayer;
        }
    }

    static PetAction _petAction;
    public static PetAction s_actionPet
    {
        get
        {
            if (_petAction == null)
            {
                _petAction = PetControl.instance.GetComponent<PetAction>();
            }
            return _petAction;
        }
    }

    [HideInInspector]
    public bool m_isPet = false;

    public bool m_isPauseEnemy = true;

    public int m_animationID = 1;

    public bool m_isSpecialCamera;
    protected bool m_isSpecialCameraSelf;
    protected GameObject m_objectCamera;
    public Vector3 m_camera_PositonLeft;
    public Vector3 m_camera_RotationLeft;
    public Vector3 m_camera_PositionRight;
    public Vector3 m_camera_RotationRight;

    public SkillEffect m_skillMusicDelay;

    public string m_stringFinishEvent;

    public float  m_durationDontHurt = 0f;//伤害无敌时间

    /// <summary>
    /// Skill root objects registered through SetGame(true).
    /// </summary>
    public static List<GameObject> s_listSkill = new List<GameObject>();

    public static SkillConfig s_skillConfig = null;

    /// <summary>
    /// Ignores duplicates, so each object appears in the list once.
    /// </summary>
    public static void addObjectSkill(GameObject obj)
    {
        if (!s_listSkill.Contains(obj))
        {
            s_listSkill.Add(obj);
        }
    }

    public static void removeObjectSkill(GameObject obj)
    {
        s_listSkill.Remove(obj);
    }

    /// <summary>
    /// Ends the current skill first; OnSkillEnd resets its own state and destroys it. The loop then
    /// destroys a snapshot of the list, so changes to the list during destruction do not disturb
    /// it.
    /// </summary>
    public static void ClearSkill()
    {
        if (curSkill != null)
            curSkill.OnSkillEnd();

        GameObject[] arr = new GameObject[s_listSkill.Count];
        s_listSkill.CopyTo(arr);

        for (int i = 0; i < arr.Length; i++)
        {
            SkillHelper.DestroyObjectDelay(arr[i], 0, null);
        }
        s_listSkill.Clear();

        // Resets manager state, camera, colour and shake whether or not a skill was running.
        SkillManage.instance.SetState(SkillManage.TypeSkill.None, false);
        CameraFollow.Instance.SetCameraEnable(true);
        CameraFollow.Instance.colorEffect.StopColor();
        CameraFollow.Instance.shakeEffect.HideShakeEffect();

        if (EnemyManager.instance != null)
        {
            //恢复所有怪物的状态
            EnemyManager.instance.ResumeAllEnemysBySkill();
        }
    }

    /// <summary>
    /// In battle, the state goes to the player's action; in preview, only the index reaches the
    /// model.
    /// </summary>
    public void SetStateSkillNext(PlayerAction.ActionState state,int index)
    {
        if (m_isGame)
        {
                s_actionPlayer.SetStateSkillNext(state, index);
        }
        else
        {
            s_playerModelControl.playSkillNext(index);
        }
    }

    /// <summary>
    /// Same routing as SetStateSkillNext, with id passed as the skill to play.
    /// </summary>
    public void SetState(PlayerAction.ActionState state,int id)
    {
        if (m_isGame)//如果是战斗中
        {
                s_actionPlayer.SetState(state, id);
        }
        else//如果不是战斗
        {
            s_playerModelControl.playSkill(id);
        }
    }

    /// <summary>
    /// This property, m_cameraShakeEffect and m_camera follow one rule: battle uses CameraFollow,
    /// preview uses PreviewScenes.
    /// </summary>
    public CameraColorEffect m_cameraColorEffect
    {
        get
        {
            if (m_isGame)
            {
                return CameraFollow.Instance.colorEffect;
            }
            else
            {
                return PreviewScenes.instance.m_cameraColorEffect;
            }
        }
    }

    public ShakeEffect m_cameraShakeEffect
    {
        get
        {
            if (m_isGame)
            {
                return CameraFollow.Instance.shakeEffect;
            }
            else
            {
                return PreviewScenes.instance.m_cameraShakeEffect;
            }
        }
    }

    public Camera m_camera
    {
        get
        {
            if (m_isGame)
            {
                return CameraFollow.Instance.GetMainCamera();
            }
            else
            {
                return PreviewScenes.instance.m_camera;
            }
        }
    }

    public void setCameraEnabled(bool enabled)
    {
        if (m_isGame)
        {
            CameraFollow.Instance.SetCameraEnable(enabled);
        }
        else
        {
            PreviewScenes.instance.m_camera.gameObject.SetActive(enabled);
        }
    }

    /// <summary>
    /// Null in battle, so SetParent puts effects at the scene root; in preview they go under the
    /// preview skill parent.
    /// </summary>
    public Transform m_transformParent
    {
        get
        {
            if (m_isGame)
                return null;
            else
                return PreviewScenes.instance.m_transformSkillParent;
        }
    }

    /// <summary>
    /// For each skill id, instantiates the base prefab, then _1, _2 and so on, until a name fails
    /// to load. For example, if _3 is missing, the base, _1 and _2 are handled. For each found name
    /// it makes SkillCache.number - 1 extra copies, or none if the component is absent, and
    /// destroys every copy straight away.
    /// </summary>
    public static void initCache(List<int> skill)
    {
        for (int i = 0; i < skill.Count; i++)
        {
            GameObject effect = null;
            string nameEffect = "";
            int count = 0;
            while (true)
            {
                nameEffect = count == 0 ? getStringName((SkillManage.TypeSkill)skill[i]) : getStringName((SkillManage.TypeSkill)skill[i]) + "_" + count;
                effect = SkillHelper.InstanceObject(nameEffect);
                if (effect == null)
                    break;

                SkillCache skillCache = effect.GetComponent<SkillCache>();
                int number = skillCache == null ? 0 : skillCache.number - 1;
                GameObject temp;
                while (number > 0)
                {
                    temp = SkillHelper.InstanceObject(nameEffect);
                    SkillHelper.DestroyObjectDelay(temp, 0, null);
                    number--;
                }

                SkillHelper.DestroyObjectDelay(effect, 0, null);
                count++;
            }
        }
    }

    /// <summary>
    /// Sets the static config and PK flag before instance setup, so SetGame and initSkillBase see
    /// them. Returns null when the prefab is missing.
    /// </summary>
    public static SkillBase create(SkillManage.TypeSkill type, SkillConfig skill, bool isGame, bool isPet, CallBack_Void_SkillBase callbackSkillAnimation, bool isPKAI = false)
    {   
        userIsPKAI = isPKAI;
        s_skillConfig = skill;
        
        GameObject o = SkillHelper.InstanceObject(getStringName(type));
        if (o == null)
            return null;

        SkillBase skillBase = o.GetComponent<SkillBase>();
        skillBase.SetGame(isGame);
        SkillCollider.initSkillBase(o, skillBase, false ,userIsPKAI);
        skillBase.m_callbackSkillAnimaiton = callbackSkillAnimation;
        skillBase.m_isPet = isPet;
        skillBase.m_isFinish = false;

        curSkill = skillBase;
        return skillBase;
    }

    /// <summary>
    /// Appends the enum member's name, so the member X maps to "Skill/Skill_X". Subclasses add
    /// suffixes such as _1 or _camera to this name.
    /// </summary>
    public static string getStringName(SkillManage.TypeSkill type)
    {
        return "Skill/Skill_" + type;
    }

    public static string getStringNameBQ()
    {
        return "Skill/SkillBaoQi_camera";
    }

    /// <summary>
    /// initDataSelf runs first because subclass initData reads the screen points and camera it
    /// sets. Stopping the coroutine before starting it keeps a repeated call from running two
    /// copies.
    /// </summary>
    public void initSkill()
    {
        initDataSelf();
        initData();

        StopCoroutine("coroutine_skill");
        StartCoroutine("coroutine_skill");
    }

    private void initDataSelf()
    {
        m_objectCameraBQ = null;

        // Start point where the BQ effect, the BQ camera and the skill camera are placed.
        m_vec3PlayerPointStart = m_playerTransform.position;
        // The z component keeps the edge points below at the player's distance from the camera.
        Vector3 vector = m_camera.WorldToScreenPoint(m_playerTransform.position);
        // In preview, the render target's width is used instead of the screen's.
        int width = m_isGame ? Screen.width : DataController.instance.m_render.width;

        Vector3 dir1 = m_camera.ScreenToWorldPoint(new Vector3(width * m_screenTurn, vector.y, vector.z));
        Vector3 dir2 = m_camera.ScreenToWorldPoint(new Vector3(width * (1 - m_screenTurn), vector.y, vector.z));
        // Facing is forward, flipped when localScale.x is negative. If it points toward the left
        // test point, the actor turns right. The second test reads the facing again, after any
        // turn made here.
        if (Vector3.Dot(m_playerTransform.forward * (m_playerTransform.localScale.x < 0 ? -1 : 1), dir1 - m_playerTransform.position) > 0)
        {
            if (userIsPKAI)
            {
                if (PKAIControl.Instance)
                    PKAIControl.Instance.TurnRight();
            }
            else
            {
                if (PlayerControl.Instance)
                    PlayerControl.Instance.TurnRight();
            }
        }

        if (Vector3.Dot(m_playerTransform.forward * (m_playerTransform.localScale.x < 0 ? -1 : 1), dir2 - m_playerTransform.position) < 0)
        {
            if (userIsPKAI)
            {
                if (PKAIControl.Instance)
                    PKAIControl.Instance.TurnLeft();
            }
            else
            {
                if (PlayerControl.Instance)
                    PlayerControl.Instance.TurnLeft();
            }
        }

        // Edges span the full width, 0 to width, at the player's height and depth.
        m_vec3ScreenPointLeft = m_camera.ScreenToWorldPoint(new Vector3(0, vector.y, vector.z));
        m_vec3ScreenPointRight = m_camera.ScreenToWorldPoint(new Vector3(width, vector.y, vector.z));

        // Clears the one-shot flags and timers so a reused instance starts fresh.
        m_isShakeScreenSelf = m_isColorSelf = m_isSpecialCameraSelf = false;
        m_FdurtionTimeSelf = m_FdelaySkillSelf = m_FdurationBQSelf = 0;

        // Moves the skill root to the right parent and onto the player.
        transform.SetParent(m_transformParent);
        transform.position = m_playerTransform.position;
    }

    protected virtual void initData() { }

    /// <summary>
    /// Cancels any pending invoke, so repeated calls leave only one play scheduled after
    /// m_skillMusicDelay.delay.
    /// </summary>
    public void playMusicEffect(int id)
    {
        if (m_skillMusicDelay.isPlay)
        {
            CancelInvoke("invoke_playEffect");
            Invoke("invoke_playEffect", m_skillMusicDelay.delay);
        }
    }

    void invoke_playEffect()
    {
        MusicManager.PlayOneShotUI("SkillMusicEffect", false, m_skillMusicDelay.index);
    }

    /// <summary>
    /// Phases, in order: enemy pause and sound, optional BQ wait, animation callback, delay phase,
    /// main phase, OnSkillEnd. Each wait counts time only on frames where m_isRun is true.
    /// </summary>
    IEnumerator coroutine_skill()
    {
        // Matched by the resume in OnSkillEnd, which uses the same two conditions.
        if (m_isGame && m_isPauseEnemy)
        {
            if (EnemyManager.instance != null)
                EnemyManager.instance.PauseAllEnemysBySkill();
        }

        // Removes a skill camera left from an earlier run of this instance.
        if (m_objectCamera != null)
        {
            SkillHelper.DestroyObjectDelay(m_objectCamera, 0, null);
            m_objectCamera = null;
        }

        //播放技能音乐
        if (m_isGame)
        {

            if (MusicManager.instance && s_skillConfig != null)
            {
                MusicManager.instance.PlaySkillSound(s_skillConfig.skillID);

                if (s_skillConfig != null)
                    playMusicEffect(s_skillConfig.skillID);
            }                
        }

        // BQ phase: a prelude effect and actor state, plus an optional dedicated camera, held for
        // SkillBaoQi.duration.
        if (m_isEffectBQ)
        {
            if (m_isGame)//如果是战斗中
            {
                if (userIsPKAI)
                {
                    PKAIControl.Instance.aiAction.SetState(AIActionState.SkillBQ);
                }
                else
                    s_actionPlayer.SetState(PlayerAction.ActionState.SkillBQ);
            }
            else//如果不是战斗
            {
                s_playerModelControl.playSkillBQ();
            }

            var temp = SkillHelper.InstanceObject(getEffectBQ());
            SkillCollider.initSkillBase(temp, this, false ,userIsPKAI);
            temp.transform.SetParent(m_transformParent);
            temp.transform.position = m_vec3PlayerPointStart;
            // Mirrors the effect along z for a left-facing actor.
            if (SkillHelper.isLeft(m_playerTransform))
            {
                temp.transform.localScale = new Vector3(1, 1, -1);
            }
            else
            {
                temp.transform.localScale = Vector3.one;
            }
            temp.transform.localRotation = Quaternion.identity;
            var skillBQ = temp.GetComponent<SkillBaoQi>();
            SkillHelper.DestroyObjectDelay(temp, skillBQ.liftTime, null);
            if (m_isEffectBQCamera)
            {
                m_objectCameraBQ = SkillHelper.InstanceObject(getStringNameBQ());
                SkillCollider.initSkillBase(m_objectCameraBQ, this, false ,userIsPKAI);
                m_objectCameraBQ.transform.SetParent(m_transformParent);
                m_objectCameraBQ.transform.position = m_vec3PlayerPointStart;
                m_objectCameraBQ.transform.localScale = Vector3.one;
                m_objectCameraBQ.transform.localRotation = Quaternion.identity;
                // The main camera stays off until the BQ camera is destroyed after the wait.
                setCameraEnabled(false);
            }
            while (m_FdurationBQSelf < skillBQ.duration)
            {
                if (m_isRun)
                {
                    m_FdurationBQSelf += Time.deltaTime;
                }
                yield return null;
            }
        }

        if (m_objectCameraBQ != null)
        {
            SkillHelper.DestroyObjectDelay(m_objectCameraBQ, 0, null);
            setCameraEnabled(true);
            m_objectCameraBQ = null;
        }

        // Reached right after the sound step when m_isEffectBQ is false.
        m_callbackSkillAnimaiton(this);
        m_callbackSkillAnimaiton = null;

        // Delay phase; subclasses get UpdateSkillDelay on each running frame.
        while (m_FdelaySkillSelf < m_FdelaySkill)
        {
            if (m_isRun)
            {
                m_FdelaySkillSelf += Time.deltaTime;
                UpdateSkillDelay();
            }
            yield return null;
        }

        // Turned off again in OnSkillEnd under the same conditions.
        if (m_isPuzzyCamera && m_isGame)
        {
            if (GameRunUI.instance)
                GameRunUI.instance.m_tipsUI.PlayFuzzyCamera(true);
        }

        //技能开始播放后计时开始
        while (m_FdurtionTimeSelf < m_FdurationTime)
        {
            if (m_isRun)
            {
                // Time is added before the triggers and UpdateSkill, so on the first running frame
                // they already see a time above zero.
                m_FdurtionTimeSelf += Time.deltaTime;

                // The skill camera is created on the first running frame of the main phase and
                // replaces the main camera until OnSkillEnd.
                if (m_isSpecialCamera && !m_isSpecialCameraSelf)
                {
                    m_isSpecialCameraSelf = true;
                    m_objectCamera = SkillHelper.InstanceObject(getStringName(m_type) + "_camera");
                    SkillCollider.initSkillBase(m_objectCamera, this, false ,userIsPKAI);
                    setCameraEnabled(false);

                    m_objectCamera.transform.SetParent(m_transformParent);
                    m_objectCamera.transform.position = m_vec3PlayerPointStart;
                    m_objectCamera.transform.localScale = Vector3.one;
                    m_objectCamera.transform.localRotation = Quaternion.identity;
                    Camera camera = m_objectCamera.GetComponentInChildren<Camera>();
                    if (SkillHelper.isLeft(m_playerTransform))
                    {
                        camera.transform.localPosition = m_camera_PositonLeft;
                        camera.transform.localRotation = Quaternion.Euler(m_camera_RotationLeft);
                    }
                    else
                    {
                        camera.transform.localPosition = m_camera_PositionRight;
                        camera.transform.localRotation = Quaternion.Euler(m_camera_RotationRight);
                    }
                }
                // When a skill camera exists, its own ShakeEffect runs with its own settings;
                // otherwise the main shake uses the parameters configured here.
                if (m_isShakeScreen && !m_isShakeScreenSelf && m_FdurtionTimeSelf >= m_FshakeDelay)
                {
                    m_isShakeScreenSelf = true;
                    if (m_objectCamera != null)
                    {
                        ShakeEffect shakeEffect = m_objectCamera.GetComponentInChildren<ShakeEffect>();
                        if (shakeEffect != null)
                        {
                            shakeEffect.ShowShakeEffect();
                        }
                    }
                    else
                    {
                        m_cameraShakeEffect.ShowShakeEffect(m_FshakeDuration, m_FshakeRateStart, m_FshakeRateFinish, m_FshakeRateStrengthStart, m_FShakeRateStrengthFinish);
                    }
                }
                if (m_isColor && !m_isColorSelf && m_FdurtionTimeSelf >= m_FcolorDelay)
                {
                    m_isColorSelf = true;
                    // In battle, when the player layer is not drawn, the second camera in
                    // CameraFollow.cam is switched off.
                    if (m_isGame && !m_isLayerPlayer)
                    {
                        CameraFollow.Instance.cam[1].enabled = false;
                    }
                    m_cameraColorEffect.ShowCameraColor(m_FcolorDuration, m_FcolorDela1, m_FcolorDela2, m_colorBackground, SkillHelper.getLayerSkillHideLayer(m_isLayerPlayer));
                }
                // Subclass per-frame work, called only on running frames.
                UpdateSkill();
            }
            yield return null;
        }

        OnSkillEnd();
    }
    public bool m_isLayerPlayer = true;

    public bool m_isPuzzyCamera = false;

    /// <summary>
    /// ClearSkill also calls this. The order is: camera, pet, subclass hook, enemies, manager and
    /// actor state, statics, finish flag, and finally destruction of the object.
    /// </summary>
    public void OnSkillEnd()
    {
        if (m_isPuzzyCamera && m_isGame)
        {
            if (GameRunUI.instance)
                GameRunUI.instance.m_tipsUI.PlayFuzzyCamera(false);
        }
        if (m_objectCamera != null)
        {
            setCameraEnabled(true);
            SkillHelper.DestroyObjectDelay(m_objectCamera, 0, null);
            m_objectCamera = null;
        }

        if (m_isPet && m_isGame)
        {
            s_actionPet.SetState(PetAction.ActionState.Wolk);
        }

        // Runs before the state resets and destruction, so subclasses can still use their objects.
        UpdateSkillEnd();
        if (m_isGame)
        {
            if (m_isPauseEnemy)
            {
                if (EnemyManager.instance != null)
                {
                    EnemyManager.instance.ResumeAllEnemysBySkill();
                }
            }

            SkillManage.instance.SetState(SkillManage.TypeSkill.None, m_isPet);

            // Pet skills leave player and PK AI state untouched.
            if (!m_isPet)
            {
                if (userIsPKAI)
                {
                    PKAIControl.Instance.isPKSkilling = false;
                    // Returns the actor to its pre-skill position only in PK mode.
                    if (resetStartPos && GameControl.instance.isPKMode)
                    {
                        PKAIControl.Instance.ResetPlayerPosBeforeSkill();
                    }
                    PKAIControl.Instance.SetState(PKAIState.站立, 0);
                }
                else
                {
                    PlayerControl.Instance.isPKSkilling = false;
                    if (resetStartPos && GameControl.instance.isPKMode)
                    {
                        PlayerControl.Instance.ResetPlayerPosBeforeSkill();
                    }
                    s_actionPlayer.SetState(PlayerAction.ActionState.None);
                }
                
            }

            s_skillConfig = null;
        }

        //清空curSkill
        curSkill = null;
        // Callers can poll isFinish to learn that the skill has ended.
        m_isFinish = true;

        SkillHelper.DestroyObjectDelay(gameObject, 0, null);
    }

    protected virtual void UpdateSkillEnd() { }
    protected virtual void UpdateSkillDelay() { }
    protected virtual void UpdateSkill() { }

    /// <summary>
    /// Hurts any entering collider that carries EnemyBase, passing this skill's type; other
    /// colliders are ignored.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        EnemyBase eBase = other.GetComponent<EnemyBase>();
        if (eBase == null)
            return;

        eBase.OnHurtSkill(m_type, this, base.transform);
    }
}
