/// <summary>
/// 需要存到wave里的数据结构,尽量轻量，节省空间
/// </summary>
using UnityEngine;
using System;
/// <summary>
/// Flat, serializable snapshot of one ObstacleComponent, built by CreateObstacleComponentInfo. Some
/// fields are written only in the branch chosen by the component's movement type, activation type
/// or trigger result. Fields outside that branch keep their initializer or default values, so
/// readers must check those selectors before trusting a field.
/// </summary>
[Serializable]
public class ObstacleComponentFieldInfo
{
    public bool isSpawned;
    public bool isHide;
    /// <summary>
    /// 静态障碍属性
    /// </summary>
    //容器id
    public int containerId = 0;
    //障碍物id
    public int obstacleID;
    //战场id
    public int fieldID = 0;
    //怪物容器id
    public int enemyContainerID = 0;

    //障碍物起点
    public Vector3 localPosition;
    //障碍物起点旋转
    public Quaternion localRotation;
    //障碍物起点缩放
    public Vector3 localScale;
    //碰撞器半径
    public float colliderRadius = 1;

    public Vector3 colliderCenter = Vector3.zero;

    public Vector3 colliderSize = new Vector3(3, 3, 1);

    /// <summary>
    /// 移动障碍属性
    /// </summary>
    //容器是否循环
    public bool isLoop = false;
    //容器是否重新
    public bool isRestart = false;
    //自动关闭
    public bool AutoClose = true;
    //激活类型
    public ActiveType activeType;

    /// <summary>
    /// Filled by SetMoveObstacleInfo from attribute.Speed or by SetSplineObstacleInfo from
    /// attribute.speed; the broken-line path leaves it at 0.
    /// </summary>
    public float moveSpeed;

    public float upSpeed = 15;
    /// <summary>
    /// flySpeed and gravity are overwritten only for TriggerResult.弹跳; for any other result they
    /// stay at 15.
    /// </summary>
    public float flySpeed = 15;
    public float gravity = 15;
    /// <summary>
    /// Overwritten only for TriggerResult.加速 and TriggerResult.减速; otherwise it keeps 0.7.
    /// </summary>
    public float accTime = 0.7f;

    /// <summary>
    /// 距离开关
    /// </summary>
    public float activeDistance;
    /// <summary>
    /// 时间激活
    /// </summary>
    public float activeTime;

    /// <summary>
    /// Written only in the ActiveType.距离激活 branch of the two-point and broken-line setters; the
    /// spline setter never touches it.
    /// </summary>
    public bool openDistanceMode;
    /// <summary>
    /// 触发区域
    /// </summary>
    public TriggerTargetInfo triggerTargetInfo;

    /// <summary>
    /// 1.两点模式相关属性
    /// </summary>
    //两点模式的点
    public MoveSpaceType spaceType;
    /// <summary>
    /// moveStart and moveEnd come from the attribute's pointA and pointB, while PointB below is
    /// read from a separate attribute member whose name differs only in case.
    /// </summary>
    public Vector3 moveStart;
    public Vector3 moveEnd;
    public Vector3 PointB;
    //旋转平滑度
    public float rotationSmooth;
    /// <summary>
    /// 2.曲线模式相关属性
    /// </summary>
    public Vector3[] splineNodePos;
    /// <summary>
    /// When set, splineNodeRot has the same length as splineNodePos, and index j in both describes
    /// the same guide transform; both stay null if the spline had no guide points.
    /// </summary>
    public Quaternion[] splineNodeRot;

    /// <summary>
    /// 怪物时间激活
    /// </summary>
    public int activeEnemyID;
    /// <summary>
    /// Copied only for ActiveType.怪物血量激活; 怪物条件激活 copies activeEnemyID alone and leaves this at 0.
    /// </summary>
    public float enemyHpRate;

    /// <summary>
    /// 复活点
    /// </summary>
    public ResurrectionType resurrentType;
    /// <summary>
    /// Written only when the component has a resurrectionPoint, so without one it stays the zero
    /// vector.
    /// </summary>
    public Vector3 resurrectPos;
    /// <summary>
    /// 折线信息
    /// </summary>

    public BrokenLinePointData[] brokenLinePoints;

    /// <summary>
    /// autoRecycle, isSteering and speedSteering are filled only by SetBrokenLineObstacleInfo; for
    /// other types they stay false, false and 0.
    /// </summary>
    public bool autoRecycle;

    public bool isSteering;

    public float speedSteering = 0;

    //触发结果
    /// <summary>
    ///弹动点
    /// </summary>
    public Vector3 bounceTarget;
    public Vector3 bounceStart;

    /// <summary>
    /// 掉落机关
    /// </summary>
    public Vector3 openMechanism1; //开启
    public Vector3 openMechanism2; //开启
    public Vector3 openMechanism3; //开启
    public Vector3 openMechanism4; //开启
    /// <summary>
    /// Despite its name this is a bit mask, not a count: mechanisms 1 to 4 add 1, 2, 4 and 8 when
    /// their object is activeSelf, so with only mechanisms 1 and 3 active it is 1 + 4 = 5.
    /// </summary>
    public int mechanismCount;

    /// <summary>
    /// 弹起延迟
    /// </summary>
    public float delay = 0;
    /// <summary>
    /// 相机弹动标记
    /// </summary>
    public bool isBounceCameraMode = false;
    /// <summary>
    /// 相机参数
    /// </summary>
    public BounceCameraEffectData bounceCameraEffectData;

    /// <summary>
    /// npc
    /// </summary>

    //俄罗斯宝箱方向判定
    public bool up;
    public bool down;
    public bool left;
    public bool right;
    //AI类型
    public AIType aiType;

    public bool random = false;

    public float randomRate = 0f;
    
    /// <summary>
    /// 是否默认启用
    /// </summary>
     public bool isActiveEnabled;

    public bool isFall = false;

    //是否触发一次
    public bool isTriggerOnce = false;

    //动画相关
    public int totemsAniID = 1;
    /// <summary>
    /// 动画激活距离
    /// </summary>
    public float activeAnimDis = 1;
    public ObstacleAnimType animType;
    public ObstacleAnimClip animClip;
    public ObstacleAnimClip activeAnimClip;
    public bool isFowardPlay = true;

    public string[] idleAnimNames;

    public float minRandomTime;
    public float maxRandomTime;

    public bool autoRecycleAfterAnim;

    //特效类型
    public ParticleType particleType;
    public float activeParticleDis = 0;
    //激活特效
    public bool isActiveTargetEffect = true;

    //更多弹启数据
    public ObstacleMoreData[] moreDataList = new ObstacleMoreData[0];

    //曲线障碍物
    public ObstacleComponentCurvedVO obstacleCurved = new ObstacleComponentCurvedVO();
    //弹启debuff数据
    public ObstacleComponentDebuffVO obstacleDebuff = new ObstacleComponentDebuffVO();
    //多动画数据(通用部分)
    public ObstacleMultiAnimData multiAnimDef = new ObstacleMultiAnimData();
    //多动画列表数据
    public ObstacleMultiAnimData[] multiAnimList = new ObstacleMultiAnimData[0];
    //多动画触发器设置
    public ObstacleMultiAnimTriggerData multiAnimTriggerData = new ObstacleMultiAnimTriggerData();

    //收集物组
    public GameObject[] pickupTrigger;

    //动态镜头追踪
    public CameraParamType cameraParamType;
    /// <summary>
    /// Left null when the component's GameObject has no CameraParameterRecorder.
    /// </summary>
    public CameraParameterRecorderData cameraParameterRecorderData;

    /// <summary>
    /// 渲染相关
    /// </summary>
    public bool isRender = true;

    /// <summary>
    /// 被技能锁定
    /// </summary>
    public bool skillProtected;

    /// <summary>
    /// Builds the record in a fixed order. SetStaticObstacleInfo must come before
    /// SetObstacleAttribute because the spline setter logs obstacleID, which is filled in only by
    /// the static step. Trigger result data is skipped for ObstacleType.折线移动, so bounce,
    /// acceleration and pickup fields keep their defaults there. NPC direction flags and aiType are
    /// copied for every type.
    /// </summary>
    public static ObstacleComponentFieldInfo CreateObstacleComponentInfo(ObstacleComponent obstacleComponent)
    {
        ObstacleComponentFieldInfo obsInfo = new ObstacleComponentFieldInfo();

        //保存静态数据
        obsInfo.SetStaticObstacleInfo(obstacleComponent);

        //保存弹动动态数据
        obsInfo.SetObstacleAttribute(obstacleComponent);

        //保存触发结果动态数据
        if (obstacleComponent.type != ObstacleType.折线移动)
            obsInfo.SetTriggerResultData(obstacleComponent.triggerResult, obstacleComponent.triggerData);

        obsInfo.SetNPCControlData(obstacleComponent);

        return obsInfo;
    }

    /// <summary>
    /// 保存静态障碍信息
    /// </summary>
    public void SetStaticObstacleInfo(ObstacleComponent obstacleComp)
    {
        // The container lookup below reads transform.parent, so the obstacle must sit under a
        // parent; when that parent has no ObstacleContainer, containerId falls back to 0.
        Transform obstacleTransform = obstacleComp.transform;

        //容器ID
        ObstacleContainer container = obstacleTransform.parent.GetComponent<ObstacleContainer>();
        containerId = container == null ? 0 : container.containerId;
        //障碍物id
        obstacleID = obstacleComp.obstacleID;
        //战场id
        fieldID = obstacleComp.fieldID;
        //怪物容器ID
        enemyContainerID = obstacleComp.enemyContainerID;
        //坐标
        localPosition = obstacleTransform.localPosition;
        //旋转
        localRotation = obstacleTransform.localRotation;
        //缩放
        localScale = obstacleTransform.localScale;
        //random
        random = obstacleComp.random;
        //random
        randomRate = obstacleComp.randomRate;
        //渲染
        isRender = obstacleComp.isRender;
        //动画相关
        totemsAniID = obstacleComp.totemsAniID;
        //动画激活距离
        activeAnimDis = obstacleComp.activeAnimDis;
        isFowardPlay = obstacleComp.isFowardPlay;
        //动画类型
        animType = obstacleComp.animType;
        //待机参数
        animClip = obstacleComp.animClip;
        //激活参数
        activeAnimClip = obstacleComp.activeAnimClip;

        idleAnimNames = obstacleComp.idleAnimNames;
        //复活类型
        resurrentType = obstacleComp.resurrentType;

        isActiveEnabled = obstacleComp.isActiveEnabled;

        isTriggerOnce = obstacleComp.isTriggerOnce;
        //障碍物掉落
        isFall = obstacleComp.isFall;
        //复活点set
        if (obstacleComp.resurrectionPoint != null)
        {
            resurrectPos = obstacleComp.resurrectionPoint.localPosition;
        }
        //moredata
        moreDataList = new ObstacleMoreData[obstacleComp.moreDataList.Length];
        // Rebuilds moreDataList at the component's length with new ObstacleMoreData objects filled
        // through SetData; an empty source list gives an empty array.
        for (int i = 0; i < obstacleComp.moreDataList.Length; i++)
        {
            moreDataList[i] = new ObstacleMoreData();
            moreDataList[i].SetData(obstacleComp.moreDataList[i]);
        }
        //曲线障碍
        obstacleCurved.SetData(obstacleComp.obstacleCurved);
        //弹启debuff数据
        obstacleDebuff.SetData(obstacleComp.obstacleDebuff);
        //多动画通用部分
        multiAnimDef.SetData(obstacleComp.multiAnimDef);
        // Like the three SetData calls above, this fills the object already held by the field
        // instead of assigning a new one.
        multiAnimTriggerData.SetData(obstacleComp.multiAnimTriggerData);
        //多动画列表（数组长度为0 表示不是多动画）
        multiAnimList = new ObstacleMultiAnimData[obstacleComp.multiAnimList.Length];
        for (int i = 0; i < obstacleComp.multiAnimList.Length; i++)
        {
            // Before each entry is copied, the component's own entry gets animTargetPos set from
            // its animTarget's current local position, so both the live component and the saved
            // copy carry it; entries without animTarget keep their earlier animTargetPos.
            if (obstacleComp.multiAnimList[i].animTarget != null)
            {
                obstacleComp.multiAnimList[i].animTargetPos = obstacleComp.multiAnimList[i].animTarget.transform.localPosition;
            }

            multiAnimList[i] = new ObstacleMultiAnimData();
            multiAnimList[i].SetData(obstacleComp.multiAnimList[i]);
        }

        // is active target effect
        isActiveTargetEffect = obstacleComp.isActiveTargetEffect;

        //随机时间
        minRandomTime = obstacleComp.minRandomTime;
        maxRandomTime = obstacleComp.maxRandomTime;

        //动画后自动销毁
        autoRecycleAfterAnim = obstacleComp.autoRecycleAfterAnim;

        //特效
        particleType = obstacleComp.particleType;
        //激活距离
        activeParticleDis = obstacleComp.activeParticleDis;

        //dynamic cam
        cameraParamType = obstacleComp.cameraParamType;
        CameraParameterRecorder parameterRecorder = obstacleComp.GetComponent<CameraParameterRecorder>();
        if (parameterRecorder != null)
        {
            cameraParameterRecorderData = parameterRecorder.Serialize();
        }
        //被技能锁定
        skillProtected = obstacleComp.skillProtected;
    }
    /// <summary>
    /// 保存障碍物类型信息
    /// </summary>
    /// <param name="obstacleComponent"></param>
    public void SetObstacleAttribute(ObstacleComponent obstacleComponent)
    {
        // Only 曲线移动, 两点移动 and 折线移动 write movement data; any other ObstacleType leaves speeds,
        // points and activation fields at their defaults.
        switch (obstacleComponent.type)
        {
            case ObstacleType.曲线移动:
                SetSplineObstacleInfo(obstacleComponent.splineObstacleAttribute);
                break;
            case ObstacleType.两点移动:
                SetMoveObstacleInfo(obstacleComponent.moveObstacleAttribute);
                break;
            case ObstacleType.折线移动:
                SetBrokenLineObstacleInfo(obstacleComponent.brokenLineAttribute);
                break;
        }
    }
    /// <summary>
    /// 保存两点属性
    /// </summary>
    /// <param name="attribute"></param>
    public void SetMoveObstacleInfo(MoveObstacleAttribute attribute)
    {
        spaceType = attribute.spaceType;
        moveStart = attribute.pointA;
        moveEnd = attribute.pointB;
        PointB = attribute.PointB;
        moveSpeed = attribute.Speed;
        rotationSmooth = attribute.RoationSmooth;
        isLoop = attribute.isLoop;
        isRestart = attribute.isRestart;
        activeType = attribute.activeType;
        // Only the fields for the chosen activation type are copied; for ActiveType.时间激活, for
        // example, activeDistance and openDistanceMode stay at their defaults.
        if (activeType == ActiveType.距离激活)
        {
            activeDistance = attribute.activeDistance;
            openDistanceMode = attribute.openDistanceMode;
        }
        else if (activeType == ActiveType.时间激活)
        {
            activeTime = attribute.activeTime;
        }
        else if (activeType == ActiveType.触发器激活)
        {
            // Stores the trigger box as the trigger target's local transform plus its BoxCollider
            // center and size, so in this mode triggerTarget must be set and carry a BoxCollider.
            triggerTargetInfo = new TriggerTargetInfo();
            triggerTargetInfo.localPosition = attribute.triggerTarget.localPosition;
            triggerTargetInfo.localRotation = attribute.triggerTarget.localRotation;
            triggerTargetInfo.localScale = attribute.triggerTarget.localScale;
            triggerTargetInfo.center = attribute.triggerTarget.GetComponent<BoxCollider>().center;
            triggerTargetInfo.size = attribute.triggerTarget.GetComponent<BoxCollider>().size; 
        }
        else if (activeType == ActiveType.怪物血量激活)
        {
            activeEnemyID = attribute.activeEnemyID;
            enemyHpRate = attribute.enemyHpRate;
        }
        else if (activeType == ActiveType.怪物条件激活)
        {
            activeEnemyID = attribute.activeEnemyID;
        }
    }

    public void SetBrokenLineObstacleInfo(BrokenLineAttribute attribute)
    {
        // Each point is turned into a BrokenLinePointData by its own Serialize, keeping the
        // attribute's order and length.
        brokenLinePoints = new BrokenLinePointData[attribute.brokenLinePoints.Length];
        for (int i = 0; i < brokenLinePoints.Length; i++)
        {
            brokenLinePoints[i] = attribute.brokenLinePoints[i].Serialize();
        }

        autoRecycle = attribute.autoRecycle;
        isSteering = attribute.isSteering;
        speedSteering = attribute.speedSteering;

        activeType = attribute.activeType;
        // activeTime is copied here for every activation type, so the ActiveType.时间激活 branch below
        // writes the same value again.
        activeTime = attribute.activeTime;
        if (activeType == ActiveType.距离激活)
        {
            activeDistance = attribute.activeDistance;
            openDistanceMode = attribute.openDistanceMode;
        }
        else if (activeType == ActiveType.时间激活)
        {
            activeTime = attribute.activeTime;
        }
        else if (activeType == ActiveType.触发器激活)
        {
            triggerTargetInfo = new TriggerTargetInfo();
            triggerTargetInfo.localPosition = attribute.triggerTarget.localPosition;
            triggerTargetInfo.localRotation = attribute.triggerTarget.localRotation;
            triggerTargetInfo.localScale = attribute.triggerTarget.localScale;
            triggerTargetInfo.center = attribute.triggerTarget.GetComponent<BoxCollider>().center;
            triggerTargetInfo.size = attribute.triggerTarget.GetComponent<BoxCollider>().size;
        }
        else if (activeType == ActiveType.怪物血量激活)
        {
            activeEnemyID = attribute.activeEnemyID;
            enemyHpRate = attribute.enemyHpRate;
        }
        else if (activeType == ActiveType.怪物条件激活)
        {
            activeEnemyID = attribute.activeEnemyID;
        }
    }

    /// <summary>
    /// 保存曲线属性
    /// </summary>
    /// <param name="attribute"></param>
    public void SetSplineObstacleInfo(SplineObstacleAttribute attribute)
    {
        isLoop = attribute.isLoop;
        AutoClose = attribute.AutoClose;
        moveSpeed = attribute.speed;

        // Without guide transforms only a log entry is written, naming the obstacleID set earlier
        // by SetStaticObstacleInfo, and both spline arrays stay null.
        if (attribute.mTransforms == null || attribute.mTransforms.Length == 0)
        {
            DortanorLog.Log("移动障碍没有设置引导点，obstacleID = " + obstacleID);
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

        activeType = attribute.activeType;
        // Unlike the two-point and broken-line setters, the ActiveType.距离激活 branch here copies
        // only activeDistance.
        if (activeType == ActiveType.距离激活)
        {
            activeDistance = attribute.activeDistance;
        }
        else if (activeType == ActiveType.时间激活)
        {
            activeTime = attribute.activeTime;
        }
        else if (activeType == ActiveType.触发器激活)
        {
            triggerTargetInfo = new TriggerTargetInfo();
            triggerTargetInfo.localPosition = attribute.triggerTarget.localPosition;
            triggerTargetInfo.localRotation = attribute.triggerTarget.localRotation;
            triggerTargetInfo.localScale = attribute.triggerTarget.localScale;
            triggerTargetInfo.center = attribute.triggerTarget.GetComponent<BoxCollider>().center;
            triggerTargetInfo.size = attribute.triggerTarget.GetComponent<BoxCollider>().size;
        }
        else if (activeType == ActiveType.怪物血量激活)
        {
            activeEnemyID = attribute.activeEnemyID;
            enemyHpRate = attribute.enemyHpRate;
        }
        else if (activeType == ActiveType.怪物条件激活)
        {
            activeEnemyID = attribute.activeEnemyID;
        }
    }

    /// <summary>
    /// Only TriggerResult.弹跳, 加速, 减速 and 生成收集物组 write fields; 碰撞击飞 and any other result leave the
    /// record unchanged.
    /// </summary>
    public void SetTriggerResultData(TriggerResult result, TriggerResultData data)
    {
        switch (result)
        {
            case TriggerResult.弹跳: //弹跳
                // For 弹跳, bounceTarget and bounceStart in data must be set; the four mechanism
                // transforms are optional and are each checked for null.
                bounceTarget = data.bounceTarget.localPosition;
                bounceStart = data.bounceStart.localPosition;

                flySpeed = data.flySpeed;
                gravity = data.gravity;

                delay = data.delay;
                isBounceCameraMode = data.isBounceCameraMode;
                bounceCameraEffectData = data.bounceCameraEffectData;

                // Reset before the bits are added, so the mask reflects only the mechanisms seen
                // in this call.
                mechanismCount = 0;
                if (data.openMechanism1 != null)
                {
                    openMechanism1 = data.openMechanism1.localPosition;
                    mechanismCount += data.openMechanism1.gameObject.activeSelf ? 1 : 0;
                }
                if (data.openMechanism2 != null)
                {
                    openMechanism2 = data.openMechanism2.localPosition;
                    mechanismCount += data.openMechanism2.gameObject.activeSelf ? 2 : 0;
                }
                if (data.openMechanism3 != null)
                {
                    openMechanism3 = data.openMechanism3.localPosition;
                    mechanismCount += data.openMechanism3.gameObject.activeSelf ? 4 : 0;
                }
                if (data.openMechanism4 != null)
                {
                    openMechanism4 = data.openMechanism4.localPosition;
                    mechanismCount += data.openMechanism4.gameObject.activeSelf ? 8 : 0;
                }
                break;
            case TriggerResult.碰撞击飞:
                break;
            case TriggerResult.加速:
            case TriggerResult.减速:
                //加速时间
                accTime = data.accTime;
                break;
            case TriggerResult.生成收集物组:
                // Stores the data's pickupTrigger array itself; only this result writes
                // pickupTrigger, so it stays null otherwise.
                pickupTrigger = data.pickupTrigger;
                break;
            default:
                break;
        }
    }

    public void SetNPCControlData(ObstacleComponent obstacleComp)
    {
        up = obstacleComp.up;
        down = obstacleComp.down;
        left = obstacleComp.left;
        right = obstacleComp.right;
        aiType = obstacleComp.aiType;
    }
}
