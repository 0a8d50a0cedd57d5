/*
 * Swings a child back and forth about one of its own local axes between +angle and -angle. The
 * motion is either at constant speed or, when accelerate is non-zero, slowing toward each end and
 * speeding up back through the centre. data.angle always holds the current target extreme, and its
 * sign is flipped each time it is reached. isClockwise records whether the target is the negative
 * side.
 */
using UnityEngine;
using static BuildComponent;

public class TrapPendulum : TrapBase
{

    public Transform child;
    /// <summary>
    /// 旋转模式
    /// </summary>
    public RotateType rotateType;

    TrapPendulumData data;
    /// <summary>
    /// 物体自身本地坐标的原始旋转
    /// </summary>
    Quaternion m_originalRot;
    /// <summary>
    /// 物体朝上的向量
    /// </summary>
    Vector3 rotateAxis;
    /// <summary>
    /// 当前的摆动角度
    /// </summary>
    float curAngle;
    /// <summary>
    /// 一直为正，从angle-》-angle
    /// </summary>
    bool isClockwise;
    /// <summary>
    /// 当前的时间
    /// </summary>
    float curTime;
    /// <summary>
    /// 物体从 -angle摆动到angle的总时间，如果有加速度的话是小于angle/ speed
    /// </summary>
    float totalTime;
    /// <summary>
    /// 有加速度的时候会变化
    /// </summary>
    float curSpeed;

    /// <summary>
    /// The axis is the child's own local axis, chosen once at Awake.
    /// </summary>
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
            // Any rotate type other than X or Y uses the Z axis.
            rotateAxis = Vector3.forward;
        }
    }
    protected override TrapDataBase GetTrapData()
    {
        // Kept in a typed field so the motion code can read the values TrapBase fills in.
        data = new TrapPendulumData();
        return data;
    }
    protected override void Init()
    {
        //角度满足回归
        child.localRotation = m_originalRot;
        //从0开始
        curAngle = 0;
        //-angle 角度是顺时针
        isClockwise = data.angle < 0;

        if (data.accelerate != 0)
        {
            curTime = 0;
            // Time to cover angle from rest under constant acceleration (angle = ½·a·t²). With
            // angle 30 and accelerate 60 this is 1 s.
            totalTime = Mathf.Sqrt(Mathf.Abs(2 * data.angle / data.accelerate));
            // Starting speed at the centre that falls to zero exactly at the extreme: 2·30/1 = 60,
            // and 60·1 - ½·60·1² = 30.
            curSpeed = 2 * data.angle / totalTime;
        }
    }
    protected override void OnUpdate()
    {
        if (data.accelerate == 0)
        {
            // With angle 0 neither guard in the uniform motion passes, so the child stays still.
            UniformSpeedMotion();
        }
        else
        {
            VariableSpeedMotion();
        }
    }

    /// <summary>
    /// 匀速运动
    /// </summary>
    void UniformSpeedMotion()
    {
        // Steps toward the target and clamps on it, then targets the other side. With angle 45 and
        // speed 90, the first leg from 0 takes 0.5 s and each full swing to -45 or back takes 1 s.
        if (isClockwise)
        {
            if (curAngle > data.angle)
            {
                curAngle -= data.speed * Time.deltaTime;
                if (curAngle <= data.angle)
                {
                    curAngle = data.angle;
                    isClockwise = false;
                    data.angle *= -1;
                }
                //旋转child
                RotateChild();
            }
        }
        else
        {
            if (curAngle < data.angle)
            {
                curAngle += data.speed * Time.deltaTime;
                if (curAngle >= data.angle)
                {
                    curAngle = data.angle;
                    isClockwise = true;
                    data.angle *= -1;
                }
                //旋转child
                RotateChild();
            }
        }
    }
    /// <summary>
    /// 变速运动
    /// </summary>
    void VariableSpeedMotion()
    {
        // Each side has two legs: extreme to centre, speeding up, and centre to extreme, slowing
        // down. Each leg ends on reaching its goal or after totalTime, which stops frame-step
        // error from building up. The trace assumes a positive accelerate.
        if (isClockwise)
        {
            if (curAngle > 0)
            {
                //变加速运动
                curAngle += curSpeed * Time.deltaTime - 0.5f * data.accelerate * Time.deltaTime * Time.deltaTime;
                curTime += Time.deltaTime;
                if (curAngle <= 0 || curTime >= totalTime)
                {
                    curAngle = 0;
                    curTime = 0;
                    // data.angle already points at the next extreme, so this gives the peak speed
                    // in that direction.
                    curSpeed = 2 * data.angle / totalTime;
                }
                else
                {
                    curSpeed -= data.accelerate * Time.deltaTime;
                }
                //旋转child
                RotateChild();
            }
            else if (curAngle > data.angle)
            {
                //变加速运动
                curAngle += curSpeed * Time.deltaTime + 0.5f * data.accelerate * Time.deltaTime * Time.deltaTime;
                curTime += Time.deltaTime;
                if (curAngle <= data.angle || curTime >= totalTime)
                {
                    curAngle = data.angle;
                    curTime = 0;
                    // The pendulum rests for an instant at the extreme before speeding back toward
                    // the centre.
                    curSpeed = 0;
                    isClockwise = false;
                    data.angle *= -1;
                }
                else
                {
                    curSpeed += data.accelerate * Time.deltaTime;
                }
                //旋转child
                RotateChild();
            }
        }
        else
        {
            if (curAngle < 0)
            {
                //变速运动
                curAngle += curSpeed * Time.deltaTime + 0.5f * data.accelerate * Time.deltaTime * Time.deltaTime;
                curTime += Time.deltaTime;
                if (curAngle >= 0 || curTime >= totalTime)
                {
                    curAngle = 0;
                    curTime = 0;
                    curSpeed = 2 * data.angle / totalTime;
                }
                else
                {
                    curSpeed += data.accelerate * Time.deltaTime;
                }
                //旋转child
                RotateChild();
            }
            else if (curAngle < data.angle)
            {
                //变速运动
                curAngle += curSpeed * Time.deltaTime - 0.5f * data.accelerate * Time.deltaTime * Time.deltaTime;
                curTime += Time.deltaTime;
                if (curAngle >= data.angle || curTime >= totalTime)
                {
                    curAngle = data.angle;
                    curTime = 0;
                    curSpeed = 0;
                    isClockwise = true;
                    data.angle *= -1;
                }
                else
                {
                    curSpeed -= data.accelerate * Time.deltaTime;
                }
                //旋转child
                RotateChild();
            }
        }
    }

    /// <summary>
    /// 旋转本地的物体，个人觉得 《Quaternion.AngleAxis》 有点坑，里面的同名参数意思不一样
    /// </summary>
    void RotateChild()
    {
        // Same as setting localRotation to m_originalRot times the swing, so the swing is about
        // the child's original local axis; the child needs a parent.
        child.rotation = child.parent.rotation * m_originalRot * Quaternion.AngleAxis(curAngle, rotateAxis);
    }
}
