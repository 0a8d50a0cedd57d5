using UnityEngine;

/// <summary>
/// 技能子物件碰撞体扩展
/// 碰撞延伸
/// </summary>
public class SkillColliderExpand : MonoBehaviour
{
    public SkillCollider m_collider;

    /// <summary>
    /// 碰撞体检测
    /// 敌方或者英雄层检测
    /// </summary>
    /// <param name="other"></param>
    public void OnTriggerEnter(Collider other)
    {
        // Forwards hits from an extra collider to the main SkillCollider, so they share its delay,
        // flags and shakes; m_collider must be set.
        m_collider.OnTriggerEnter(other);
    }
}
