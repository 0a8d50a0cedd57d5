/*
 * Moves a spawned skill piece toward a target point, plays camera shake and color effects at
 * chosen stages, and applies skill hits to what its trigger colliders touch. initSkillBase must
 * bind the owning SkillBase first, since skill type, pause state and effects are all read through
 * it; initSkill then starts the movement coroutine. Hits land on EnemyBase objects in normal play,
 * or between PlayerControl and PKAIControl in PK mode, either at once or after m_delay. Waiting
 * targets are tracked so OnDisable can release or settle them. A second coroutine can blink the
 * colliders and mark the final on-window as the last trigger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能子物件碰撞体
/// </summary>
public class SkillCollider : MonoBehaviour
{
    /// <summary>
    /// 抖动震屏的震屏枚举类型
    /// </summary>
    public enum TypeShake : int
    {
        /** 没触发 **/
        None,
        /** 启动触发 **/
        Awake,
        /** 移动完成触发 **/
        MoveComplete,
        /** 碰撞到物体触发 **/
        ColliderEnenemy,
        /** 所有情况触发 **/
        All,
    }

    /// <summary>
    /// 抖动震屏时间
    /// </summary>
    public float m_FshakeDuration;
    /// <summary>
    /// 抖动震屏时间变化频率
    /// </summary>
    public float m_FshakeRate;
    /// <summary>
    /// 抖动震屏的抖动强度
    /// </summary>
    public float m_FshakeShakeStrength;
    /// <summary>
    /// 震屏变幻持续时间
    /// </summary>
    public float m_FcolorDuration;
    /// <summary>
    /// 震屏背景色持续时间
    /// </summary>
    public float m_FcolorDela1;
    /// <summary>
    /// 震屏背景色持续时间
    /// </summary>
    public float m_FcolorDela2;
    /// <summary>
    /// 震屏色彩
    /// </summary>
    public Color m_colorBackground;

    /// <summary>
    /// 移动速度
    /// </summary>
    private float m_Fspeed;
    /// <summary>
    /// 移动的加速度
    /// </summary>
    private float m_FspeedAdd;
    /// <summary>
    /// 旋转速度
    /// </summary>
    private float m_FrotateSpeed;
    /// <summary>
    /// 旋转载
    /// </summary>
    private float m_FrotateSpeedAdd;

    /// <summary>
    /// 碰撞体列表
    /// </summary>
    public List<Collider> m_collider;

    /// <summary>
    /// 移动起始点
    /// </summary>
    private Vector3 m_vec3Start;
    /// <summary>
    /// 移动目标点
    /// </summary>
    private Vector3 m_vec3Final;
    /// <summary>
    /// 移动的方向
    /// </summary>
    private Vector3 m_vec3Diretion;

    /// <summary>
    /// 震动的状态轨迹
    /// </summary>
    private int m_state;
    /// <summary>
    /// 震动的中间点，进移动的碰撞体
    /// </summary>
    private Vector3 m_vec3Center;

    /// <summary>
    /// Filled by initSkillBase; every property and effect call below reads it, so it must be set
    /// before movement or hits.
    /// </summary>
    [HideInInspector]
    /// <summary>
    /// 技能基类
    /// </summary>
    public SkillBase m_skillbase;
    /// <summary>
    /// 是否是技能的最后一击
    /// </summary>
    private bool isLastAttack;

    /// <summary>
    /// 最后一次触发
    /// </summary>
    private bool isLastTrigger;

    /// <summary>
    /// 是否使用了AI干涉PK
    /// </summary>
    private static bool userIsPKAI;
    private SkillManage.TypeSkill m_typeSkill
    {
        get
        {
            return m_skillbase.m_type;
        }
    }

    /// <summary>
    /// Reads the owner's run flag on each access, so pausing the skill freezes movement, rotation
    /// and collider blinking.
    /// </summary>
    private bool m_isRun
    {
        get
        {
            return m_skillbase.m_isRun;
        }
    }

    /// <summary>
    /// 开始震屏效果
    /// </summary>
    public TypeShake m_typeCollider = TypeShake.None;

    /// <summary>
    /// 开始震屏色彩效果
    /// </summary>
    public TypeShake m_typeColor = TypeShake.None;

    /// <summary>
    /// 碰撞到物体的延迟，时间到了才触发
    /// </summary>
    public float m_delay = 0.0f;

    /// <summary>
    /// 用于特殊碰撞，列表第二种碰撞等待前一种碰撞完毕才开始改变
    /// </summary>
    List<EnemyBase> m_listEnemy = new List<EnemyBase>();
    /// <summary>
    /// 延迟碰撞中等待受击的PK对象
    /// </summary>
    List<PKAIControl> m_listPKAI = new List<PKAIControl>();
    /// <summary>
    /// True while a delayed hit on the PlayerControl singleton is waiting, so OnDisable can clear
    /// its isBeSkillHurting flag.
    /// </summary>
    private bool m_isPendingPKHero = false;

    /// <summary>
    /// 是否间断性碰撞
    /// </summary>
    public bool m_isContinue = false;

    /// <summary>
    /// 碰撞频率，连续碰撞的延迟
    /// 失效时的延迟间隔
    /// </summary>
    public float m_FdelaCollider = 0.1f;
    /// <summary>
    /// Off-time of each blink cycle when m_isContinue is set; m_FdelaCollider is the on-time.
    /// </summary>
    public float m_FdelaColliderDisable = 0.5f;
    //初始化过碰撞体
    private bool m_isInitCollider = false;

    /// <summary>
    /// 创建对象后初始化扩展对象
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="skillbase"></param>
    /// <param name="isLastAttack"></param>
    public static void initSkillBase(GameObject obj, SkillBase skillbase, bool isLastAttack, bool isPKAI = false)
    {
        // Static, so the latest call sets the PK side for every SkillCollider at once.
        userIsPKAI = isPKAI;
        SkillCollider s = obj.GetComponent<SkillCollider>();
        if (s != null)
        {
            s.m_skillbase = skillbase;
            s.isLastAttack = isLastAttack;
            // A blinking piece only counts as the last trigger once coroutine_contineCollider
            // reaches its final on-window; a steady piece counts from the start.
            s.isLastTrigger = !s.m_isContinue;
        }
        PoorHelper poor = obj.GetComponent<PoorHelper>();
        if (poor != null)
        {
            poor.SetSkillBase(skillbase);
        }
        else
        {
            Debug.LogError(obj.name + "无poorhelper");
        }

        // Pieces whose name contains "camera" carry a camera: in preview it gets a
        // PreviewCameraHelper added once, and in game its target texture is cleared so it renders
        // to the screen.
        if (obj.name.Contains("camera"))
        {
            Camera c = obj.GetComponentInChildren<Camera>();
            if (!skillbase.m_isGame)
            {
                if (c != null)
                {
                    PreviewCameraHelper pc = c.GetComponent<PreviewCameraHelper>();
                    if (pc == null)
                    {
                        pc = c.gameObject.AddComponent<PreviewCameraHelper>();
                    }
                }
            }
            else
            {
                if (c != null)
                {
                    c.targetTexture = null;
                }
            }

        }
        // Only in game is the piece registered with SkillBase.
        if (skillbase.m_isGame)
            SkillBase.addObjectSkill(obj);
    }

    /// <summary>
    /// 设置最后一次触发状态
    /// </summary>
    public bool IsLastTrigger
    {
        set { isLastTrigger = value; }
    }

    /// <summary>
    /// 初始化技能移动方向等
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="speedAdd"></param>
    /// <param name="final"></param>
    public void initSkill(float speed, float speedAdd, Vector3 final, int state, Vector3 center, float rotate, float roateAdd)
    {
        m_state = state;
        m_vec3Center = center;
        m_FrotateSpeed = rotate;
        m_FrotateSpeedAdd = roateAdd;
        // This form passes no callback, so a tornado piece ends through its own state logic.
        initSkill(speed, speedAdd, final, null);
    }

    /// <summary>
    /// 初始化技能移动方向等
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="speedAdd"></param>
    /// <param name="final"></param>
    public void initSkill(float speed, float speedAdd, Vector3 final, CallBack_Void callback = null)
    {
        m_Fspeed = speed;
        m_FspeedAdd = speedAdd;
        m_vec3Start = transform.position;
        m_vec3Final = final;
        // The direction is not normalized, so speeds are fractions of the whole path per second:
        // speed 1 with no acceleration reaches the target in one second whatever the distance.
        m_vec3Diretion = m_vec3Final - m_vec3Start;
        transform.forward = m_vec3Diretion;
        m_callback = callback;

        // Starting by name lets this stop call cancel a previous run, so re-initializing restarts
        // the move instead of running two at once.
        StopCoroutine("coroutine_skill");
        StartCoroutine("coroutine_skill");
    }
    /// <summary>
    /// 回调函数
    /// </summary>
    private CallBack_Void m_callback;

    protected IEnumerator coroutine_skill()
    {
        initCollider(TypeShake.Awake);
        while (true)
        {
            if (m_isRun)
            {
                // Constant-acceleration step v*dt + a*dt²/2, after which v grows by a*dt; e.g. v
                // 1, a 2, dt 0.1 moves 0.11 of the path and leaves v at 1.2.
                Vector3 moveStep = ((Time.deltaTime * m_Fspeed) + (Time.deltaTime * Time.deltaTime * m_FspeedAdd / 2.0f)) * m_vec3Diretion;
                m_Fspeed += Time.deltaTime * m_FspeedAdd;
                transform.position += moveStep;
            }

            //当前点在目标店
            if (Vector3.Dot(m_vec3Final - transform.position, m_vec3Diretion) < 0.0f)
            {
                // A negative dot product means the piece has passed the target along the path, so
                // it is snapped onto the target and the loop ends; this test also runs while
                // paused.
                transform.position = m_vec3Final;
                break;
            }
            else
            {
                yield return null;
            }
        }
        initCollider(TypeShake.MoveComplete);

        switch (m_typeSkill)
        {
            case SkillManage.TypeSkill.龙卷风:

                // For the tornado, state 0 swings the piece 180 degrees around m_vec3Center and
                // then runs a second leg; any later state ends the piece.
                switch (m_state)
                {
                    case 0:
                        {
                            Quaternion localRotate = transform.localRotation;
                            //旋转180度
                            float rotated = 0;
                            while (rotated <= 180)
                            {

                                if (m_isRun)
                                {
                                    localRotate = transform.localRotation;

                                    // Angle per frame uses the same accelerated-step formula as
                                    // movement, in degrees about world up.
                                    transform.RotateAround(m_vec3Center, Vector3.up, Time.deltaTime * m_FrotateSpeed + (Time.deltaTime * Time.deltaTime * m_FrotateSpeedAdd / 2.0f));
                                    m_FrotateSpeed += Time.deltaTime * m_FrotateSpeedAdd;
                                    rotated += Time.deltaTime * m_FrotateSpeed + (Time.deltaTime * Time.deltaTime * m_FrotateSpeedAdd / 2.0f);
                                }
                                yield return null;
                            }

                            //转变状态
                            m_state++;

                            // Second leg returns to the starting z at the current x and y, keeping
                            // the speed reached so far; initSkill restarts this coroutine with
                            // m_state now 1, so that run reaches the default branch and destroys
                            // the piece.
                            initSkill(m_Fspeed, m_FspeedAdd, new Vector3(transform.position.x, transform.position.y, m_vec3Start.z));
                        }
                        break;
                    default:
                        SkillHelper.DestroyObjectDelay(gameObject, 0.0f);
                        break;
                }

                break;

            default:
                // A callback replaces destruction and is cleared so it runs only once.
                if (m_callback != null)
                {
                    m_callback();
                    m_callback = null;
                }
                else
                {
                    SkillHelper.DestroyObjectDelay(gameObject, 0.0f);
                }
                break;
        }
    }

    /// <summary>
    /// 初始化震屏与震色
    /// </summary>
    /// <param name="type"></param>
    private void initCollider(TypeShake type)
    {
        // All fires at every stage; otherwise only the matching stage (Awake, MoveComplete or
        // ColliderEnenemy) fires.
        if (m_typeCollider == TypeShake.All || m_typeCollider == type)
        {
            m_skillbase.m_cameraShakeEffect.ShowShakeEffect(m_FshakeDuration, m_FshakeRate, m_FshakeRate, m_FshakeShakeStrength, m_FshakeShakeStrength);
        }
        if (m_typeColor == TypeShake.All || m_typeColor == type)
        {
            m_skillbase.m_cameraColorEffect.ShowCameraColor(m_FcolorDuration, m_FcolorDela1, m_FcolorDela2, m_colorBackground, SkillHelper.getLayerSkillHideLayer(m_skillbase.m_isLayerPlayer));
        }
    }

    /// <summary>
    /// 碰撞体检测
    /// 敌方或者英雄层检测
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerEnter(Collider other)
    {
        // A non-PK skill ignores anything on the Player layer, and a PK AI skill ignores the
        // object named PKAIPlayer, so neither hits its own side.
        if (!userIsPKAI && other.gameObject.layer == LayerMask.NameToLayer("Player"))
        {

        }
        else if (userIsPKAI && other.name.Equals("PKAIPlayer"))
        {
            return;
        }
        else
        {
            // In PK mode the player's skill targets PKAIControl and the AI's skill targets the
            // PlayerControl singleton; otherwise only EnemyBase objects are hit.
            if (GameControl.instance.isPKMode)
            {
                //AI碰撞英雄
                if (!userIsPKAI)
                {
                    PKAIControl ai = other.GetComponent<PKAIControl>();
                    if (ai == null)
                    {
                        return;
                    }
                    // isBeSkillHurting marks a delayed hit already pending, so further entries are
                    // ignored until it lands.
                    if (ai.isBeSkillHurting) return;

                    if (m_delay <= 0)
                    {
                        //检测pk练习场状态
                        if (ai.CheckPKSkillHurt())
                        {
                            ai.OnHurtSkill(m_typeSkill, m_skillbase, transform, isLastAttack && isLastTrigger);
                        }
                        // Hit effects play even when CheckPKSkillHurt refuses the damage.
                        initCollider(TypeShake.ColliderEnenemy);
                    }
                    else
                    {
                        // The flag is set before the wait so overlapping colliders cannot queue a
                        // second delayed hit on this AI.
                        ai.isBeSkillHurting = true;
                        m_listPKAI.Add(ai);
                        StartCoroutine("coroutine_collider_PKAI", ai);
                    }
                }
                else
                {
                    //英雄碰撞AI
                    if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
                    {
                        if (PlayerControl.Instance.isBeSkillHurting) return;
                        if (m_delay <= 0)
                        {
                            //检测pk练习场状态
                            if (PlayerControl.Instance.CheckPKSkillHurt())
                            {
                                PlayerControl.Instance.OnHurtSkill(m_typeSkill, m_skillbase, transform, isLastAttack && isLastTrigger);
                            }
                            initCollider(TypeShake.ColliderEnenemy);
                        }
                        else
                        {
                            PlayerControl.Instance.isBeSkillHurting = true;
                            m_isPendingPKHero = true;
                            StartCoroutine("coroutine_collider_PKHero");
                        }
                    }
                }
            }
            else
            {
                //敌人碰撞英雄
                EnemyBase enemy = other.GetComponent<EnemyBase>();
                if (enemy == null)
                {
                    return;
                }
                if (m_delay <= 0)
                {
                    // The last-hit flag is true only for the skill's last attack and only while
                    // isLastTrigger holds.
                    enemy.OnHurtSkill(m_typeSkill, m_skillbase, transform, isLastAttack && isLastTrigger);
                    initCollider(TypeShake.ColliderEnenemy);
                }
                else
                {
                    // Enemies have no pending guard, so every entry during the delay queues its
                    // own hit.
                    m_listEnemy.Add(enemy);
                    StartCoroutine("coroutine_collider", enemy);
                }
            }
        }
    }

    private IEnumerator coroutine_collider_PKAI(PKAIControl aiCtrl)
    {
        yield return new WaitForSeconds(m_delay);
        //检测pk练习场状态
        if (aiCtrl.CheckPKSkillHurt())
        {
            aiCtrl.OnHurtSkill(m_typeSkill, m_skillbase, transform, isLastAttack && isLastTrigger);
        }
        initCollider(TypeShake.ColliderEnenemy);
        aiCtrl.isBeSkillHurting = false;
        // Removed only after the hit, so OnDisable resets just the targets still waiting.
        m_listPKAI.Remove(aiCtrl);
    }
    private IEnumerator coroutine_collider_PKHero()
    {
        yield return new WaitForSeconds(m_delay);
        //检测pk练习场状态
        if (PlayerControl.Instance.CheckPKSkillHurt())
        {
            PlayerControl.Instance.OnHurtSkill(m_typeSkill, m_skillbase, transform, isLastAttack && isLastTrigger);
        }
        initCollider(TypeShake.ColliderEnenemy);
        PlayerControl.Instance.isBeSkillHurting = false;
        m_isPendingPKHero = false;
    }

    private IEnumerator coroutine_collider(EnemyBase e)
    {
        yield return new WaitForSeconds(m_delay);
        e.OnHurtSkill(m_typeSkill, m_skillbase, transform, isLastAttack && isLastTrigger);
        initCollider(TypeShake.ColliderEnenemy);
        m_listEnemy.Remove(e);
    }

    public void OnDisable()
    {
        // Releases every waiting PK target so none stays blocked from later hits.
        for (int i = 0; i < m_listPKAI.Count; i++)
        {
            if (m_listPKAI[i] != null)
            {
                m_listPKAI[i].isBeSkillHurting = false;
            }
        }
        m_listPKAI.Clear();
        if (m_isPendingPKHero)
        {
            m_isPendingPKHero = false;
            PlayerControl.Instance.isBeSkillHurting = false;
        }
        if (m_listEnemy.Count > 0)
        {
            // Waiting enemy hits are applied at once rather than dropped, with isLastAttack alone
            // as the last-hit flag, and effects fire once per enemy.
            for (int i = 0; i < m_listEnemy.Count; i++)
            {
                m_listEnemy[i].OnHurtSkill(m_typeSkill, m_skillbase, transform, isLastAttack);
                initCollider(TypeShake.ColliderEnenemy);
            }
            m_listEnemy.Clear();
        }
    }
    public void OnEnable()
    {
        // Guarded so a reused object adds its own collider to m_collider only on its first enable.
        if (!m_isInitCollider)
        {
            m_isInitCollider = true;
            Collider c = GetComponent<Collider>();
            if (c != null)
            {
                m_collider.Add(c);
            }
        }
        if (m_collider.Count > 0)
        {
            // Restarted on every enable so blinking begins afresh with the colliders on.
            StopCoroutine("coroutine_contineCollider");
            StartCoroutine("coroutine_contineCollider");
        }
    }

    private void SetColliderEnable(bool isEnable)
    {
        for (int i = 0; i < m_collider.Count; i++)
        {
            m_collider[i].enabled = isEnable;
        }
    }

    /// <summary>
    /// 快速检测组件
    /// </summary>
    private PoorHelper m_poorHelper
    {
        get
        {
            // Looks the helper up once and caches it.
            if (_poorHelper == null)
            {
                _poorHelper = GetComponent<PoorHelper>();
            }
            return _poorHelper;
        }
    }
    private PoorHelper _poorHelper;
    private IEnumerator coroutine_contineCollider()
    {
        m_isColliderEnable = true;
        SetColliderEnable(m_isColliderEnable);
        m_lastTime = m_FdelaCollider;

        // Waits frame by frame until a PoorHelper exists, then takes its m_delay as the time left
        // for the blink schedule.
        while (!m_poorHelper)
            yield return 1;
        float delay = m_poorHelper.m_delay;
        // With m_isContinue false this loop never runs and the colliders stay on.
        while (m_isContinue)
        {
            // Timers only count while a skill base exists and the skill is running.
            if (m_skillbase && m_isRun)
            {
                m_lastTime -= Time.deltaTime;
                delay -= Time.deltaTime;
                if (m_lastTime <= 0)
                {
                    m_isColliderEnable = !m_isColliderEnable;
                    // Adding the next duration instead of assigning it carries any overshoot into
                    // the next window.
                    m_lastTime += (m_isColliderEnable ? m_FdelaCollider : m_FdelaColliderDisable);
                    //最后一次触发
                    if (m_isColliderEnable && delay <= (m_FdelaCollider + m_FdelaColliderDisable))
                    {
                        // Marks an on-window that starts with no more than one full cycle left.
                        // E.g. on 0.1, off 0.5, delay 2.0: windows turn on at 0.6, 1.2 and 1.8 s,
                        // and only at 1.8 is the remaining 0.2 within 0.6.
                        isLastTrigger = true;
                    }
                    SetColliderEnable(m_isColliderEnable);
                }
            }
            yield return null;
        }
    }
    /// <summary>
    /// 碰撞体开关
    /// </summary>
    private bool m_isColliderEnable;
    /// <summary>
    /// 碰撞体开关时间
    /// </summary>
    private float m_lastTime;
}
