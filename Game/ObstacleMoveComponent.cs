using UnityEngine;

/// <summary>
/// The path an enemy moves along (on its placement, saved with the level as
/// ObstacleMoveComponentData; the EnemyMove action drives it). points[0] is where the move starts
/// and the others are placed from it in the mover's axes, so the path starts where the mover
/// stands. 直线移动 goes from point to point in straight lines at speed; 曲线移动 follows one Bezier
/// curve over the points in time seconds. Passing each inner point calls change, the last one
/// finish.
/// </summary>
public class ObstacleMoveComponent : MonoBehaviour
{
    public ObstacleMoveType moveType;
    public Vector3[] points;
    public float speed = 5f;
    public float time = 2f;

    Transform mover;
    Vector3[] path;
    int index;
    float curTime;
    CallBack_Void onFinish;
    CallBack_Void onChange;

    /// <summary>
    /// Where the path starts for a mover standing at trans.
    /// </summary>
    public Vector3 GetStartPosition(Transform trans)
    {
        return points.Length > 0 ? trans.position + trans.rotation * points[0] : trans.position;
    }

    public ObstacleMoveComponentData Serialize()
    {
        return new ObstacleMoveComponentData { moveType = moveType, points = points, speed = speed, time = time };
    }

    public void Deserialize(ObstacleMoveComponentData data)
    {
        moveType = data.moveType;
        points = data.points ?? new Vector3[0];
        speed = data.speed;
        time = data.time;
    }

    public void InitStraight(Transform trans, CallBack_Void finish, CallBack_Void change)
    {
        Init(trans, finish, change);
    }

    public void InitSplineCurve(Transform trans, CallBack_Void finish, CallBack_Void change)
    {
        Init(trans, finish, change);
    }

    void Init(Transform trans, CallBack_Void finish, CallBack_Void change)
    {
        mover = trans;
        onFinish = finish;
        onChange = change;
        path = new Vector3[points.Length];
        for (int i = 0; i < points.Length; i++)
            path[i] = trans.position + trans.rotation * (points[i] - points[0]);
        index = 1;
        curTime = 0;
    }

    public void OnStraightUpdate()
    {
        if (index >= path.Length)
            return;
        mover.position = Vector3.MoveTowards(mover.position, path[index], speed * Time.deltaTime);
        if (mover.position == path[index])
            Next();
    }

    public void OnSplineCurveUpdate()
    {
        if (index >= path.Length)
            return;
        curTime += Time.deltaTime;
        float t = time > 0 ? Mathf.Clamp01(curTime / time) : 1f;
        // De Casteljau: the points folded pairwise until one is left.
        Vector3[] fold = (Vector3[])path.Clone();
        for (int n = fold.Length - 1; n > 0; n--)
            for (int i = 0; i < n; i++)
                fold[i] = Vector3.Lerp(fold[i], fold[i + 1], t);
        mover.position = fold[0];
        while (index < path.Length && t * (path.Length - 1) >= index)
            Next();
    }

    void Next()
    {
        index++;
        if (index < path.Length)
        {
            if (onChange != null)
                onChange();
        }
        else if (onFinish != null)
            onFinish();
    }
}
