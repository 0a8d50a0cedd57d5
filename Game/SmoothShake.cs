/*
 * Moves a target smoothly through configured sequences of offset points around its rest position,
 * repeating each sequence a set number of times. ShowEffect picks a SmoothShakeInfo by one-based
 * id. LateUpdate then walks its SmoothShakeAttribute entries in order, moving toward each point at
 * its speed and advancing on arrival. After loopTimer passes, StopEffect returns the target to
 * rest.
 */
using System;
using UnityEngine;

//震动方向
public enum SmoothShakeDirect
{
    Left,   //左 默认
    Right,  //右
    Up,     //上
    Down,   //下

    Front,  //前
    Back    //后
}

/// <summary>
/// 震动属性
/// </summary>
[Serializable]
public class SmoothShakeAttribute
{
    public SmoothShakeDirect shakeDirect = SmoothShakeDirect.Left;
    /// <summary>
    /// Units per second toward the point, applied in world space by Vector3.MoveTowards.
    /// </summary>
    public float shakeSpeed = 0;
    /// <summary>
    /// Distance from the rest position along the chosen direction of the target's own axes.
    /// </summary>
    public float shakeOffset = 0;
}

/// <summary>
/// 震动信息
/// </summary>
[Serializable]
public class SmoothShakeInfo
{
    public SmoothShakeAttribute[] shakeAttributes;
    /// <summary>
    /// Number of passes through shakeAttributes; ShowEffect rejects values below 1.
    /// </summary>
    public int loopTimer;
}

/// <summary>
/// 震动特效
/// </summary>
public class SmoothShakeEffect : MonoBehaviour
{
    public Transform shakeTarget;   //震动对象

    public SmoothShakeInfo[] shakeList;

    private Vector3 m_originalPos;      //记录震动对象的位置
    private bool isShowEffect = false;  //是否播放特效
    private SmoothShakeInfo curShakeInfo;   //当前的震动信息

    private int timer = 0;      //循环次数
    private int index = 0;     // 震动方向/震动速度/震动偏移

    private Vector3 shakePoint; //震动点

    void Awake()
    {
        m_originalPos = shakeTarget.localPosition;   
    }

    /// <summary>
    /// 停止震动
    /// </summary>
    public void StopEffect()
    {
        if (isShowEffect)
        {
            isShowEffect = false;
            shakeTarget.localPosition = m_originalPos;
        }
    }

    //重置位置
    public void SetOriginalPos()
    {
        // Call this after moving the target; otherwise StopEffect and every shake point still use
        // the position captured in Awake.
        m_originalPos = shakeTarget.localPosition;
    }

    /// <summary>
    /// 播放震动效果
    /// </summary>
    public void ShowEffect(int shakeId)
    {
        if(shakeTarget.parent == null){
            Debug.LogError("未找到震动对象父结点");
            return;
        }

        if (shakeId < 1 || shakeId > shakeList.Length)
        {
            Debug.LogError("震屏shakeId=" + shakeId + "不存在");
            return;
        }

        curShakeInfo = shakeList[shakeId-1];
        if (curShakeInfo.loopTimer <= 0)
        {
            Debug.LogError("震屏循环次数必须大于0");
            return;
        }

        // Stopping first snaps any running shake back to rest before the new one begins.
        StopEffect();

        //设置/重置初始值
        timer = 0;
        index = 0;
        
        isShowEffect = true;
        // shakeAttributes must hold at least one entry, since element 0 is read directly here.
        shakePoint = GetShakePoint(curShakeInfo.shakeAttributes[0]);
    }

    void LateUpdate()
    {

        if (Master.GameState != GameState.Running)
            return;

        if (!isShowEffect)
            return;


        if (timer >= curShakeInfo.loopTimer)
            return;

        if (index >= curShakeInfo.shakeAttributes.Length)
            return;

        // Position is set in world space while the rest position is local, which is why every
        // point is built through the parent transform.
        shakeTarget.position = Vector3.MoveTowards(shakeTarget.position, shakePoint, curShakeInfo.shakeAttributes[index].shakeSpeed * Time.deltaTime);

        // MoveTowards returns the point exactly once it is within reach, so this equality marks
        // arrival. For example, two entries with loopTimer 3 visit six points, then stop.
        if (shakeTarget.position == shakePoint)
        {
            index += 1;
            if (index < curShakeInfo.shakeAttributes.Length)
            {
                shakePoint = GetShakePoint(curShakeInfo.shakeAttributes[index]);
            }
            else
            {
                timer += 1;
                if (timer < curShakeInfo.loopTimer)
                {
                    index = 0;
                    shakePoint = GetShakePoint(curShakeInfo.shakeAttributes[0]);
                }
                else
                {
                    StopEffect();
                }
            }
        }        
    }


    /// <summary>
    /// 获取中心点
    /// </summary>
    Vector3 GetCenterPoint()
    {
        return shakeTarget.parent.TransformPoint(m_originalPos);
    }

    /// <summary>
    /// 获取震动点
    /// </summary>
    Vector3 GetShakePoint(SmoothShakeAttribute attribute)
    {
        switch (attribute.shakeDirect)
        {
            case SmoothShakeDirect.Left:
                // The offset uses the target's current axes, so a rotated target shakes along its
                // rotated directions.
                return GetCenterPoint() - shakeTarget.right * attribute.shakeOffset;
            case SmoothShakeDirect.Right:
                return GetCenterPoint() + shakeTarget.right * attribute.shakeOffset;
            case SmoothShakeDirect.Up:
                return GetCenterPoint() + shakeTarget.up * attribute.shakeOffset;
            case SmoothShakeDirect.Down:
                return GetCenterPoint() - shakeTarget.up * attribute.shakeOffset;
            case SmoothShakeDirect.Front:
                return GetCenterPoint() + shakeTarget.forward * attribute.shakeOffset;
            case SmoothShakeDirect.Back:
                return GetCenterPoint() - shakeTarget.forward * attribute.shakeOffset;
        }
        return GetCenterPoint();
    }

}
