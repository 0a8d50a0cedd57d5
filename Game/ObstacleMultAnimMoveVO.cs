using UnityEngine;

/// <summary>
/// The move and the turn of one entry of an obstacle's chain of clips, run together, each by its
/// offset from where the target is when set and over its own time; complete when both are.
/// </summary>
public class ObstacleMultAnimMoveVO : ObstacleMoreMoveVO
{
    ObstacleMoreMoveVO posMove;
    ObstacleMoreMoveVO rotMove;

    public new void SetTrans(Transform transVal)
    {
        base.SetTrans(transVal);
    }

    public void SetPosMove(Vector3 moveVec, float time)
    {
        posMove = new ObstacleMoreMovePosVO(trans, trans.localPosition + moveVec, time);
        isUpdate = !posMove.IsComplete() || (rotMove != null && !rotMove.IsComplete());
    }

    public void SetRotMove(Vector3 rotVec, float time)
    {
        rotMove = new ObstacleMoreMoveRotVO(trans, trans.localRotation.eulerAngles + rotVec, time);
        isUpdate = !rotMove.IsComplete() || (posMove != null && !posMove.IsComplete());
    }

    protected override void OnUpdate(float dt)
    {
        if (posMove != null) posMove.Update(dt);
        if (rotMove != null) rotMove.Update(dt);
        isUpdate = (posMove != null && !posMove.IsComplete()) || (rotMove != null && !rotMove.IsComplete());
    }
}
