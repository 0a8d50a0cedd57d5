/*
 * PlayMaker action that sends finishEvent when isInField is true and the player's distance from
 * the owning enemy lies between minDistance and maxDistance, inclusive. Distance is either
 * straight-line or signed distance along the enemy's facing. It checks once on enter and finishes,
 * or checks again on every update while everyFrame is set.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Enemy")]
	[Tooltip("怪物距离检测")]
	public class EnemyDistanceCheck : FsmStateAction
	{
		[Tooltip("距离检测类型")]
		public EnemyDistanceCheckType checkType;

		[Tooltip("最小距离")]
		public FsmFloat minDistance;
		
		[Tooltip("最大距离")]
		public FsmFloat maxDistance;
		
		[Tooltip("是否在场内")]
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmBool isInField;

		[Tooltip("完成事件")]
		public FsmEvent finishEvent;

		[Tooltip("是否每帧刷新")]
		public FsmBool everyFrame;

		public override void Reset()
		{
			isInField = null;
			finishEvent = null;
			everyFrame = true;
		}

		public override void OnEnter()
		{
			UpdateEnemyDistance();

			if (!everyFrame.Value)
				Finish();
		}

		public override void OnUpdate()
		{
			if (everyFrame.Value)
				UpdateEnemyDistance();
		}

		private void UpdateEnemyDistance()
		{
			float distance;
			if (checkType == EnemyDistanceCheckType.距离检测) {
				distance = Vector3.Distance (PlayerControl.Instance.trans.position, Owner.transform.position);
			} else {
				// A negative local z scale marks the enemy as facing backwards, so forward is
				// negated; the result is positive when the player is ahead, e.g. 3 units behind
				// gives -3.
				distance = Vector3.Dot (Owner.transform.forward * (Owner.transform.localScale.z > 0 ? 1 : -1), PlayerControl.Instance.trans.position - Owner.transform.position);
			}

			if (isInField.Value
				&& distance >= minDistance.Value 
				&& distance <= maxDistance.Value) {
				Fsm.Event (finishEvent);
			}
		}
	}
}
