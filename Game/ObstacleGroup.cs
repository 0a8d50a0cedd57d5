using System;
using UnityEngine;

/// <summary>
/// One obstacle plan of a road, built from its level data (CreateObstacleGroup): the enemy fields, obstacle containers, traps,
/// cameras, cut scenes, stories, train-mode triggers, road cameras and camera records as objects under it, and the list of
/// obstacles each field takes from the pool when it opens. While the plan is shown it runs its fields one
/// after another (ObstacleGroupBase).
/// </summary>
public class ObstacleGroup : ObstacleGroupBase
{
    /// <summary>
    /// isRunning: built for a run (the road builder's case), not for the level editor.
    /// </summary>
    public void CreateObstacleGroup(ObstacleGroupData data, bool isRunning)
    {
        enemyFields = Create<EnemyField, EnemyFieldData>(data.enemyFields, "EnemyField", (c, d) => c.Deserialize(d));
        trapControls = Create<TrapControl, TrapControlData>(data.trapControls, "TrapControl", (c, d) => c.Deserialize(d));
        obstacleCameras = Create<ObstacleCamera, ObstacleCameraData>(data.obstacleCameras, "ObstacleCamera", (c, d) => c.Deserialize(d));
        obstacleCG = Create<ObstacleCG, ObstacleCGData>(data.obstacleCGs, "ObstacleCG", (c, d) => c.Deserialize(d));
        storyControl = Create<StoryControl, StoryControlData>(data.storyControls, "StoryControl", (c, d) => c.Deserialize(d));
        trainModeTrigger = Create<TrainModeTrigger, TrainModeTriggerData>(data.trainModeTriggers, "TrainModeTrigger", (c, d) => c.Deserialize(d));
        independentCameras = Create<RoadIndependentCamera, RoadIndependentCameraData>(data.independentCameras, "RoadIndependentCamera", (c, d) => c.Deserialize(d));
        cameraParmRecord = Create<CameraParameterRecorder, CameraParameterRecorderData>(data.cameraParmRecords, "CameraParameterRecorder", (c, d) => c.Deserialize(d));

        ObstacleComponentFieldInfoData[] infos = data.obstacleInfoList ?? new ObstacleComponentFieldInfoData[0];
        obstacleInfoList = new ObstacleComponentFieldInfo[infos.Length];
        for (int i = 0; i < infos.Length; i++)
        {
            obstacleInfoList[i] = new ObstacleComponentFieldInfo();
            obstacleInfoList[i].obstacleID = infos[i].obstacleID;
            obstacleInfoList[i].fieldID = infos[i].fieldID;
            obstacleInfoList[i].enemyContainerID = infos[i].enemyContainerID;
            obstacleInfoList[i].localPosition = infos[i].localPosition;
            obstacleInfoList[i].localRotation = infos[i].localRotation;
            obstacleInfoList[i].localScale = infos[i].localScale;
            obstacleInfoList[i].activeType = infos[i].activeType;
            obstacleInfoList[i].triggerTargetInfo = new TriggerTargetInfo { localPosition = infos[i].triggerPosition, localRotation = Quaternion.identity,
                localScale = Vector3.one, size = infos[i].triggerSize };
            obstacleInfoList[i].moveSpeed = infos[i].moveSpeed;
            obstacleInfoList[i].PointB = infos[i].PointB;
        }
        obstacleContainers = Create<ObstacleContainer, ObstacleContainerFieldInfoData>(data.obstacleContainerList, "ObstacleContainer", (c, d) =>
        {
            c.gameObject.AddComponent<BoxCollider>();
            c.containerId = d.containerId;
            c.enemyFieldId = d.enemyFieldId;
            c.enemyContainerId = d.enemyContainerId;
            c.Deserialize(new ObstacleContainerFieldInfo { localPosition = d.localPosition, localRotation = d.localRotation, localScale = d.localScale,
                center = d.center, size = d.size, activeType = d.activeType, activeDistance = d.activeDistance, openDistanceMode = d.openDistanceMode,
                moveSpeed = d.moveSpeed, PointB = d.PointB, rotationSmooth = d.rotationSmooth, isLoop = d.isLoop, isRestart = d.isRestart });
        });
        obstacleContainerList = Array.ConvertAll(obstacleContainers, c => c.Serialized());
        AllocateObstacles();
    }

    /// <summary>
    /// The slots of the obstacles spawned for obstacleInfoList, one each.
    /// </summary>
    public void AllocateObstacles()
    {
        obstacleComps = new ObstacleComponent[obstacleInfoList.Length];
        obstacleObjs = new GameObject[obstacleInfoList.Length];
    }

    T[] Create<T, D>(D[] data, string name, Action<T, D> deserialize) where T : Component
    {
        if (data == null)
            return new T[0];
        T[] made = new T[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            GameObject go = new GameObject(name + (i + 1));
            go.transform.SetParent(transform, false);
            made[i] = go.AddComponent<T>();
            deserialize(made[i], data[i]);
        }
        return made;
    }

    void OnEnable()
    {
        if (GroundManager.instance != null && obstacleComps != null)
            InitEnemyFields();
    }

    void Update()
    {
        if (Master.GameState == GameState.Running && obstacleComps != null)
            UpdateEnemyField();
    }
}
