/*
 * Moves a child transform along a polyline of points stored in the obstacle's local space, one
 * segment at a time. Init must run before Reset, which places the child on the first point and
 * works out the first segment; Update then advances it each frame and snaps it onto each corner it
 * passes. A point whose activeType is not 无 pauses motion at that corner until UpdateFieldTime or
 * EnemyWaveFinished reports a matching field and wave. Deserialize loads the settings and, for
 * trigger activation, builds a box trigger under the given parent.
 */
using UnityEngine;
using System;

/// <summary>
/// 折线障碍
/// </summary>
[System.Serializable]
public class BrokenLineAttribute
{
	public BrokenLinePointInfo[] brokenLinePoints;
	public bool openDistanceMode = false;   //是否开启距离激活模式
	public float activeDistance;       //距离激活
	public float activeTime = 0f;          	//时间激活
	public int activeEnemyID = 0;          	//死亡激活
	public float enemyHpRate;         //半死激活
    //触发器激活
	public ActiveType activeType = ActiveType.距离激活;
	public Transform triggerTarget;
	public bool autoRecycle = false;
    private Transform Self;   					//自己的Transform
    //转向处理
    public bool isSteering = false;
    public float speedSteering = 1f;

    private ObstacleComponent obs;
    private Transform child;

    private int lineIndex;
    private Vector3 direction;//当前方向
    private Vector3 directionCurrent;    
    private Vector3 start;
    private Vector3 target;
    private bool isMoveEnd;

    private bool Enabled;
	
    /// <summary>
    /// 编辑器画折线
    /// </summary>
    /// <param name="Self"></param>
	public void DrawGizmos (Transform Self)
	{
		// Each consecutive pair of points is converted from local to world space and joined; with
		// fewer than two points nothing is drawn.
		for (int i = 1; i < brokenLinePoints.Length; i++) {
			Gizmos.color = Color.yellow;
            Gizmos.DrawLine(Self.TransformPoint(brokenLinePoints[i - 1].point), Self.TransformPoint(brokenLinePoints[i].point));
		}
	}

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(ObstacleComponent obs, Transform child)
    {
        this.obs = obs;
        // Self is the obstacle's transform, which CheckDirection uses to turn points into world
        // space, while child is the transform that actually moves.
        this.Self = obs.transform;
        this.child = child;
    }

    /// <summary>
    /// 设置为初始状态
    /// </summary>
    public void Reset()
    {
        // lineIndex is the end point of the current segment, so starting at 1 means the first
        // segment runs from point 0 to point 1; with fewer than two points CheckDirection reports
        // the end at once and the next Update stops.
        lineIndex = 1;//第二个点
        isMoveEnd = CheckDirection();

        if (brokenLinePoints.Length > 0)
        {
            child.localPosition = brokenLinePoints[0].point;
        }
        SetDiretion();
        Enabled = true;
    }

    void SetDiretion()
    {
        // The heading snaps to direction only when steering is on and speedSteering is zero or
        // less; positive speeds turn gradually in Update instead.
        if (isSteering)
        {
            if (speedSteering <= 0f)
            {
                child.forward = direction;
            }
        }
    }


    //操作数据
    public void Update()
    {
        // Once past the last point no motion happens, and with autoRecycle the obstacle is handed
        // back to SpawnManager.
        if (isMoveEnd)
        {
            if (autoRecycle)
                SpawnManager.Instance.PutbackSpawnObject(Self.gameObject);
            return;
        }

        if (Enabled)
        {
            // Speed comes from the point where the current segment starts, e.g. speed 2 with
            // deltaTime 0.5 moves 1 unit along direction.
            child.position += direction * brokenLinePoints[lineIndex - 1].speed * Time.deltaTime;

            //拐点处理
            if (IsBrokenLinePoint())
            {
                // Snapping to target removes overshoot so the next segment starts exactly at the
                // corner; lineIndex then advances and CheckDirection sets up the next segment or
                // reports the end.
                child.position = target;
                lineIndex++;
                isMoveEnd = CheckDirection();

                if (!isMoveEnd)
                {
                    // The point just reached decides whether to pause: any activeType other than 无
                    // disables movement until an activation method enables it again.
                    if (brokenLinePoints[lineIndex - 1].activeType != BrokenLineActiveType.无)
                    {
                        Enabled = false;
                    }
                    else
                    {
                        SetDiretion();
                    }
                }
            }

            if (isSteering)
            {
                // Zero or negative speedSteering was already handled as an instant snap in
                // SetDiretion.
                if (speedSteering <= 0f)
                    return;

                Quaternion lookRotation = Quaternion.identity;
                if(direction != Vector3.zero)
                    lookRotation = Quaternion.LookRotation(direction.normalized);

                // Lerp by deltaTime times speedSteering covers a fraction of the remaining turn
                // each frame, e.g. speed 5 at 0.02 s gives 10 percent, easing toward the heading.
                child.rotation = Quaternion.Lerp(child.rotation, lookRotation, Time.deltaTime * speedSteering);
            }
        }
    }

    //操作期间激活条件
    public void UpdateFieldTime(int fieldId, int waveIndex, float fieldTime)
    {
        // Acts only while paused at a point whose rule is time activation; its fieldId and
        // enemyContainerID must match the field and wave before fieldTime is compared with its
        // activeTime.
        if(!Enabled)
        {
            if(brokenLinePoints[lineIndex - 1].activeType == BrokenLineActiveType.时间激活)
            {
                if (brokenLinePoints[lineIndex - 1].fieldId == fieldId && brokenLinePoints[lineIndex - 1].enemyContainerID == waveIndex)
                {
                    if (fieldTime >= brokenLinePoints[lineIndex - 1].activeTime)
                    {
                        Enabled = true;
                        SetDiretion();
                    }
                }
            }   
        }
    }

    //激活条件：怪物死光
    public void EnemyWaveFinished(int fieldId, int waveIndex)
    {
        // Matches field and wave as UpdateFieldTime does, but resumes as soon as that wave reports
        // finished, with no time check.
        if (!Enabled)
        {
            if (brokenLinePoints[lineIndex - 1].activeType == BrokenLineActiveType.怪物死光激活)
            {
                if (brokenLinePoints[lineIndex - 1].fieldId == fieldId && brokenLinePoints[lineIndex - 1].enemyContainerID == waveIndex)
                {
                    Enabled = true;
                    SetDiretion();
                }
            }
        }
    }


    bool CheckDirection()
    {
        // Returns true when lineIndex is past the last point; otherwise caches world-space start,
        // target and unit direction, which is zero if both points coincide.
        if(lineIndex < brokenLinePoints.Length)
        {
            start = Self.TransformPoint(brokenLinePoints[lineIndex - 1].point);
            target = Self.TransformPoint(brokenLinePoints[lineIndex].point);
            direction = (target - start).normalized;
            return false;
        }

        return true;
    }

    //是否拐点
    bool IsBrokenLinePoint()
    {
        // The dot product turns negative once the child passes the target, e.g. direction (1,0,0),
        // target x 5, child x 5.2 gives -0.2; landing exactly on target gives 0 and is not yet a
        // corner.
        return Vector3.Dot(direction, target - child.position) < 0f;
    }

	public void Deserialize(ObstacleComponentFieldInfo info , Transform parent){
		
		// Without incoming points the existing array is kept.
		if (info.brokenLinePoints != null) {
			brokenLinePoints = new BrokenLinePointInfo[info.brokenLinePoints.Length];
			for (int i = 0; i < brokenLinePoints.Length; i++) {
				brokenLinePoints[i] = new BrokenLinePointInfo ();
				brokenLinePoints [i].Deserialize (info.brokenLinePoints [i]);
			}
		}
        activeDistance = info.activeDistance;
        openDistanceMode = info.openDistanceMode;
        activeTime = info.activeTime;
        activeEnemyID = info.activeEnemyID;
        enemyHpRate = info.enemyHpRate;

        autoRecycle = info.autoRecycle;

        isSteering = info.isSteering;
        speedSteering = info.speedSteering;
        
        // lineIndex and Enabled are set only by Reset, so Reset must follow Deserialize before
        // Update runs.
        isMoveEnd = false;

        activeType = info.activeType;
        // The trigger object is reused or created, parented, given the stored local transform and
        // box size, made a trigger on the Obstacle layer, and given ActiveTrigger; the
        // GetComponent checks avoid duplicates when deserialized again.
        if (activeType == ActiveType.触发器激活) {
			if (triggerTarget == null) {
                triggerTarget = new GameObject("Trigger_Box").transform;
			}
			triggerTarget.parent = parent;
			triggerTarget.localPosition = info.triggerTargetInfo.localPosition;
			triggerTarget.localRotation = info.triggerTargetInfo.localRotation;
			triggerTarget.localScale = info.triggerTargetInfo.localScale;
			BoxCollider box = triggerTarget.gameObject.GetComponent<BoxCollider>();
			if (box == null)
				box = triggerTarget.gameObject.AddComponent<BoxCollider>();
			box.center = info.triggerTargetInfo.center;
			box.size = info.triggerTargetInfo.size;
			box.isTrigger = true;
			triggerTarget.gameObject.layer = LayerMask.NameToLayer ("Obstacle");
			if (triggerTarget.gameObject.GetComponent<ActiveTrigger> () == null)
				triggerTarget.gameObject.AddComponent<ActiveTrigger> ();
		}
	}

	public T[] AddNewObject<T>(T[] list, T obj, int index)
	{
		// Builds an array one longer with obj at index and later items shifted, e.g. [a,b,c] with
		// x at 1 gives [a,x,b,c]; index must lie from 0 to list.Length.
		T[] newArray = new T[list.Length + 1];

		for (int i = 0; i < newArray.Length; i++)
		{
			if (i == index)
			{
				newArray[i] = obj;
			}
			else
			{
				newArray[i] = list[i - (i < index ? 0 : 1)];
			}
		}
		return newArray;
	}

	public T[] ClearObject<T>(T[] list, int index)
	{
		// Copies every item except the one at index, e.g. [a,b,c] with 1 gives [a,c]; index must
		// lie inside the array or the copy runs past the shorter result.
		T[] newArray = new T[list.Length - 1];
		int j = 0;
		for (int i = 0; i < list.Length; i++)
		{
			if (i != index)
			{
				newArray[j++] = list[i];
			}
		}
		return newArray;
	}
}
