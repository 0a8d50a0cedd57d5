using UnityEngine;

/// <summary>
/// 技能1敌人
/// </summary>
public class SkillEnemyData : MonoBehaviour {

    /// <summary>
    /// 持续时间for敌人
    /// </summary>
    public float m_duration;
}

/// <summary>
/// Hit reaction that circles the enemy around a centre while rising, then a second phase that drops
/// it and moves it toward the player; each speed has its own growth rate.
/// </summary>
public class SkillEnemyDataHLJ : SkillEnemyData
{
    /// <summary>
    /// 位移速度
    /// </summary>
    public float m_moveSpeed;

    /// <summary>
    /// 动画名称
    /// </summary>
    public string m_animationName;

    /// <summary>
    /// 动画速度
    /// </summary>
    public float m_animationSpeed;

    /// <summary>
    /// 围绕圆心的速度
    /// </summary>
    public float m_rotateSpeed;

    /// <summary>
    /// 围绕圆心的速度的增长速度
    /// </summary>
    public float m_rotateSpeedAdd;

    /// <summary>
    /// 围绕圆心上升的速度
    /// </summary>
    public float m_rotateUpSpeed;

    /// <summary>
    /// 围绕圆心上升的速度的增长速度
    /// </summary>
    public float m_rotateUpSpeedAdd;

    /// <summary>
    /// 旋转圆心的高度
    /// </summary>
    public float m_rotateHeight;

    /// <summary>
    /// 围绕圆心的半径
    /// </summary>
    public float m_rotateOffsetZ;

    /// <summary>
    /// 第二个阶段下落速度
    /// </summary>
    public float m_dropSpeedY;

    /// <summary>
    /// 第二个阶段下落速度的增加速度
    /// </summary>
    public float m_dropSpeedYAdd;

    /// <summary>
    /// 第二个阶段靠近玩家的速度
    /// </summary>
    public float m_dropSpeedZ;

    /// <summary>
    /// 第二个阶段靠近玩家的速度的增加速度
    /// </summary>
    public float m_dropSpeedZAdd;

    /// <summary>
    /// 射击判定范围
    /// </summary>
    public float m_range;

   

    /// <summary>
    /// Length of the motion blur applied during this reaction.
    /// </summary>
    public float m_motionBlurTime;
}


/// <summary>
/// 抛物线相关类
/// </summary>
public class SkillEnemyDataFSM : SkillEnemyData {


    /// <summary>
    /// 抛物线最大高度
    /// </summary>
    public float m_maxHeight = 1;

    /// <summary>
    /// 抛物线前进距离
    /// </summary>
    public float m_distance = 1;


    /// <summary>
    /// 加速度
    /// </summary>
    public float m_accelerate = 1;

    /// <summary>
    /// 重力系数
    /// </summary>
    public float m_gravity = 1;
}

/// <summary>
/// Uses the circling and drop settings of SkillEnemyDataHLJ unchanged.
/// </summary>
public class SkillEnemyDataFSMQ :SkillEnemyDataHLJ {
}


/// <summary>
/// The FSM-derived classes below add no fields; each gives one skill its own component type with
/// the parabola settings.
/// </summary>
public class SkillEnemyDataBFX : SkillEnemyDataFSM
{

}

public class SkillEnemyDataDD : SkillEnemyDataFSM
{

}

public class SkillEnemyDataDGYS : SkillEnemyDataFSM
{

}

public class SkillEnemyDataDHWL : SkillEnemyDataFSM
{

}

public class SkillEnemyDataJGP : SkillEnemyDataFSM
{

}

public class SkillEnemyDataJY : SkillEnemyDataFSM
{

}



/// <summary>
/// Reaction that rotates the enemy on a radius around a centre height while shifting along z and
/// dropping; each rate has a matching increment.
/// </summary>
public class SkillEnemyDataJF : SkillEnemyData
{
    /// <summary>
    /// 中心高度
    /// </summary>
    public float m_centerHeight;

    /// <summary>
    /// Y半径
    /// </summary>
    public float m_radiusY;
    /// <summary>
    /// 旋转速度
    /// </summary>
    public float m_rotateSpeed;

    /// <summary>
    /// 旋转速度增量
    /// </summary>
    public float m_rotateSpeedAdd;

    /// <summary>
    /// Z轴位移量
    /// </summary>
    public float m_moveZ;

    /// <summary>
    /// Z轴位移增量
    /// </summary>
    public float m_moveZAdd;

    /// <summary>
    /// 下落速度
    /// </summary>
    public float m_dropSpeed;

    /// <summary>
    /// 下落速度增量
    /// </summary>
    public float m_dropSpeedAdd;
}


/// <summary>
/// Tuning for the LJF reaction; defaults leave radius and rotation at 0 and the speed multiplier at
/// 1.
/// </summary>
public class SkillEnemyDataLJF : SkillEnemyData
{
    /// <summary>
    /// Fradius = 0
    /// </summary>
    public float m_Fradius = 0;

    /// <summary>
    /// Frotate = 角度
    /// </summary>
    public float m_Frotate = 0;

    /// <summary>
    /// FrotateAdd = 度/秒
    /// </summary>
    public float m_FrotateAdd = 0;

    /// <summary>
    /// FspeedMove = 1层玩家前进速度乘1
    /// </summary>
    public float m_FspeedMove = 1;

    /// <summary>
    /// FspeedMoveAdd = 1层玩家前进速度乘1
    /// </summary>
    public float m_FspeedMoveAdd = 1;
}


public class SkillEnemyDataLJFQ:SkillEnemyDataHLJ {
    
}

public class SkillEnemyDataLJFYD:SkillEnemyDataFSM {
  
}

public class SkillEnemyDataLLBD : SkillEnemyDataFSM {
   
}

/// <summary>
/// Shake-then-bounce reaction; m_shakeEnemyDela delays the enemy's own motion, and the hurt
/// animation plays at m_animationSpeed.
/// </summary>
public class SkillEnemyDataLTWJ : SkillEnemyData
{
    /// <summary>
    /// 抖动的速度
    /// </summary>
    public float m_shakeY;

    /// <summary>
    /// 抖动的速度
    /// </summary>
    public float m_shakeZ;

    /// <summary>
    /// 抖动的速度
    /// </summary>
    public float m_shakeDropSpeed;

    /// <summary>
    /// 抖动的加速度
    /// </summary>
    public float m_shakeDropSpeedAdd;

    /// <summary>
    /// 敌人动作延迟时间
    /// </summary>
    public float m_shakeEnemyDela;
    /// <summary>
    /// 弹跳的最大高度
    /// </summary>
    public float m_maxHeight;
    /// <summary>
    /// 受击的动画
    /// </summary>
    public string m_animationName = "受伤";
    /// <summary>
    /// 受伤动画的加速度
    /// </summary>
    public float m_animationSpeed = 1f;
}

public class SkillEnemyDataWJJ : SkillEnemyDataFSM
{
    
}

public class SkillEnemyDataXYD : SkillEnemyDataFSM {
    
}


public class SkillEnemyDataYQD : SkillEnemyDataFSM
{
   
}

public class SkillEnemyDataYSTJ : SkillEnemyDataFSM
{

}
