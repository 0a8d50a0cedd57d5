/*
 * Spins a child continuously about one of its local axes at data.speed degrees per second,
 * starting from its recorded rest rotation.
 */
using UnityEngine;
using static BuildComponent;

/// <summary>
/// 旋转一周的陷阱
/// </summary>
public class TrapRotateRound : TrapBase
{
    TrapRotateRoundData data;
    public Transform child;
    public RotateType rotateType;
    /// <summary>
    /// 物体自身本地坐标的原始旋转
    /// </summary>
    Quaternion m_originalRot;
    /// <summary>
    /// 旋转方向
    /// </summary>
    Vector3 rotateAxis;

    void Awake()
    {
        //记录物体自身本地坐标的原始旋转
        m_originalRot = child.localRotation;
        //获得物体的上向量
        if (rotateType == RotateType.X轴)
        {
            rotateAxis = Vector3.right;
        }
        else if (rotateType == RotateType.Y轴)
        {
            rotateAxis = Vector3.up;
        }
        else
        {
            rotateAxis = Vector3.forward;
        }
    }

    protected override TrapDataBase GetTrapData()
    {
        data = new TrapRotateRoundData();
        return data;
    }

    protected override void Init()
    {
        // Restores the rest pose, so a reused instance starts spinning from the same orientation.
        child.localRotation = m_originalRot;
    }

    protected override void OnUpdate()
    {
        //持续旋转
        child.Rotate(rotateAxis, data.speed * Time.deltaTime);
    }
}
