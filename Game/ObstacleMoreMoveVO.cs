/*
 * Tweens a transform's local position or local Euler rotation over a fixed duration. A subclass
 * constructor stores the transform and either applies the end value at once when the duration is
 * zero or less, or records the start and sets isUpdate. Callers then pass elapsed time to Update
 * each frame and poll IsComplete, which turns true once isUpdate is cleared.
 */
using UnityEngine;
using System;

/// <summary>
///  障碍物组合体动画
/// </summary>
[System.Serializable]
public abstract class ObstacleMoreMoveVO 
{
    protected Transform trans = null;      //操作目标  
    protected bool isUpdate = false;   //是否在操作中

    //设置位置
    protected void SetTrans( Transform transVal)
    {
        trans = transVal;
    }

    public void Update( float dt)
    {
        // Nothing happens without a transform or after the tween has finished.
        if ( trans == null ) return;
        if ( !isUpdate ) return;

        if (isUpdate)
        {
            OnUpdate(dt);
        }
    }

    protected virtual void OnUpdate(float dt)
    {

    }

    public bool IsComplete()
    {
        return !isUpdate;
    }
 
}

//移动
public class ObstacleMoreMovePosVO : ObstacleMoreMoveVO
{
    Vector3 posstart;
    Vector3 posEnd;
    float posTime;
    float posTimeCurr = 0;

    public ObstacleMoreMovePosVO(Transform transVal, Vector3 endVec, float totalTime)
    {
        SetTrans(transVal);
        if (totalTime <= 0)
        {
            trans.localPosition = endVec;
            isUpdate = false;
        }
        else
        {
            posstart = trans.localPosition;
            posEnd = endVec;
            posTime = totalTime;
            posTimeCurr = 0;
            isUpdate = true;
        }
    }

    protected override void OnUpdate(float dt)
    {
        base.OnUpdate(dt);
        posTimeCurr += dt;
        // The fraction is elapsed over total time, and Vector3.Lerp clamps it to 1, so
        // overshooting lands on the end, e.g. 1.5 s into a 1 s move gives posEnd.
        trans.localPosition = Vector3.Lerp( posstart, posEnd, posTimeCurr / posTime);
        if (posTimeCurr >= posTime)
        {
            isUpdate = false;
        }
    }

}

//移动
public class ObstacleMoreMoveRotVO : ObstacleMoreMoveVO
{
    Vector3 posstart;
    Vector3 posEnd;
    float posTime;
    float posTimeCurr = 0;

    public ObstacleMoreMoveRotVO(Transform transVal, Vector3 endVec, float totalTime)
    {
        SetTrans(transVal);
        if (totalTime <= 0)
        {
            isUpdate = false;
            trans.localRotation = Quaternion.Euler(endVec);
        }
        else
        {
            // Euler angles are read in the 0 to 360 range and interpolated per axis, so a start of
            // 350 and an end of 10 turns back through 340 degrees rather than forward 20.
            posstart = trans.localRotation.eulerAngles;
            posEnd = endVec;
            posTime = totalTime;
            posTimeCurr = 0;
            isUpdate = true;
        }
    }

    protected override void OnUpdate(float dt)
    {
        base.OnUpdate(dt);
        posTimeCurr += dt;
        trans.localRotation = Quaternion.Euler( Vector3.Lerp(posstart, posEnd, posTimeCurr / posTime) );
        if (posTimeCurr >= posTime)
        {
            isUpdate = false;
        }
    }
    
}
