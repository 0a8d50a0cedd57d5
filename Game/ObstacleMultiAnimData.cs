using System;
using UnityEngine;

/// <summary>
/// One entry of an obstacle's chain of clips (时间触发连环动画): its target, shown or hidden before and
/// when its turn comes, the clip played at speed, the wait before the next entry, and an optional move
/// and turn by moveVec / rotVec over their times. isActive marks an entry with its own settings (the
/// others take the common ones); animTargetPos is where the target is put back when loaded.
/// </summary>
[Serializable]
public class ObstacleMultiAnimData
{
    public GameObject animTarget;
    public Animation anim;
    public string animName;
    public float speed = 1f;
    public float nextTime;
    public bool defShow = true;
    public bool activeShow = true;
    public bool isActive;
    public bool isMove;
    public Vector3 moveVec;
    public float moveTime;
    public bool isRot;
    public Vector3 rotVec;
    public float rotTime;
    public Vector3 animTargetPos;

    /// <summary>
    /// Copies the settings of data; animTarget and anim stay this entry's own.
    /// </summary>
    public void SetData(ObstacleMultiAnimData data)
    {
        animName = data.animName;
        speed = data.speed;
        nextTime = data.nextTime;
        defShow = data.defShow;
        activeShow = data.activeShow;
        isActive = data.isActive;
        isMove = data.isMove;
        moveVec = data.moveVec;
        moveTime = data.moveTime;
        isRot = data.isRot;
        rotVec = data.rotVec;
        rotTime = data.rotTime;
        animTargetPos = data.animTargetPos;
    }
}
