/*
 * Moves a child Transform back and forth between two points each frame, and can smoothly turn it
 * to face the way it is moving. It moves either along a world-space segment captured on the first
 * Update after Reset, or along the local offset PointB. An owner binds the transforms with one of
 * the Init overloads, calls Reset to arm the start flag, then calls Update every frame;
 * Deserialize copies saved settings in beforehand and, for trigger activation, builds a trigger
 * box. When a non-looping run ends, movement halts and a bound ObstacleComponent is notified. The
 * remaining classes hold serialized clip, trigger-box and trigger-result settings.
 */
using Common.MyLog;
using UnityEngine;

[System.Serializable]
public class MoveObstacleAttribute
{
    /// <summary> 运动人物,运动物体 </summary>
    public Transform Self;

    public Transform child;

    public Vector3 PointA = new Vector3(0, 0, 2);
    /// <summary>
    /// PointB is an offset: in world mode it is rotated by Self.rotation and added to Self.position
    /// to give pointB; in local mode it is the child's local end position and sets the travel
    /// direction.
    /// </summary>
    public Vector3 PointB = new Vector3(0, 0, -2);
    public float Speed = 3;
    public float MinDis = 0.2f;
    public bool isLoop = true;

    public bool isRestart = false;
    /// <summary> 运动物体面对目标位置的平滑系数  0则不需要转向 </summary>
    public float RoationSmooth = 5;             

    public MoveSpaceType spaceType;

    /// <summary>
    /// World-space endpoints; Update overwrites both on the first frame after Reset, so values
    /// loaded by Deserialize are replaced at start.
    /// </summary>
    public Vector3 pointA;
    public Vector3 pointB;

    /// <summary>
    /// True while travelling from B back toward A.
    /// </summary>
    private bool isReturning = false;
    private float dis;

    private Vector3 TempPos;
    private Quaternion QTemp;

    /// <summary>
    /// Once false, Update skips all movement and player following until Reset sets it back.
    /// </summary>
    private bool enableMove = true;
  
    public bool openDistanceMode;
    public float activeTime;
    public int activeEnemyID;
    public float enemyHpRate;
    public Transform triggerTarget;
    public ActiveType activeType = ActiveType.距离激活;
    public float activeDistance = 50f;  
    
    /// <summary>
    /// Set only by the ObstacleComponent overload of Init; for a container it stays null, which
    /// skips the end-of-run callbacks and player following.
    /// </summary>
    private ObstacleComponent targetObs;
    private ObstacleContainer container;

    private float time;

    private bool keyframeAnimPlayed;

	/// <summary>
	/// Starts false, so Update does not capture endpoints from Self until Reset has been called.
	/// </summary>
	private bool start;
	
    public void DrawGizmos()
    {
        if (child)
        {
            Gizmos.color = Color.yellow;

            // In local mode the endpoints are recomputed from Self on every draw with the same
            // formula Update uses; in world mode the stored pointA/pointB are drawn.
            if (spaceType == MoveSpaceType.相对局部位置移动)
            {
                pointA = Self.position;
                pointB = Self.rotation * PointB + Self.position;
            }
            Gizmos.DrawLine(pointA, pointB);
        }
    }

    public void Init(ObstacleComponent obs, Transform child)
    {
        this.targetObs = obs;
        this.Self = obs.transform;
        this.child = child;
    }

    public void Init(ObstacleContainer container)
    {
        this.container = container;
        this.Self = container.transform;
        // For a container the moved transform and the reference transform are the same object.
        this.child = Self;
    }
        
	public void Reset()
	{
		isReturning = false;
		enableMove = true;
		start = true;
		
		time = 0;
		keyframeAnimPlayed = false;
	}
	
	public void Update(){
		if(start){
			start = false;
			
	        // Example: Self at (10,0,0) with identity rotation and PointB (0,0,-2) gives pointA
	        // (10,0,0) and pointB (10,0,-2).
	        pointA = Self.position;
	        pointB = Self.rotation * PointB + Self.position;
	
	        //空物体跟着障碍物一起动
	        if (child)
	        {
	            child.position = Self.position;
	        }
		}
		
        if (!enableMove) return;

        if (child)
        {
            if (spaceType == MoveSpaceType.相对世界位置移动)
            {
                UpdateMoveSpaceWorld();
            }
            else
            {
                UpdateMoveSpaceSelf();
            }
        }
        
        // While the obstacle's result is 主角跟随, the player is carried along with the child.
        if(targetObs != null && targetObs.triggerResult == TriggerResult.主角跟随){
			if(PlayerControl.Instance.isAutoMove){
				if (targetObs.isPointActive) {
                    PlayerControl.Instance.trans.position = child.position;
                    PlayerControl.Instance.trans.rotation = child.rotation;
                }
			}
			else{
				if(targetObs.isPointActive){
					// Clearing the flag when auto-move stops keeps the player from being snapped
					// back onto the child later.
					targetObs.isPointActive = false;
				}
			}
		}
    }

    void UpdateMoveSpaceWorld()
    {
        if (!isReturning)
        {
            // Constant speed along the unit direction: Speed 3 at 60 fps moves about 0.05 units
            // per frame.
            child.Translate((pointB - pointA).normalized * Speed * Time.deltaTime, Space.World);
            // The dot product turns non-positive once the child reaches or passes B, so arrival is
            // detected even when a large frame step overshoots.
            if (Vector3.Dot(pointB - pointA, pointB - child.position) <= 0)
            {
                // Snapping removes the overshoot before deciding whether to loop, restart or stop.
                child.position = pointB;

                if (isLoop)
                {
                    if (isRestart)
                    {
                        // isReturning stays false, so the child teleports to A and travels A→B again.
                        child.position = pointA;
                    }
                    else
                    {
                        isReturning = true;
                    }
                }
                else
                {
                    enableMove = false;
                    if(targetObs != null){
                        targetObs.EndAutoMove();
                        targetObs.onGetTargetPos();
                    }
                    // Returning here leaves the rotation untouched on the final frame.
                    return;
                }


            }
        }
        else
        {
            child.Translate((pointA - pointB).normalized * Speed * Time.deltaTime, Space.World);
            if (Vector3.Dot(pointA - pointB, pointA - child.position) <= 0)
            {
                child.position = pointA;
                isReturning = false;
            }
        }

        TempPos = isReturning ? pointA - pointB : pointB - pointA;

        // LookRotation needs a non-zero vector; when A and B coincide, the previous QTemp is kept.
        if (TempPos != Vector3.zero)
            QTemp = Quaternion.LookRotation(TempPos.normalized);

        // Interpolates by deltaTime*RoationSmooth: 5 at 60 fps closes about 8% of the remaining
        // angle per frame; 0 leaves the rotation alone.
        if (RoationSmooth > 0)
            child.rotation = Quaternion.Lerp(child.rotation, QTemp, Time.deltaTime * RoationSmooth);
    }

    void UpdateMoveSpaceSelf()
    {
        if (!isReturning)
        {
            // Moves relative to the parent, starting from whatever localPosition the child already
            // has.
            child.localPosition += PointB.normalized * Speed * Time.deltaTime;
            // Same overshoot test as the world path, with the local origin as the start point.
            if (Vector3.Dot(PointB, PointB - child.localPosition) <= 0)
            {
                child.localPosition = PointB;

                if (isLoop)
                {
                    if (isRestart)
                    {
                        child.localPosition = PointA;
                    }
                    else
                    {
                        isReturning = true;
                    }
                }
                else
                {
                    enableMove = false;
                    if(targetObs != null){
                        targetObs.EndAutoMove();
                        targetObs.onGetTargetPos();
                    }
                    return;
                }

            }
        }
        else
        {
            child.localPosition -= PointB.normalized * Speed * Time.deltaTime;
            // The return ends when localPosition crosses the plane through the local origin
            // perpendicular to PointB; the child is then snapped to zero rather than to PointA.
            if (Vector3.Dot(PointB, child.localPosition) <= 0)
            {
                child.localPosition = Vector3.zero;
                isReturning = false;
            }
        }

        // Faces along PointB outbound and opposite it on the way back.
        TempPos = isReturning ? -PointB : PointB;
        if (TempPos != Vector3.zero)
            QTemp = Quaternion.LookRotation(TempPos.normalized);

        if (RoationSmooth > 0)
            child.localRotation = Quaternion.Lerp(child.localRotation, QTemp, Time.deltaTime * RoationSmooth);
    }

    public void OnBecameVisible()
    {
        // Snaps the child back to Self without changing isReturning, so travel continues in the
        // same direction from there.
        child.position = Self.position; //如果被相机看见，重置障碍物位置
    }

    #region Serialize/Deserialize


    public void Deserialize(ObstacleComponentFieldInfo obsInfo, Transform parent)
    {
        spaceType = obsInfo.spaceType;
        pointA = obsInfo.moveStart;
        pointB = obsInfo.moveEnd;
        PointB = obsInfo.PointB;
        Speed = obsInfo.moveSpeed;
        RoationSmooth = obsInfo.rotationSmooth;

        activeDistance = obsInfo.activeDistance;
        openDistanceMode = obsInfo.openDistanceMode;
        activeTime = obsInfo.activeTime;
        activeEnemyID = obsInfo.activeEnemyID;
        enemyHpRate = obsInfo.enemyHpRate;

        isLoop = obsInfo.isLoop;
        isRestart = obsInfo.isRestart;
        activeType = obsInfo.activeType;
        // Only trigger activation builds a trigger box, parented under the given transform with
        // the saved local layout.
        if (activeType == ActiveType.触发器激活)
        {
            // Reuses an existing triggerTarget, and the collider and ActiveTrigger checks below
            // add components only when missing, so repeated calls don't duplicate them.
            if (triggerTarget == null) triggerTarget = new GameObject("Trigger_Box").transform;
            triggerTarget.parent = parent;
            triggerTarget.localPosition = obsInfo.triggerTargetInfo.localPosition;
            triggerTarget.localRotation = obsInfo.triggerTargetInfo.localRotation;
            triggerTarget.localScale = obsInfo.triggerTargetInfo.localScale;
            BoxCollider bc = triggerTarget.gameObject.GetComponent<BoxCollider>();
            if (bc == null)
                bc = triggerTarget.gameObject.AddComponent<BoxCollider>();
            bc.center = obsInfo.triggerTargetInfo.center;
            bc.size = obsInfo.triggerTargetInfo.size;
            bc.isTrigger = true;
            bc.gameObject.layer = LayerMask.NameToLayer("Obstacle");  //强制设置障碍物碰撞层
            if (bc.gameObject.GetComponent<ActiveTrigger>() == null)
                bc.gameObject.AddComponent<ActiveTrigger>();
        }
    }

    /// <summary>
    /// The container data has no spaceType, trigger, timing or enemy fields, so those keep their
    /// current values.
    /// </summary>
    public void Deserialize(ObstacleContainerFieldInfo obsInfo)
    {
        pointA = obsInfo.moveStart;
        pointB = obsInfo.moveEnd;
        PointB = obsInfo.PointB;
        Speed = obsInfo.moveSpeed;
        RoationSmooth = obsInfo.rotationSmooth;

        activeDistance = obsInfo.activeDistance;
        openDistanceMode = obsInfo.openDistanceMode;
        isLoop = obsInfo.isLoop;
        isRestart = obsInfo.isRestart;
        activeType = obsInfo.activeType;
    }

    #endregion
}

/// <summary>
/// Base class whose virtual hooks are all empty; subclasses override only the hooks they need.
/// </summary>
public abstract class ObstacleAttribute
{
    public Transform Self;
    public virtual void DrawGizmos() { }
    public virtual void Init(Transform tr) { }
    public virtual void Logic() { }
    public virtual void OnBecameVisible() { }
}


/// <summary>
/// Name, playback speed and wrap mode of an animation clip; speed defaults to normal rate.
/// </summary>
[System.Serializable]
public class ObstacleAnimClip
{
    public string name;
    public float speed = 1f;
    public WrapMode wrapMode = WrapMode.Default;
}

/// <summary>
/// Saved local transform and BoxCollider center and size that Deserialize applies to the trigger
/// box.
/// </summary>
[System.Serializable]
public class TriggerTargetInfo
{
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale;
    public Vector3 center;
    public Vector3 size;
}

/// <summary>
/// Settings for what happens once an obstacle is triggered: a replacement prefab, delay, clip,
/// bounce targets and motion values, mechanism transforms, and pickup triggers.
/// </summary>
[System.Serializable]
public class TriggerResultData
{
    public GameObject newPrefab;

    public float delay;

    public ObstacleAnimClip triggerAnimClip = new ObstacleAnimClip();

    public Transform bounceTarget;

    public Transform bounceStart;

    /// <summary>
    /// 弹起镜头,渐渐靠近 或者 渐渐远离
    /// </summary>
    public bool isBounceCameraMode;


    public BounceCameraEffectData bounceCameraEffectData;//弹起相机特效数据

    public float upSpeed = 15; //弹起速度
    public float flySpeed = 15; //飞翔速度
    public float gravity = 15; //重力加速度
    public float accTime = 0.7f;

    public Transform openMechanism1;
    public Transform openMechanism2;
    public Transform openMechanism3;
    public Transform openMechanism4;

    public int mechanismCount;

    // 打开拾取相关
    public GameObject[] pickupTrigger;

}
