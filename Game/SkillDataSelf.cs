using UnityEngine;

/// <summary>
/// 技能数据差异容器
/// 自身Transform影响的偏移
/// </summary>
public class SkillDataSelf
{
    /// <summary>
    /// 持续时间
    /// 旋风
    /// 旋风-联系
    /// 冰阱
    /// 冰爆
    /// 极寒
    /// 丈量
    /// 毒封
    /// 龙卷风
    /// </summary>
    public float m_FDurationTime;
    /// <summary>
    /// 技能轨道
    /// 旋风-轨迹
    /// 冰阱-轨迹
    /// 龙卷风
    /// </summary>
    public int m_state;
    /// <summary>
    /// 技能生成位置
    /// 冰阱
    /// 龙卷风
    /// </summary>
    public Vector3 m_vec3Position;
    /// <summary>
    /// 技能目标位置
    /// 龙卷风
    /// </summary>
    public Vector3 m_vec3PositionFinal;
    /// <summary>
    /// 技能瞬时位置
    /// 龙卷风
    /// 过滤轨迹
    /// </summary>
    public Vector3 m_vec3PositionStart;
    /// <summary>
    /// 技能施放方向
    /// 旋风
    /// </summary>
    public Vector3 m_direction;
    /// <summary>
    /// 范围
    /// 冰爆
    /// </summary>
    public float m_FskillRange;
    /// <summary>
    /// 龙卷风
    /// </summary>
    public float m_FrotateSpeed;
    /// <summary>
    /// 龙卷风
    /// </summary>
    public float m_FrotateSpeedAdd;
    /// <summary>
    /// 龙卷风
    /// </summary>
    public float m_FrotateSpeedZ;
    /// <summary>
    /// 龙卷风
    /// </summary>
    public float m_FrotateSpeedZAdd;
    /// <summary>
    /// 龙卷风
    /// </summary>
    public float m_FmoveSpeed;
    /// <summary>
    /// 龙卷风
    /// </summary>
    public float m_FmoveSpeedAdd;
    /// <summary>
    /// 龙卷风
    /// </summary>
    public float m_FrotateHeight;
    /// <summary>
    /// 龙卷风
    /// </summary>
    public float m_FrotateHeightMax;
    /// <summary>
    /// 龙卷风
    /// </summary>
    public float m_FdropSpeedY;
    /// <summary>
    /// 龙卷风
    /// </summary>
    public float m_FdropSpeedYAdd;
    /// <summary>
    /// 龙卷风
    /// </summary>
    public Vector3 m_vec3RotateDirection;
    /// <summary>
    /// 龙卷风
    /// </summary>
    public float m_FdropSpeedZ;
    /// <summary>
    /// 龙卷风
    /// </summary>
    public float m_FdropSpeedZAdd;

    /// <summary>
    /// 播放动画状态完全结束回调EventName
    /// </summary>
    public string m_stringFinishEvent;
    /// <summary>
    /// 三维包围盒的尺寸
    /// </summary>
    public Vector3 m_vec3Rect;

    /// <summary>
    /// 从起始位置到当前帧经过的时间
    /// </summary>
    public float m_Fdela;

    /// <summary>
    /// 上一帧位置
    /// </summary>
    public Vector3 m_vec3PositionLast;

    /// <summary>
    /// 自身碰撞体半径
    /// </summary>
    public float m_Fradius;

    /// <summary>
    /// 持续性技能碰撞检测产生的伤害是否生效
    /// </summary>
    public bool m_isDurationDontHurt = false;
}
