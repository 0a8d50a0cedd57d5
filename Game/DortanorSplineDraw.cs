/*
 * Draws the spline held by the referenced DortanorSplineLogic as editor gizmos. These cover the
 * sampled path, optional orientation axes along it, the handles of each cubic segment and the
 * non-control points. OnDrawGizmos does all the gating and passes the logic's point list to the
 * draw steps. The path itself is sampled through logic.GetPos and GetRot at fixed time steps.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 样条线绘制
/// </summary>
public class DortanorSplineDraw : MonoBehaviour
{
    /// <summary>
    /// This is the sampling step in the spline's time units. A smaller gap gives a smoother line
    /// but more draw calls.
    /// </summary>
    const float TIME_GAP = 0.02f;

    [DortanorInspectorLabel("绘制路径")]
    public bool isDrawLine = true;

    [DortanorInspectorLabel("绘制方向")]
    public bool isDrawDirection = false;

    [DortanorInspectorLabel("绘制源点")]
    public bool isDrawTrans = false;

    [DortanorInspectorLabel("绘制控制点")]
    public bool isDrawControl = false;

    [DortanorInspectorLabel("绘制场景位置")]
    public bool isDrawScenePos = false;

    [DortanorInspectorLabel("绘制场景旋转")]
    public bool isDrawSceneRot = false;

    public DortanorSplineLogic logic;

    void OnDrawGizmos()
    {
        // Direction axes are drawn only from inside DrawLine, so enabling them alone draws
        // nothing.
        if (logic == null || (!isDrawLine && !isDrawControl && !isDrawTrans))
            return;

        // Gizmos are drawn only when running in the Windows editor.
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            return;
        }
        List<DortanorSplinePointVO> pointList = logic.pointList;
        // Four points (anchor, two controls, anchor) make the smallest complete segment.
        if (pointList.Count < 4)
            return;

        if (isDrawLine)
            DrawLine();

        if (isDrawControl)
            DrawControl(pointList);

        if (isDrawTrans)
            DrawTrans(pointList);
    }

    void DrawControl(List<DortanorSplinePointVO> pointList)
    {
        Vector3 size = new Vector3(0.2f, 0.2f, 0.2f);
        // Segments share their end anchors, so the step is 3: points 0 to 3 form the first segment
        // and 3 to 6 the second. Black lines link each anchor to its neighbouring control, and
        // white cubes mark the controls.
        for (int i = 0; i <= pointList.Count - 3; i += 3)
        {
            Gizmos.color = Color.black;
            Gizmos.DrawLine(pointList[i].pos, pointList[i + 1].pos);
            Gizmos.DrawLine(pointList[i + 2].pos, pointList[i + 3].pos);                
            Gizmos.color = Color.white;
            Gizmos.DrawCube(pointList[i + 1].pos, size);
            Gizmos.DrawCube(pointList[i + 2].pos, size);
        }
    }

    void DrawTrans(List<DortanorSplinePointVO> pointList)
    {
        for (int i = 0; i < pointList.Count; i++)
        {
            if (!pointList[i].isControl)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawSphere(pointList[i].pos, 0.4f);
            }
        }
    }

    void DrawLine()
    {
        // For example, a duration of 1 gives 50 samples at t = 0, 0.02 … 0.98.
        int frame = Mathf.CeilToInt(logic.duration / TIME_GAP); 
        Vector3 lastVec = Vector3.zero;
        for (int i = 0; i < frame; i++)
        {
            Vector3 currVec = logic.GetPos(i * TIME_GAP);
            if (i > 0)
            {
                // 绘制路径线
                float detal = (currVec - lastVec).magnitude * 2;
                // Red rises with the distance between samples, so faster stretches of the path
                // show redder. A step of 0.5 units reaches red 1.
                Gizmos.color = new Color(detal, 0, 0, 1);
                // Axes are drawn at every fifth sample, which is every 0.1 time units.
                Gizmos.DrawLine(lastVec, currVec);

                // 绘制方向
                if (i % 5 == 0)
                    DrawDirection(currVec, logic.GetRot(i * TIME_GAP));
            }
            lastVec = currVec;
        }
    }

    /// <summary>
    /// 绘制方向
    /// </summary>
    /// <param name="currVec">当前点</param>
    /// <param name="quat">四元数</param>
    void DrawDirection( Vector3 currVec, Quaternion quat)
    {
        if (!isDrawDirection) return;

        Gizmos.color = Color.green;
        // Axes follow Unity's colour convention (green up, red right, blue forward), each 0.5
        // units long.
        Gizmos.DrawLine(currVec, currVec + quat * Vector3.up * 0.5f);
        Gizmos.color = Color.red;
        Gizmos.DrawLine(currVec, currVec + quat * Vector3.right * 0.5f);
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(currVec, currVec + quat * Vector3.forward * 0.5f);
    }
}
