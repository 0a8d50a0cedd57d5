/*
 * Runs a road segment's enemy fields one after another. InitEnemyFields turns on only the first
 * field and spawns the obstacles, containers, cameras and CG entries tagged with its ID.
 * UpdateEnemyField is called repeatedly and moves to the next field once the current one's waves
 * finish. Field IDs are 1-based positions in enemyFields, with 0 meaning not found. After the last
 * field, the group either shows the Go animation, starts auto-run toward the next road, or
 * completes the level once no enemies remain. The container and broken-line helpers pass lookups
 * and wave timing on to the spawned obstacle components.
 */
using UnityEngine;
using System.Collections.Generic;
using Howin.Trackz.Servers;
using Howin.Trackz.Events;

public class ObstacleGroupBase : MonoBehaviour
{
    /// <summary>
    /// ShowEnemyField stores each spawned component and object in obstacleComps and obstacleObjs at
    /// the same index jj as its entry here, so these arrays run in parallel.
    /// </summary>
    public ObstacleComponentFieldInfo[] obstacleInfoList;
	/// <summary>
	/// ShowEnemyField matches these entries to obstacleContainers by index, so both arrays must
	/// keep the same order and length.
	/// </summary>
	public ObstacleContainerFieldInfo[] obstacleContainerList;
	protected GameObject[] obstacleObjs;
	protected ObstacleComponent[] obstacleComps;
    public CameraParameterRecorder[] cameraParmRecord;
    public ObstacleContainer[] obstacleContainers;
    public EnemyField[] enemyFields;
    public StoryControl[] storyControl;
    public ObstacleCamera[] obstacleCameras;
    public ObstacleCG[] obstacleCG;
    public TrainModeTrigger[] trainModeTrigger;
    public PushPoint[] pushPoints;
    public TrapControl[] trapControls;
    public RoadIndependentCamera[] independentCameras;
    [HideInInspector]
    public bool isEnterNextRoad;

    /// <summary>
    /// Index of the active field. It equals enemyFields.Length once every field has finished.
    /// </summary>
    private int enemyFieldIndex = 0;
    /// <summary>
    /// Returns the field's position plus one, so the first field is ID 1, and null or an unlisted
    /// field gives 0. For example, enemyFields[2] gives ID 3.
    /// </summary>
    public int GetEnemyFieldID(EnemyField field)
    {
        if(field==null)
            return 0;
        for (int j = 0; j < enemyFields.Length; j++)
        {
            if (enemyFields[j] == field)
            {
                return j + 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the first non-null container with this containerId. Any container whose type is not
    /// 两点移动 gets AddChildInSplineMode called before it is returned.
    /// </summary>
    public ObstacleContainer GetObstacleContainer(int id, bool isPlaying)
    {
        if (obstacleContainers != null)
        {
            for (int i = 0; i < obstacleContainers.Length; i++)
            {
                if (obstacleContainers[i] != null && obstacleContainers[i].containerId == id)
                {
                    if (obstacleContainers[i].type == ObstacleContainerType.两点移动)
                    {
                        return obstacleContainers[i];
                    }
                    else {
                        obstacleContainers[i].AddChildInSplineMode();
                        return obstacleContainers[i];
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Uses the same lookup as GetObstacleContainer but returns a transform. For 两点移动 it is the
    /// container's own transform; otherwise it is the container's Child, after
    /// AddChildInSplineMode.
    /// </summary>
    public Transform GetObstacleContainerTrans(int id, bool isPlaying)
    {
        if (obstacleContainers != null)
        {
            for (int i = 0; i < obstacleContainers.Length; i++)
            {
                if (obstacleContainers[i] != null && obstacleContainers[i].containerId == id)
                {
                    if (obstacleContainers[i].type == ObstacleContainerType.两点移动)
                    {
                        return obstacleContainers[i].transform;
                    }
                    else {
                        obstacleContainers[i].AddChildInSplineMode();
                        return obstacleContainers[i].Child;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Sends a finished wave to every spawned component of type 折线移动. Slots still null, such as
    /// those from fields not yet shown, are skipped.
    /// </summary>
    public void UpdateBrokenLineWaveFinished(int fieldId, int waveIndex)
    {
        if (obstacleComps != null)
        {
            for (int i = 0; i < obstacleComps.Length; i++)
            {
                if (obstacleComps[i] != null && obstacleComps[i].type == ObstacleType.折线移动)
                {
                    obstacleComps[i].BrokenLineEnemyWaveFinished(fieldId, waveIndex);
                }
            }
        }
    }

    /// <summary>
    /// Sends the field's elapsed time for the wave to every 折线移动 component, in the same way as
    /// UpdateBrokenLineWaveFinished.
    /// </summary>
    public void UpdateBrokenLineFiledTime(int fieldId, int waveIndex, float fieldTime)
    {
        if (obstacleComps != null)
        {
            for (int i = 0; i < obstacleComps.Length; i++)
            {
                if (obstacleComps[i] != null && obstacleComps[i].type == ObstacleType.折线移动)
                {
                    obstacleComps[i].BrokenLineFieldTime(fieldId, waveIndex, fieldTime);
                }
            }
        }
    }

    public void InitEnemyFields()
    {
        // True when GroundManager reports another road. The last field is flagged as final in Init
        // only when this is false.
        bool isLastReal = GroundManager.instance.HasNextRoad();
        if (enemyFields.Length > 0)
        {
            for (int j = 0; j < enemyFields.Length; j++)
            {
                // Only the first field starts active. UpdateEnemyField activates the others one at
                // a time.
                enemyFields[j].gameObject.SetActive(j == 0);
                if (j == 0)
                {
                    ShowEnemyField(enemyFields[j]);
                    // At start, the final-field flag can be true only if the group has a single
                    // field and no road follows.
                    enemyFields[j].Init(GetEnemyFieldID(enemyFields[j]), this, !isLastReal && j == enemyFields.Length - 1);
                }
            }
        }
        enemyFieldIndex = 0;
    }

    public void UpdateEnemyField()
    {
        // Once every field is done, this check fails and only the isEnterNextRoad branch still
        // runs.
        if (enemyFieldIndex < enemyFields.Length)
        {
            if (enemyFields[enemyFieldIndex].CheckWaveFinish())
            {
                // When a wave set finishes, the steps run in this order: the finished field is
                // deactivated, pickups are cleared, no field is marked active, the wall is hidden,
                // and then the index advances.
                enemyFields[enemyFieldIndex].gameObject.SetActive(false);
                LostItemManager.instance.RemoveAllPickup(LostItemManager.instance.autoPickupInterval);
                GroundManager.instance.hasFieldActive = false;
                SpawnManager.Instance.HideFieldWall();
                enemyFieldIndex++;
                if (enemyFieldIndex < enemyFields.Length)
                {
                    enemyFields[enemyFieldIndex].gameObject.SetActive(true);
                    ShowEnemyField(enemyFields[enemyFieldIndex]);
                    enemyFields[enemyFieldIndex].Init(GetEnemyFieldID(enemyFields[enemyFieldIndex]), this,
                        !GroundManager.instance.HasNextRoad() && enemyFieldIndex == enemyFields.Length - 1);
                    GroundManager.instance.ShowGoAnimation();
                }
                else
                {
                    // If the train container still has fields and this group is not that
                    // container, only the Go animation is shown. Otherwise the group waits to
                    // enter the next road.
                    if (TrainContainer.instance.HasEnemyFields() && this != TrainContainer.instance)
                    {
                        GroundManager.instance.ShowGoAnimation();
                    }
                    else
                    {
                        isEnterNextRoad = true;
                    }
                }
                GroundManager.instance.ResetFieldLimited();
            }
        }
        if (isEnterNextRoad)
        {
            // This branch is checked again on each call until every remaining enemy is gone.
            if (EnemyManager.instance.enemyList.Count == 0)
            {
                isEnterNextRoad = false;
                GroundManager.instance.TrainModeFinished();
                if (GroundManager.instance.HasNextRoad())
                {
                    GroundManager.instance.ShowGoAnimation();
                    PlayerControl.Instance.playerAction.StartAutoRun();
                }
                else {
                    LevelModelManager.Instance.LevelComplete();
                }
            }
        }
    }

    /// <summary>
    /// Gathers every obstacle, container, camera and CG entry whose field ID matches this field,
    /// and passes each kind to the field through its own SetObstacles call.
    /// </summary>
    public void ShowEnemyField(EnemyField enemyField)
    {
        int fieldID = GetEnemyFieldID(enemyField);
        List<ObstacleComponent> obstacles = new List<ObstacleComponent>();
        for (int jj = 0; jj < obstacleInfoList.Length; jj++)
        {
            if (obstacleInfoList[jj].fieldID == fieldID)
            {
                // Each obstacle is fetched from SpawnManager by obstacleID and first parented
                // under the field's enemy container chosen by enemyContainerID.
                GameObject go = SpawnManager.Instance.GetSpawnObject(obstacleInfoList[jj].obstacleID);
                if (go != null)
                {
                    go.SetActive(true);
                    go.transform.parent = enemyField.GetEnemyContainer(obstacleInfoList[jj].enemyContainerID).transform;
                    ObstacleComponent og = go.GetComponent<ObstacleComponent>();
                    og.fieldID = obstacleInfoList[jj].fieldID;
                    og.enemyContainerID = obstacleInfoList[jj].enemyContainerID;
                    obstacleComps[jj] = og;
                    if (og != null)
                    {
                        if (obstacleInfoList[jj] != null)
                            og.Deserialize(obstacleInfoList[jj], true);
                        // Deserialize runs while the object is still under the enemy container.
                        // The object is moved under this group only afterwards, and Init runs
                        // last.
                        go.transform.parent = this.transform;
                        og.Init();
                    }
                    obstacles.Add(og);
                    obstacleObjs[jj] = go;
                }
            }
        }
        enemyField.SetObstacles(obstacles);

        List<ObstacleContainer> containers = new List<ObstacleContainer>();
        for (int iii = 0; iii < obstacleContainerList.Length; iii++)
        {
            if (obstacleContainerList[iii].enemyFieldId == fieldID)
            {
                // Index iii is shared by obstacleContainerList and obstacleContainers, which is
                // why the two arrays must stay aligned.
                containers.Add(obstacleContainers[iii]);
            }
        }
        enemyField.SetObstacles(containers);

        List<ObstacleCamera> cameras = new List<ObstacleCamera>();
        if (obstacleCameras != null) {
            for (int iii = 0; iii < obstacleCameras.Length; iii++)
            {
                // Field matching here uses the camera's fildID field.
                if (obstacleCameras[iii].fildID == fieldID)
                {
                    cameras.Add(obstacleCameras[iii]);
                }
            }
        }
        enemyField.SetObstacles(cameras);

        List<ObstacleCG> cgs = new List<ObstacleCG>();
        if (obstacleCG != null)
        {
            for (int iii = 0; iii < obstacleCG.Length; iii++)
            {
                if (obstacleCG[iii].fieldID == fieldID)
                {
                    cgs.Add(obstacleCG[iii]);
                }
            }
        }
        enemyField.SetObstacles(cgs);
    }

    /// <summary>
    /// Returns the first independent camera that has trigger type 怪物触发 and the given ID, or null if
    /// there is none. Cameras with other trigger types are never returned.
    /// </summary>
    public RoadIndependentCamera GetRoadIndependentCamera(int ID)
    {
        for (int i = 0; i < independentCameras.Length; i++)
        {
            if (independentCameras[i].triggerType == RoadIndependentCamera.TriggerType.怪物触发 && independentCameras[i].ID == ID)
            {
                return independentCameras[i];
            }
        }
        return null;
    }
}
