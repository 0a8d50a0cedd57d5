/// <summary>
/// 需要存到wave里的数据结构,尽量轻量，节省空间
/// </summary>
using UnityEngine;
using System;

/// <summary>
/// Compact serializable record of one ObstacleContainer: its local transform, trigger box and
/// movement settings, built by CreateObstacleContainerInfo and read back by
/// ObstacleContainer.Deserialize.
/// </summary>
[Serializable]
public class ObstacleContainerFieldInfo
{
    public int containerId = 0;
    public int enemyFieldId = 0;
    public int enemyContainerId = 0;
    public ObstacleContainerType type = ObstacleContainerType.两点移动;

    public bool isLoop = false;
    public bool isRestart = false;
    public bool AutoClose = true;

    //障碍物容器起点
    public Vector3 localPosition;
    //障碍物容器起点旋转
    public Quaternion localRotation;
    //障碍物容器起点缩放
    public Vector3 localScale;

    public bool openDistanceMode;
    /// <summary>
    /// 触发碰撞盒
    /// </summary>
    //碰撞盒中心
    public Vector3 center;
    //碰撞盒大小
    public Vector3 size;

    //激活类型
    public ActiveType activeType;

    public float activeDistance;
    public float activeTime;

    //移动速度
    public float moveSpeed;
    //两点模式
    public Vector3 moveStart;
    public Vector3 moveEnd;

    /// <summary>
    /// Saved separately from moveEnd: moveEnd comes from the attribute's pointB, this from its
    /// PointB.
    /// </summary>
    public Vector3 PointB;
    //旋转平滑度
    public float rotationSmooth;
    //曲线模式
    public Vector3[] splineNodePos;
    public Quaternion[] splineNodeRot;

    /// <summary>
    /// SetStaticObstacleInfo runs first so containerId is already set when the spline setter logs
    /// it.
    /// </summary>
    public static ObstacleContainerFieldInfo CreateObstacleContainerInfo(ObstacleContainer obstacleContainer)
    {
        ObstacleContainerFieldInfo obsInfo = new ObstacleContainerFieldInfo();

        //保存静态数据
        obsInfo.SetStaticObstacleInfo(obstacleContainer);

        //保存弹动动态数据
        obsInfo.SetObstacleAttribute(obstacleContainer);

        return obsInfo;
    }

    public void SetStaticObstacleInfo(ObstacleContainer obstacleContainer)
    {
        Transform tranform = obstacleContainer.transform;
        containerId = obstacleContainer.containerId;
        enemyFieldId = obstacleContainer.enemyFieldId;
        enemyContainerId = obstacleContainer.enemyContainerId;
        type = obstacleContainer.type;
        localPosition = tranform.localPosition;
        localRotation = tranform.localRotation;
        localScale = tranform.localScale;
        // The container must carry a BoxCollider; its center and size become the saved trigger
        // box.
        BoxCollider trackBounds = tranform.GetComponent<BoxCollider>();
        center = trackBounds.center;
        size = trackBounds.size;
    }

    /// <summary>
    /// 保存障碍物类型信息
    /// </summary>
    /// <param name="obstacleContainer"></param>
    public void SetObstacleAttribute(ObstacleContainer obstacleContainer)
    {
        // Any other container type leaves all movement fields at their defaults.
        switch (obstacleContainer.type)
        {
            case ObstacleContainerType.曲线移动:
                SetSplineObstacleInfo(obstacleContainer.splineObstacleAttribute);
                break;
            case ObstacleContainerType.两点移动:
                SetMoveObstacleInfo(obstacleContainer.moveObstacleAttribute);
                break;
        }
    }

    /// <summary>
    /// Unlike ObstacleComponentFieldInfo, activeDistance and openDistanceMode are copied whatever
    /// the activation type.
    /// </summary>
    public void SetMoveObstacleInfo(MoveObstacleAttribute attribute)
    {
        moveStart = attribute.pointA;
        moveEnd = attribute.pointB;
        PointB = attribute.PointB;
        moveSpeed = attribute.Speed;
        rotationSmooth = attribute.RoationSmooth;
        isLoop = attribute.isLoop;
        isRestart = attribute.isRestart;
        activeType = attribute.activeType;
        activeDistance = attribute.activeDistance;
        openDistanceMode = attribute.openDistanceMode;
    }

    public void SetSplineObstacleInfo(SplineObstacleAttribute attribute)
    {
        isLoop = attribute.isLoop;
        AutoClose = attribute.AutoClose;
        moveSpeed = attribute.speed;

        // Without guide transforms only a log entry naming containerId is written, and
        // splineNodePos and splineNodeRot stay null; otherwise both arrays get one entry per guide
        // transform, in the same order.
        if (attribute.mTransforms == null || attribute.mTransforms.Length == 0)
        {
            DortanorLog.Log("移动障碍容器没有设置引导点，containerID = " + containerId);
        }
        else
        {
            splineNodePos = new Vector3[attribute.mTransforms.Length];
            for (int j = 0; j < splineNodePos.Length; j++)
            {
                splineNodePos[j] = attribute.mTransforms[j].localPosition;
            }
            splineNodeRot = new Quaternion[attribute.mTransforms.Length];
            for (int j = 0; j < splineNodeRot.Length; j++)
            {
                splineNodeRot[j] = attribute.mTransforms[j].localRotation;
            }
        }

        // Activation settings are copied whatever the activation type, as in the two-point setter.
        activeType = attribute.activeType;
        activeDistance = attribute.activeDistance;
        openDistanceMode = attribute.openDistanceMode;
    }
}
