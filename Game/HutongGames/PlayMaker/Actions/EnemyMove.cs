/*
 * PlayMaker action that moves the owner object along the path held in an ObstacleMoveComponent.
 * OnEnter resolves the owner and passes its transform and two callbacks to the component's
 * straight or spline setup, chosen by moveType. Each OnUpdate then calls the matching per-frame
 * update. The component reports back through OnMoveChange, which fires moveChangeEvent, and
 * OnMoveFinish, which fires moveFinishEvent.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[Tooltip("怪物移动")]
	[ActionCategory("Enemy")]
	public class EnemyMove : FsmStateAction
	{
		[Tooltip("移动对象")]
		[Title("移动对象")]
		public FsmOwnerDefault gameObject;

		[Title("移动路径")]
		[Tooltip("移动路径")]
		public FsmObject movePath;

		GameObject selfObj;
		ObstacleMoveComponent pathConfig;

		[Tooltip("移动改变事件")]
		[Title("移动改变事件")]
		public FsmEvent moveChangeEvent;

		[Title("移动结束事件")]
		[Tooltip("移动结束事件")]
		public FsmEvent moveFinishEvent;

		public override void OnEnter()
		{
			selfObj = Fsm.GetOwnerDefaultTarget(gameObject);
			InitPathConfig();
		}

		public override void OnUpdate()
		{
			DoMove();
		}

		void DoMove()
		{
			if(pathConfig == null) return;
			// A moveType other than these two gets no setup and no per-frame update.
			if(pathConfig.moveType == ObstacleMoveType.直线移动)
			{
				pathConfig.OnStraightUpdate();
			}
			else if(pathConfig.moveType == ObstacleMoveType.曲线移动)
			{
				pathConfig.OnSplineCurveUpdate();
			}
		}

		void InitPathConfig()
		{
			// If movePath is empty, pathConfig stays null and DoMove does nothing each frame.
			pathConfig = (ObstacleMoveComponent)movePath.Value;
			if(pathConfig == null)
			{
			}
			else if(pathConfig.moveType == ObstacleMoveType.直线移动)
			{
				pathConfig.InitStraight(selfObj.transform, new CallBack_Void(OnMoveFinish), new CallBack_Void(OnMoveChange));
			}
			else if(pathConfig.moveType == ObstacleMoveType.曲线移动)
			{
				pathConfig.InitSplineCurve(selfObj.transform, new CallBack_Void(OnMoveFinish), new CallBack_Void(OnMoveChange));
			}
		}

		void OnMoveFinish()
		{
			// Clearing the config makes DoMove return early, so the path is not updated again
			// after it finishes.
			pathConfig = null;
			Fsm.Event(moveFinishEvent);
		}

		void OnMoveChange()
		{
			Fsm.Event(moveChangeEvent);
		}
	}
}
