using System;
using UnityEngine;
#if UNITY_EDITOR
using Sirenix.OdinInspector;
using Sirenix.Serialization;
#endif

/// <summary>
/// 玩家（角色新划船组件）动作攻击数据刻度帧定义结构
/// </summary>
[Serializable]
public class PlayerAttackData
{
    [Tooltip("效果添加帧，刻度帧")]
    public float keyframe;

    [Tooltip("动画总长帧，刻度帧")]
    public float maxKeyframe;

    [Tooltip("攻击动作伤害倍率系数")]
    public float damageMultiple;

    [Tooltip("攻击动作击飞高度")]
    public float enemyFlyHeight;

    [Tooltip("攻击动作击飞重力")]
    public float enemyFlyGravity;

    [Tooltip("攻击动作击飞距离")]
    public float enemyDistance;

    [Tooltip("攻击动作击飞加速度")]
    public float enemyAccelerate;

    [Tooltip("攻击动作击飞是否翻滚")]
    public bool enemyRoll;

    [Tooltip("攻击动作检测最大高度")]
    public float maxAttackHeight;

    [Tooltip("攻击动作检测最小距离")]
    public float minAttackDistance;

    [Tooltip("攻击动作检测最大距离")]
    public float maxAttackDistance;

    [Tooltip("单个动作攻击的冻帧时间")]
    public float freezeTime;

    [Tooltip("动作攻击受击表现平滑震屏ID")]
    public int smoothShakeId;

    [Tooltip("动作攻击受击表现动作ID")]
    public int hurtId;

    [Tooltip("动作攻击受击表现受击特效位置ID")]
    public int hurtEffectPosId;

    [Tooltip("动作攻击受击表现受击特效ID")]
    public int hurtEffectId;
}

[Serializable]
public class PlayerAttackDataArray
{
#if UNITY_EDITOR
    [LabelText("插值后摇时间(秒)")]
#endif
    [Tooltip("最后一帧动作冻帧时间")]
    public float lastFrameFreezeTime;

    [Tooltip("动作播放前延迟播放时间")]
    public float delay;

    [Tooltip("动作整体播放的总时间占比，关系到动作播放的速度 ")]
    public float time;

    [Tooltip("整体动作播放起始播放速度")]
    public float startSpeed;

    [Tooltip("动作释放时的特效，一个动作可能存在连续的多个特效")]
    public string[] effectName;

    [Tooltip("动作执行时的时间，用于定义释放某个特效的时间点，关系到特效释放的延迟时间")]
    public float[] effectDelayTimes;

    [Tooltip("动作是否会吸附敌人")]
    public bool isEnemyAbsorb;

    [Tooltip("整体动作播放速度曲线Id")]
    public int animationSpeedCurveId;

    [Tooltip("敌人的吸附数据数据")]
    public EnemyAbsorbData enemyAbsorbData;

    [Tooltip("动作的每个判定")]
    public PlayerAttackData[] attackData;
}

/// <summary>
/// 玩家（角色新划船组件）每个动作连招的数据定义结构
/// </summary>
[Serializable]
public class PlayerAttackDataConfig
{
    [Tooltip("动作数据，用于播放动作和特效以及动作关键帧判定数据")]
    public PlayerAttackDataArray[] attackDataArray;
}

/// <summary>
/// 玩家（角色新划船组件）所有动作的数据定义结构
/// </summary>
[Serializable]
public class PlayerAllAttacksData
{
    [Tooltip("动作连招数据，每个动作对应一个连招数据")]
    public PlayerAttackDataConfig[] attackDataCfg;
}

/// <summary>
/// 敌人被吸附时的吸附状态数据
/// </summary>
[Serializable]
public class EnemyAbsorbData
{
    [Tooltip("吸附检测框")]
    public Rect absorbRect;

    /// <summary>
    /// 吸附生效的帧数
    /// </summary>
    [Tooltip("吸附生效的帧数")]
    public float keyframe;

    /// <summary>
    /// 吸附施加的最小距离
    /// </summary>
    [Tooltip("吸附施加的最小距离")]
    public float minAbsorbDis;

    /// <summary>
    /// 吸附施加的最大距离
    /// </summary>
    [Tooltip("吸附施加的最大距离")]
    public float maxAbsorbDis;

    /// <summary>
    /// 吸附时敌人获得到的加速度
    /// </summary>
    [Tooltip("吸附时敌人获得到的加速度")]
    public float accelerate;
}
