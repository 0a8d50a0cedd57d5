/*
 * Drives a container of obstacles that moves along a two-point path or a spline once it becomes
 * active. Start initialises the selected attribute, creating a Spline_Child transform for spline
 * mode, and caches the player transform. Update tests the distance condition each frame and, once
 * the private enabled flag is set, advances the attribute every frame while the game runs. Other
 * routes set the same flag: EnemyWaveFinished, UpdateFieldTime, UpdateEnemyTrigger after
 * SetActiveEnemy, and the trigger collider meeting the Player tag. Init resets the flag and
 * attribute, and Serialized and Deserialize convert to and from ObstacleContainerFieldInfo.
 */
using UnityEngine;

public class ObstacleContainer : MonoBehaviour
{
    public int containerId = 0;
    public int enemyFieldId = 0;
    public int enemyContainerId = 0;
    public ObstacleContainerType type = ObstacleContainerType.两点移动;
    [HideInInspector]
    public MoveObstacleAttribute moveObstacleAttribute;
    [HideInInspector]
    public SplineObstacleAttribute splineObstacleAttribute;

    private Transform playerTrans;
    private Transform trans;
    /// <summary>
    /// Activation flag for this container's movement. As a private field it hides the inherited
    /// Behaviour.enabled inside this class, so setting it does not stop Unity from calling Update;
    /// it only gates the checks and movement below.
    /// </summary>
    private bool enabled = false;

    /// <summary>
    /// Spline mode needs this transform; AddChildInSplineMode creates it when it is not assigned,
    /// and it is handed to splineObstacleAttribute.Init.
    /// </summary>
    public Transform Child;

    private EnemyBase activeEnemy;

    private void OnDrawGizmos()
    {
        if (type == ObstacleContainerType.两点移动)
        {
            if (moveObstacleAttribute != null)
                moveObstacleAttribute.DrawGizmos();
        }
        else if (type == ObstacleContainerType.曲线移动)
        {
            if (splineObstacleAttribute != null)
                splineObstacleAttribute.DrawGizmos(this.transform);
        }
    }

    /// <summary>
    /// Caches the player transform for Update's distance checks, so PlayerControl.Instance must
    /// exist when this Start runs; types other than 两点移动 and 曲线移动 initialise nothing.
    /// </summary>
    void Start()
    {
        switch (type)
        {
            case ObstacleContainerType.两点移动:
                moveObstacleAttribute.Init(this);
                break;
            case ObstacleContainerType.曲线移动:
                AddChildInSplineMode();
                splineObstacleAttribute.Init(transform, Child);
                break;
                //默认情况(不会到达)
            default:
                break;
        }

        playerTrans = PlayerControl.Instance.trans;
        trans = transform;
    }
    /// <summary>
    /// 曲线移动的时候,要加Child子物体 必须的
    /// </summary>
    public void AddChildInSplineMode()
    {
        // A Child assigned beforehand is reused; a new one is parented to this container with an
        // identity local transform, so it starts exactly at the container's origin.
        if (Child == null)
        {
            Child = new GameObject("Spline_Child").transform;
            Child.parent = transform;
            Child.localPosition = Vector3.zero;
            Child.localRotation = Quaternion.identity;
            Child.localScale = Vector3.one;
            Child.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Clears the activation flag and resets the attribute for reuse. The collider is enabled only
    /// for ActiveType.触发器激活, so OnTriggerEnter can fire only in that mode; every type other than
    /// 两点移动 takes the spline branch.
    /// </summary>
    public void Init()
    {
        enabled = false;
        if (type == ObstacleContainerType.两点移动)
        {
            GetComponent<Collider>().enabled = moveObstacleAttribute.activeType == ActiveType.触发器激活;
            moveObstacleAttribute.Reset();
        }
        else
        {
            GetComponent<Collider>().enabled = splineObstacleAttribute.activeType == ActiveType.触发器激活;
            splineObstacleAttribute.Reset();
        }
    }

    void Update()
    {
        // Activation checks run only while the game is running and the container is not yet
        // active. Only ActiveType.距离激活 is handled here; other types are activated through the
        // public methods below or the trigger.
        if (Master.IsGameRun() && !enabled)
        {
            switch (type)
            {
                case ObstacleContainerType.两点移动:
                    if (moveObstacleAttribute.activeType == ActiveType.距离激活)
                    {
                        // openDistanceMode uses straight-line distance. Otherwise the dot product
                        // gives the container's distance ahead along the player's forward axis:
                        // with activeDistance 50, a container 30 units ahead gives 30 < 50 and
                        // activates, and one behind the player gives a negative value, which also
                        // activates.
                        if (moveObstacleAttribute.openDistanceMode)
                        {
                            if (Vector3.Distance(playerTrans.position, trans.position) < moveObstacleAttribute.activeDistance)
                            {
                                enabled = true;
                            }
                        }
                        else
                        {
                            //飞机跑道用的模式，只在玩家前面才激活
                            if (Vector3.Dot(playerTrans.forward, trans.position - playerTrans.position) < moveObstacleAttribute.activeDistance)
                            {
                                enabled = true;
                            }
                        }
                    }
                    break;
                case ObstacleContainerType.曲线移动:
                    if (splineObstacleAttribute.activeType == ActiveType.距离激活)
                    {
                        // Same two tests as the two-point case, read from splineObstacleAttribute.
                        if (splineObstacleAttribute.openDistanceMode)
                        {
                            if (Vector3.Distance(playerTrans.position, trans.position) < splineObstacleAttribute.activeDistance)
                            {
                                enabled = true;
                            }
                        }
                        else
                        {
                            //飞机跑道用的模式，只在玩家前面才激活
                            if (Vector3.Dot(playerTrans.forward, trans.position - playerTrans.position) < splineObstacleAttribute.activeDistance)
                            {
                                enabled = true;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        // Called in the same frame, so a container activated by the checks above starts moving
        // that frame.
        UpdateLate();
    }

    void UpdateLate()
    {
        if (Master.IsGameRun() && enabled)
        {
            switch (type)
            {
                case ObstacleContainerType.两点移动:
                    moveObstacleAttribute.Update();
                    break;
                case ObstacleContainerType.曲线移动:
                    splineObstacleAttribute.Update();
                    break;
                default:
                    break;
            }
        }
    }

    public void EnemyWaveFinished(int waveIndex)
    {
        // waveIndex is compared with containerId, and a container that is already active ignores
        // the call; only ActiveType.怪物死光激活 turns the finished wave into activation.
        if (containerId != waveIndex || enabled)
            return;

        switch (type)
        {
            case ObstacleContainerType.两点移动:
                if (moveObstacleAttribute.activeType == ActiveType.怪物死光激活)
                {
                    enabled = true;
                }
                break;
            case ObstacleContainerType.曲线移动:
                if (splineObstacleAttribute.activeType == ActiveType.怪物死光激活)
                {
                    enabled = true;
                }
                break;
        }
    }

    public void UpdateFieldTime(int waveIndex, float fieldTime)
    {
        if (containerId != waveIndex || enabled)
            return;

        switch (type)
        {
            case ObstacleContainerType.两点移动:
                if (moveObstacleAttribute.activeType == ActiveType.时间激活)
                {
                    // Inclusive test: with activeTime 5, a fieldTime of 4.9 leaves it idle and 5.0
                    // activates it.
                    if (fieldTime >= moveObstacleAttribute.activeTime)
                    {
                        enabled = true;
                    }
                }
                break;
            case ObstacleContainerType.曲线移动:
                if (splineObstacleAttribute.activeType == ActiveType.时间激活)
                {
                    if (fieldTime >= splineObstacleAttribute.activeTime)
                    {
                        enabled = true;
                    }
                }
                break;
        }
    }

    public void SetActiveEnemy(EnemyBase enemy)
    {
        activeEnemy = enemy;
    }

    public void UpdateEnemyTrigger()
    {
        if (enabled || activeEnemy == null)
            return;

        switch (type)
        {
            case ObstacleContainerType.两点移动:
                // && binds tighter than ||, so this reads as (hp mode and hp rate at or below the
                // threshold) or (condition mode and IsActiveObstacle). For example, threshold 0.5
                // with LastBloodRate 0.4 activates. Clearing activeEnemy stops further enemy
                // checks until SetActiveEnemy is called again.
                if (moveObstacleAttribute.activeType == ActiveType.怪物血量激活 && activeEnemy.LastBloodRate() <= moveObstacleAttribute.enemyHpRate
                    || moveObstacleAttribute.activeType == ActiveType.怪物条件激活 && activeEnemy.IsActiveObstacle())
                {
                    activeEnemy = null;
                    enabled = true;
                }
                break;
            case ObstacleContainerType.曲线移动:
                if (splineObstacleAttribute.activeType == ActiveType.怪物血量激活 && activeEnemy.LastBloodRate() <= splineObstacleAttribute.enemyHpRate
                    || splineObstacleAttribute.activeType == ActiveType.怪物条件激活 && activeEnemy.IsActiveObstacle())
                {
                    activeEnemy = null;
                    enabled = true;
                }
                break;
        }
    }

    /// <summary>
    /// Returns the enemy id only while the container is inactive and uses one of the two enemy
    /// activation types; otherwise -1.
    /// </summary>
    public int GetActiveEnemyID()
    {
        if (!enabled)
        {
            switch (type)
            {
                case ObstacleContainerType.两点移动:
                    if (moveObstacleAttribute.activeType == ActiveType.怪物血量激活 || moveObstacleAttribute.activeType == ActiveType.怪物条件激活)
                    {
                        return moveObstacleAttribute.activeEnemyID;
                    }
                    break;
                case ObstacleContainerType.曲线移动:
                    if (splineObstacleAttribute.activeType == ActiveType.怪物血量激活 || splineObstacleAttribute.activeType == ActiveType.怪物条件激活)
                    {
                        return splineObstacleAttribute.activeEnemyID;
                    }
                    break;
            }
        }
        return -1;
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            // Turning the collider off makes this a one-time trigger; Init turns it back on for
            // the next use.
            GetComponent<Collider>().enabled = false;
            enabled = true;
        }
    }

    public ObstacleContainerFieldInfo Serialized()
    {
        return ObstacleContainerFieldInfo.CreateObstacleContainerInfo(this);
    }

    /// <summary>
    /// Restores the transform and trigger box first, then sets type from the record so the matching
    /// attribute rebuilds its own state. The GameObject needs a BoxCollider, and types other than
    /// the two movement ones restore only the transform and box.
    /// </summary>
    public void Deserialize(ObstacleContainerFieldInfo obsInfo)
    {
        transform.localPosition = obsInfo.localPosition;
        transform.localRotation = obsInfo.localRotation;
        transform.localScale = obsInfo.localScale;

        transform.GetComponent<BoxCollider>().center = obsInfo.center;
        transform.GetComponent<BoxCollider>().size = obsInfo.size;

        type = obsInfo.type;
        switch (type)
        {
            case ObstacleContainerType.曲线移动:
                splineObstacleAttribute.Deserialize(obsInfo, transform);
                break;
            case ObstacleContainerType.两点移动:
                moveObstacleAttribute.Deserialize(obsInfo);
                break;
        }
    }
}
