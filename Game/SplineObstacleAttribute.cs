/*
 * Settings and runtime state that move an obstacle's child along a Hermite spline through a list
 * of node transforms. Init or Reset feed the nodes into the SplineObstacleInterpolator on the
 * owning transform, spaced evenly in time over Duration. Update then samples pose at an advancing
 * time each frame and can carry the player along. Deserialize rebuilds the nodes from saved field
 * info, so it must run before Init builds the interpolator.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SplineObstacleAttribute
{
	public float speed = 1f;

	public float Duration = 10f;

	public ObstacleWrapMode WrapMode = ObstacleWrapMode.ONCE;

	public bool isLoop = false;

	public bool AutoClose = true;

	[HideInInspector]
	public bool HideOnExecute = true;

	[HideInInspector]
	public bool drawGizmos = true;

	public ActiveType activeType = ActiveType.距离激活;
	/// <summary>
	/// 距离某个点激活
	/// </summary>
	public float activeDistance = 50f;

	public bool openDistanceMode;

	public float activeTime;


	public int activeEnemyID;

	public float enemyHpRate;

	public Transform triggerTarget;

	/// <summary>
	/// The interpolator is built only on the first call, from whatever mTransforms holds then;
	/// later calls only rebind Self and Child and restart from time zero.
	/// </summary>
	public void Init(Transform tr , Transform child)
	{
		Self = tr;
		Child = child;
		if(mSplineInterp == null)
		{
			mSplineInterp = Self.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
			SetupSplineInterpolator(mSplineInterp, mTransforms);
			mSplineInterp.StartInterpolation(true, WrapMode);
		}
		
		drawGizmos = true;
		updateTime = 0;
		targetObs = tr.GetComponent<ObstacleComponent>();
	}

	/// <summary>
	/// Unlike Init, this always rebuilds the spline from the current mTransforms, but only once
	/// Init has set Self.
	/// </summary>
	public void Reset()
	{
		if(Self != null)
		{
			updateTime = 0;
			if(mSplineInterp == null)
				mSplineInterp = Self.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
			SetupSplineInterpolator(mSplineInterp, mTransforms);
			mSplineInterp.StartInterpolation(true, WrapMode);
		}
		
		time = 0;
		keyframeAnimPlayed = false;
	}

	private float time;
	private bool keyframeAnimPlayed;
	private ObstacleComponent targetObs;

	public void Update()
	{
		Child.position = getPointAtTime(updateTime);
		Child.rotation = GetQuaternionAtTime(updateTime);
		updateTime += Time.deltaTime * speed;
		if(isLoop)
		{
			// Subtracting keeps the overshoot: with Duration 10, a time of 10.3 becomes 0.3.
			if(updateTime >= Duration)
				updateTime -= Duration;
		}
		else
		{
			// Without looping, time keeps growing, and EndAutoMove is called on every Update at or
			// past Duration.
			if(updateTime >= Duration)
			{
				if(targetObs)
					targetObs.EndAutoMove();
			}
		}

		//主角跟随处理
		if(targetObs!= null&&targetObs.triggerResult == TriggerResult.主角跟随)
		{
			// While the player is auto-moving, an active point pins the player's transform to
			// Child's pose; once auto-move stops, the point is deactivated so later frames leave
			// the player alone.
			if(PlayerControl.Instance.isAutoMove)
			{
				if(targetObs.isPointActive)
				{
					PlayerControl.Instance.trans.position =Child.position;
					PlayerControl.Instance.trans.rotation = Child.rotation;
				}
			}
			else
			{
				if(targetObs.isPointActive)
				{
					targetObs.isPointActive = false;
				}
			}
		}
	}



	public float updateTime;

	public void SetupSplineController(Transform[] tans)
	{
		mTransforms = tans;
	}

	public Transform Self;
	public Transform Child;

	public Transform[] mTransforms;
	private SplineObstacleInterpolator mSplineInterp;

	public void Clear()
	{
		mTransforms = null;
	}

	/// <summary>
	/// Draws nothing unless there are at least two nodes and none is null, then draws green
	/// segments sampled every 0.01 time units up to Duration.
	/// </summary>
	public void DrawGizmos(Transform tr)
	{
		if (!drawGizmos )
		{
			return;
		}
		if (mTransforms == null || mTransforms.Length < 2)
		{
			return;
		}

		for (int i = 0; i < mTransforms.Length; ++i)
		{
			if (mTransforms[i] == null)
			{
				return;
			}
		}

		SplineObstacleInterpolator interp =  tr.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
		SetupSplineInterpolator(interp, mTransforms);
		interp.StartInterpolation(false, WrapMode);

		Vector3 prev = mTransforms[0].position;
		float step = 0.01f;

		float t = 0;
		while (t < Duration)
		{
			t += step;
			Vector3 next = interp.GetHermiteAtTime(t);

			Gizmos.color = Color.green;
			Gizmos.DrawLine(prev, next);

			prev = next;
		}
	}

	/// <summary>
	/// Node i is placed at time t*i, where t divides Duration by the node count with AutoClose and
	/// by one less without it. With Duration 10 and 5 nodes that gives 0,2,4,6,8 plus a closing
	/// segment ending at 10, or 0,2.5,5,7.5,10 without AutoClose.
	/// </summary>
	private void SetupSplineInterpolator(SplineObstacleInterpolator interp, Transform[] trans)
	{
		interp.Reset();

		float t = AutoClose ? Duration / trans.Length : Duration / (trans.Length-1);

		Quaternion q = Quaternion.identity;
		int i;
		for (i = 0; i < trans.Length; ++i)
		{
			// Each node faces the next one using its own up vector; the last node faces the first
			// when closing, and otherwise keeps the rotation computed for the node before it.
			if(i!=trans.Length-1)
				q = Quaternion.LookRotation(trans[i+1].position - trans[i].position, trans[i].up);
			else
			{
				if(AutoClose)
					q = Quaternion.LookRotation(trans[0].position - trans[i].position, trans[i].up);
			}

			interp.AddPoint(trans[i].position,q, t * i, new Vector2(0f, 1f));
		}
		if (AutoClose)
			interp.SetAutoCloseMode(t*i);
	}

	//按总长的百分比得到点
	public Vector3 getPoint(float percent)
	{
		// Converts the fraction to time, so 0.5 with Duration 10 samples the spline at time 5.
		return mSplineInterp.GetHermiteAtTime(percent * Duration);
	}

	//按某个时间获取点
	public Vector3 getPointAtTime(float time)
	{
		return mSplineInterp.GetHermiteAtTime(time);
	}

	public Quaternion getQuaternion(float percent)
	{
		return mSplineInterp.GetQuaternionAtTime(percent * Duration);
	}

	public Quaternion GetQuaternionAtTime(float time)
	{
		return mSplineInterp.GetQuaternionAtTime(time);
	}

	[ContextMenu("rename children")]
	private void RenameChildren()
	{
		for(int i = 0; i < mTransforms.Length; ++i)
		{
			mTransforms[i].name = "pivot" + string.Format("{0:D2}",i+1);
		}
	}
	
	[ContextMenu("Sort children")]
	private void Sort()
	{

		string[] tchilds = new string[mTransforms.Length];
		int[] tids = new int[mTransforms.Length];

		// Each node's new index is the number of nodes whose numeric suffix after the ScenePoint__
		// prefix is smaller. Suffixes 3, 1, 2 therefore land at indices 2, 0, 1.
		for(int i = 0; i < mTransforms.Length; ++i)
		{
			string strId = mTransforms[i].name;
			int tid = 0;
			for(int j = 0; j < mTransforms.Length; ++j)
			{
				if(CompareString(strId,mTransforms[j].name)>0)
				{
					tid++;
				}
			}

			tids[i] = tid;
			HowinLog.Log("id:" + tid);
		}

		Transform[] arrTemp = new Transform[mTransforms.Length];
		for(int i = 0; i < mTransforms.Length; ++i)
			arrTemp[tids[i]] = mTransforms[i];

		mTransforms = null;
		mTransforms = arrTemp;

	}

	private int CompareString(string strA,string strB)
	{
		if(int.Parse(strA.Substring("ScenePoint__".Length))>int.Parse(strB.Substring("ScenePoint__".Length)))
		    return 1;
		else
			return -1;
	}

	[ContextMenu("Inverse")]
	private void Inverse()
	{
		Transform[] arrTemp = new Transform[mTransforms.Length];
		for(int i = 0; i < mTransforms.Length; ++i)
		{
			arrTemp[mTransforms.Length - i - 1] = mTransforms[i];
		}

		mTransforms = null;
		mTransforms = arrTemp;

	}


	public void Deserialize(ObstacleComponentFieldInfo obsInfo,Transform trans)
	{
		isLoop = obsInfo.isLoop;
		AutoClose = obsInfo.AutoClose;
		speed =obsInfo.moveSpeed;
		activeDistance = obsInfo.activeDistance;
		openDistanceMode = obsInfo.openDistanceMode;
		activeTime = obsInfo.activeTime;
		activeEnemyID = obsInfo.activeEnemyID;
		enemyHpRate = obsInfo.enemyHpRate;

		if(mTransforms != null)
		{
			for(int i = 0; i < mTransforms.Length; ++i)
			{
				UnityEngine.Object.DestroyImmediate(mTransforms[i].gameObject);
			}
		}
		// One child node is made per saved position, posed in trans's local space and named
		// pivot01, pivot02 and so on; splineNodeRot needs at least as many entries.
		mTransforms = new Transform[obsInfo.splineNodePos.Length];

		for(int i = 0; i < mTransforms.Length; ++i)
		{
			GameObject go = new GameObject();
			mTransforms[i] = go.transform;
			mTransforms[i].parent = trans;
			mTransforms[i].localPosition = obsInfo.splineNodePos[i];
			mTransforms[i].localRotation = obsInfo.splineNodeRot[i];
			mTransforms[i].name = "pivot" + string.Format("{0:D2}",i+1);
		}

		activeType = obsInfo.activeType;

		// Reuses an existing trigger box or creates one, then ensures it has a trigger BoxCollider
		// on the Obstacle layer and an ActiveTrigger component.
		if(activeType == ActiveType.触发器激活)
		{
			if(triggerTarget == null)
			{
				triggerTarget = new GameObject("Trigger_Box").transform;
			}
			triggerTarget.parent = trans;
			triggerTarget.localPosition = obsInfo.triggerTargetInfo.localPosition;
			triggerTarget.localRotation = obsInfo.triggerTargetInfo.localRotation;
			triggerTarget.localScale = obsInfo.triggerTargetInfo.localScale;
			
			BoxCollider bc = triggerTarget.gameObject.GetComponent<BoxCollider>();
			if(bc == null)
				bc = triggerTarget.gameObject.AddComponent<BoxCollider>();
			bc.center = obsInfo.triggerTargetInfo.center;
			bc.size =  obsInfo.triggerTargetInfo.size;
			bc.isTrigger = true;
			bc.gameObject.layer = LayerMask.NameToLayer("Obstacle");
			if(bc.gameObject.GetComponent<ActiveTrigger>() == null)
				bc.gameObject.AddComponent<ActiveTrigger>();
		}
	}

	/// <summary>
	/// This container variant copies fewer settings and no trigger box, but adds a
	/// SplineObstacleInterpolator to trans if missing so Init can find one.
	/// </summary>
	public void Deserialize(ObstacleContainerFieldInfo obsInfo,Transform trans)
	{
		isLoop = obsInfo.isLoop;
		AutoClose = obsInfo.AutoClose;
		speed =obsInfo.moveSpeed;
		activeDistance = obsInfo.activeDistance;
		openDistanceMode = obsInfo.openDistanceMode;
		activeTime = obsInfo.activeTime;
		
		if(mTransforms != null)
		{
			for(int i = 0; i < mTransforms.Length; ++i)
			{
				UnityEngine.Object.DestroyImmediate(mTransforms[i].gameObject);
			}
		}

		if(!trans.GetComponent<SplineObstacleInterpolator>())
		{
			trans.gameObject.AddComponent<SplineObstacleInterpolator>();
		}

		mTransforms = new Transform[obsInfo.splineNodePos.Length];
		
		for(int i = 0; i < mTransforms.Length; ++i)
		{
			GameObject go = new GameObject();
			mTransforms[i] = go.transform;
			mTransforms[i].parent = trans;
			mTransforms[i].localPosition = obsInfo.splineNodePos[i];
			mTransforms[i].localRotation = obsInfo.splineNodeRot[i];
			mTransforms[i].name = "pivot" + string.Format("{0:D2}",i+1);
		}
		
		activeType = obsInfo.activeType;
	}
}
