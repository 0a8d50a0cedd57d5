/*
 * Samples a Bézier curve defined by any number of control points into a polyline and then moves
 * along it at constant speed over time. In edit mode the curve is drawn from the control
 * Transforms in world space. In play mode Awake keeps only their local positions, and later
 * evaluation uses those positions in Self space. Init must run before GetPointAtDistance, EndPoint
 * or TransformPosition, because it fills the sample arrays that they read. BezierData carries the
 * same settings into another BezierUtil and runs Init there.
 */
using UnityEngine;

/// <summary>
/// 在场景中连线，以获取贝塞尔曲线的各个点
/// </summary>
public class BezierUtil : MonoBehaviour
{

    /// <summary>
    /// 在场景中连线的控制点
    /// </summary>
    public Transform[] points;
    /// <summary>
    /// 在场景中连线的相对控制点
    /// </summary>
    [HideInInspector] public Vector3[] points_pos;
    /// <summary>
    /// 控制是否显示控制点
    /// </summary>
    public bool ShowGizmos;

    /// <summary>
    /// 总时间
    /// </summary>
    public float duration;
    /// <summary>
    /// 2点之间的总时间：利用时间代替距离
    /// </summary>
    float[] distance;
    /// <summary>
    /// 保存所有2点之间的点
    /// </summary>
    Vector3[] position;
    /// <summary>
    /// 总时间：利用时间代替距离
    /// </summary>
    float totalDistance;

    private void Awake()
    {
        if (points != null)
        {
            // The array keeps the same length as points, and the points array itself is not
            // resized, because GetPointAtTime takes the curve degree from points.Length even after
            // the Transforms are gone.
            points_pos = new Vector3[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                points_pos[i] = points[i].localPosition;
                // The marker objects are destroyed once their local positions are copied, so from
                // here on only Space.Self evaluation through points_pos works.
                Destroy(points[i].gameObject);
                points[i] = null;
            }
        }
    }

    /// <summary>
    /// 根据控制点的个数进行[lineCount]次赋值，求出2个点之间的值
    /// </summary>
    void OnDrawGizmos()
    {
        // Returns in play mode because Awake has nulled the Transforms that World-space evaluation
        // reads.
        if (points == null || points.Length == 0 || !ShowGizmos || Application.isPlaying) return;
        // Runs on every gizmo draw, so moving a control point in the scene updates the drawn curve
        // at once.
        Init(Space.World);
        //在unity3d中就是让一个组件回调：比如没有任何sendmessage，但是可以触发组件的方法
        for (int i = 0; i < points.Length; i++)
        {
            //不同的颜色表示不同的含义
            if (i == 0) Gizmos.color = Color.red;
            else if (i == points.Length - 1) Gizmos.color = Color.blue;
            else Gizmos.color = Color.green;
            Gizmos.DrawSphere(points[i].position, 0.5f);
        }
        Gizmos.color = Color.yellow;
        //把所有2个点的连续起来
        for (int i = 1; i < position.Length; i++)
        {
            Gizmos.DrawLine(position[i - 1], position[i]);
        }
    }

    /// <summary>
    /// Draws the cached Self-space samples placed by pos and rot, so the curve can be shown
    /// wherever a moving object carries it during play.
    /// </summary>
    public void OnDrawGizmosSelectedInPlayingMode(Vector3 pos, Quaternion rot)
    {
        if (position != null)
        {
            Vector3[] tempPos = TransformPosition(pos, rot);
            //在unity3d中就是让一个组件回调：比如没有任何sendmessage，但是可以触发组件的方法
            Gizmos.color = Color.yellow;
            //把所有2个点的连续起来
            for (int i = 1; i < tempPos.Length; i++)
            {
                Gizmos.DrawLine(tempPos[i - 1], tempPos[i]);
            }
        }
    }

    /// <summary>
    /// 如果我利用时间作为参数，那么点之间的距离就不相等啊
    /// 【补偿感】：就是想让每一段时间的初移动的距离相等，我计算一下就不等了
    /// 不过可以保持每60帧更新一次，这样基本也感受不出什么了
    /// </summary>
    public void Init(Space space)
    {
        //2个点之间的距离
        distance = new float[lineCount];
        //开头没有移动
        distance[0] = 0;
        //保存所有2点之间的点
        position = new Vector3[lineCount];
        // A Bézier curve at t = 0 is exactly its first control point, so the first sample is taken
        // directly.
        position[0] = space == Space.World ? points[0].position : points_pos[0];

        Vector3 lastPos = position[0];
        totalDistance = 0;
        // Sample i uses t = i/(lineCount-1), so the last sample lands on t = 1; with 50 samples t
        // steps by 1/49. distance[i] is the chord from sample i-1 to i, and their sum approximates
        // the arc length.
        for (int i = 1; i < lineCount; i++)
        {
            //点与点之间是2^10级别的间隔,找到第lineCount份的点计算出来
            Vector3 pos = GetPointAtTime(i * 1f / (lineCount - 1), space);
            //计算两点间的距离
            distance[i] = Vector3.Distance(lastPos, pos);
            lastPos = pos;
            position[i] = lastPos;
            totalDistance += distance[i];
        }
    }

    /// <summary>
    /// 设置完成时的回调
    /// </summary>
    /// <param name="evt"></param>
    public void OnFinished(OnBezierFinished evt)
    {
        onFinished = evt;
    }

    /// <summary>
    /// 具体的贝塞尔公示：计算出参数时间为t的时候控制点组成的【贝塞尔曲线】上的点
    /// </summary>
    /// <param name="t"></param>
    /// <param name="space"></param>
    /// <returns></returns>
    Vector3 GetPointAtTime(float t, Space space)
    {
        Vector3 tempPos = Vector3.zero;
        for (int i = 0; i < points.Length; i++)
        {
            Vector3 temp = space == Space.World ? points[i].position : points_pos[i];
            // Bernstein form with n = points.Length-1: C(n,i)(1-t)^(n-i)t^i·P_i. The binomial is
            // an integer, so the int division is exact. For 3 points at t = 0.5 the weights are
            // 0.25, 0.5 and 0.25.
            tempPos += Factorial(points.Length - 1) / (Factorial(i) * Factorial(points.Length - i - 1)) * Mathf.Pow(1 - t, points.Length - i - 1) * Mathf.Pow(t, i) * temp;
        }
        return tempPos;
    }
    /// <summary>
    /// 利用时间计算出两点之间的距离，计算出一个时间在距离多少的时候计算出来的
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public Vector3 GetPointAtDistance(float time)
    {
        //时间比例
        float timeRate = totalDistance * time / duration;
        // Maps elapsed time to a distance along the polyline rather than to t, so the motion has
        // even speed even where the samples are unevenly spaced.
        if (timeRate == 0)
        {
            return position[0];
        }
        else if (timeRate >= totalDistance)
        {
            timeRate = totalDistance;
            // The callback is cleared after it fires, so each registration through OnFinished
            // fires at most once.
            if (onFinished != null)
            {
                onFinished(this);
                onFinished = null;
            }
            return position[position.Length - 1];
        }
        else
        {
            //到达目标位置的剩余距离
            float lastTime = 0;
            int i = 1;
            // Walks the cumulative segment lengths to the first segment whose end reaches the
            // target. With segments of 2 and 3, total 5, duration 10 and time 6, the target is 3;
            // the walk stops at i = 2 with a cumulative length of 5.
            for (; i < distance.Length; i++)
            {
                lastTime += distance[i];
                if (lastTime >= timeRate)
                {
                    break;
                }
            }
            // Backs up from the segment end by the overshoot. In the example that is 5 - 3 = 2
            // units back from position[2], which is 1 unit past position[1].
            return position[i] - (position[i] - position[i - 1]).normalized * (lastTime - timeRate);
        }
    }


    /// <summary>
    /// 获取结束点
    /// </summary>
    /// <returns></returns>
    public Vector3 EndPoint()
    {
        // The last sample is taken at t = 1, so it equals the last control point.
        return position[position.Length - 1];
    }


    /// <summary>
    /// 阶乘算法：由最大到最小相乘的积
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    public int Factorial(int n)
    {
        if (n == 0) return 1;
        int temp = 1;
        for (int i = 1; i <= n; i++)
        {
            temp *= i;
        }
        return temp;
    }

    /// <summary>
    /// 针对贝塞尔返回对象的顶点的便宜
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="rot"></param>
    /// <returns></returns>
    public Vector3[] TransformPosition(Vector3 pos, Quaternion rot)
    {
        Vector3[] temp = new Vector3[position.Length];
        for (int i = 0; i < position.Length; i++)
        {
            // Rotates and then offsets each sample into a new array; the cached position array
            // itself is unchanged.
            temp[i] = rot * position[i] + pos;
        }
        return temp;
    }

    /// <summary>
    /// 克隆设定好的参数，用来创建一个贝塞尔曲线
    /// </summary>
    /// <returns></returns>
    public BezierData Clone()
    {
        // Array fields are assigned by reference, so the clone and this component share the same
        // points and points_pos arrays.
        return new BezierData
        {
            points = points,
            points_pos = points_pos,
            lineCount = lineCount,
            duration = duration
        };
    }

    public delegate void OnBezierFinished(BezierUtil bezierUtil);
    /// <summary>
    /// 一条贝塞尔曲线上，由几条线段组成
    /// </summary>
    public int lineCount = 50;
    /// <summary>
    /// 完成时的回调
    /// </summary>
    OnBezierFinished onFinished;
}

public class BezierData
{
    public void TransformBezierUtil(BezierUtil bezier)
    {
        bezier.points = points;
        bezier.points_pos = points_pos;
        bezier.lineCount = lineCount;
        bezier.duration = duration;
        // Evaluates in Self space from points_pos; positions come out in the local coordinates
        // recorded at Awake, ready to be placed with TransformPosition.
        bezier.Init(Space.Self);
    }
    public Transform[] points;
    public Vector3[] points_pos;
    public int lineCount;
    public float duration;
}
