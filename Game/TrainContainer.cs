using UnityEngine;

/// <summary>
/// The train carriage of a road (one in the game scene). GroundManager gives it the train's obstacle plan
/// when the road ahead is a train block (DeserializeObstacleGroupData); the road's TrainModeTrigger starts
/// the ride (OnStart): the field runs between the trigger's start and end, the roads slide back at speed,
/// and the plan's enemy fields run one after another. Recycle ends the ride.
/// </summary>
public class TrainContainer : ObstacleGroupBase
{
    public static TrainContainer instance;

    public float speed = 10f;

    float curSpeed;

    public Vector3 StartPos { get; private set; }
    public Vector3 EndPos { get; private set; }

    void Awake()
    {
        instance = this;
        Recycle();
    }

    /// <summary>
    /// Takes the plan's enemy fields and obstacles, moving the fields under the carriage so they stay
    /// with it while the roads slide; the fields wait switched off until the ride opens them (OnStart).
    /// </summary>
    public void DeserializeObstacleGroupData(ObstacleGroup group)
    {
        enemyFields = group.enemyFields;
        foreach (EnemyField field in enemyFields)
        {
            field.gameObject.SetActive(false);
            field.transform.SetParent(transform, true);
        }
        obstacleInfoList = group.obstacleInfoList;
        obstacleContainerList = group.obstacleContainerList;
        obstacleContainers = group.obstacleContainers;
        obstacleCameras = group.obstacleCameras;
        obstacleCG = group.obstacleCG;
        obstacleComps = new ObstacleComponent[obstacleInfoList.Length];
        obstacleObjs = new GameObject[obstacleInfoList.Length];
    }

    public bool HasEnemyFields()
    {
        return enemyFields.Length > 0;
    }

    public void OnStart(Vector3 start, Vector3 end)
    {
        StartPos = start;
        EndPos = end;
        curSpeed = speed;
        GroundManager.instance.OpenTrainMode();
        GroundManager.instance.ResetFieldLimited();
        InitEnemyFields();
    }

    public float GetCurSpeed()
    {
        return curSpeed;
    }

    /// <summary>
    /// The ride is over: the carriage stops and lets its fields go.
    /// </summary>
    public void Recycle()
    {
        curSpeed = 0;
        if (enemyFields != null)
            foreach (EnemyField field in enemyFields)
                if (field != null) Destroy(field.gameObject);
        enemyFields = new EnemyField[0];
        obstacleInfoList = new ObstacleComponentFieldInfo[0];
        obstacleContainerList = new ObstacleContainerFieldInfo[0];
        obstacleContainers = new ObstacleContainer[0];
        obstacleCameras = new ObstacleCamera[0];
        obstacleCG = new ObstacleCG[0];
    }

    void Update()
    {
        if (curSpeed > 0 && Master.GameState == GameState.Running)
            UpdateEnemyField();
    }
}
