/*
 * PlayMaker action that plays a named Animation clip on the target and slides the owning enemy a
 * fixed distance sideways along z while the clip plays. On enter it picks whether to roll toward
 * the player, using facePlayerRate as the probability, and turns by flipping the local z scale.
 * Each update advances by speed times frame time until distance is covered, then clears isRoll and
 * sends finishEvent.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[Tooltip("怪物翻滚")]
	[ActionCategory("Enemy")]
	public class EnemyRoll : FsmStateAction
	{
		[CheckForComponent(typeof(Animation))]
		[RequiredField]
		[Tooltip("动画对象")]
		public FsmOwnerDefault gameObject;

		[UIHint (UIHint.Animation)]
		[Tooltip("动画名称")]
		public FsmString animName;

		[Tooltip("动画循环次数")]
		public FsmInt animLoopCount;

		[Tooltip("距离")]
		public FsmFloat distance;

		[Tooltip("左边界")]
		[RequiredField]
		[UIHint (UIHint.Variable)]
		public FsmFloat leftSide;

		[Tooltip("右边界")]
		[RequiredField]
		[UIHint (UIHint.Variable)]
		public FsmFloat rightSide;

		[Tooltip("是否翻滚")]
		[RequiredField]
		[UIHint (UIHint.Variable)]
		public FsmBool isRoll;

		[Tooltip("面向主角概率(0 - 1)")]
		public FsmFloat facePlayerRate;

		[Tooltip("完成事件")]
		public FsmEvent finishEvent;

		private Transform trans;
		private Animation anim;
		private AnimationState animState;

		//状态
		private float speed;
		private float curDis;
		private Vector3 forward;

		public override void Reset()
		{
			gameObject = null;
			animName = null;
			finishEvent = null;
			animLoopCount = 1;
		}

		public override void Awake()
		{
			trans = Owner.transform;
		}

		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go == null)
				Finish();
			else
			{
				// anim is cached from the first target found, so later entries reuse that
				// Animation even if the target changes.
				if (anim == null)
					anim = go.GetComponent<Animation>();
				animState = anim [animName.Value];

				if (animState == null)
					Finish();
				else
				{
					anim.Stop();
					anim.Play(animName.Value);
					curDis = 0;
					// Spreads the distance over the clip length times the loop count, e.g.
					// distance 6 over a 1.5 s clip played twice gives 2 units per second.
					speed = distance.Value / (animState.length * animLoopCount.Value);

					Vector3 dir = (PlayerControl.Instance.trans.position - trans.position).normalized;

					var facePlayer = Random.Range(0f, 1f) < facePlayerRate.Value;

					// The boundaries are checked only when the player lies at lower z; otherwise
					// rolling toward the player goes right and rolling away goes left.
					if (facePlayer) {
						if (dir.z < 0 
						    && trans.position.z - leftSide.Value >= distance.Value) {
							TurnLeft ();
						} else {
							TurnRight();
						}
					} else {
						if(dir.z < 0 
							&& rightSide.Value - trans.position.z >= distance.Value) {
							TurnRight ();
						} else {
							TurnLeft ();
						}
					}

				}

			}
		}

		private void TurnLeft()
		{
			Vector3 scale = trans.localScale;
			if(scale.z > 0) {
				scale.z = -scale.z;
				trans.localScale = scale;
			}
			// Scale does not rotate the transform, so the left direction is taken as the negated
			// transform forward.
			forward = -trans.forward;
		}

		private void TurnRight()
		{
			Vector3 scale = trans.localScale;
			if(scale.z < 0) {
				scale.z = -scale.z;
				trans.localScale = scale;
			}
			forward = trans.forward;
		}

		public override void OnUpdate ()
		{
			if (curDis < distance.Value) {
				// Clamps the last step so the total equals distance, e.g. curDis 5.8, distance 6
				// and a step of 0.4 move only 0.2.
				float realDis = curDis + speed * Time.deltaTime <= distance.Value ? speed * Time.deltaTime : distance.Value - curDis; 
				curDis += speed * Time.deltaTime;
				trans.position += forward * realDis;
			} else {
				// Reached on the first update after the full distance is covered, so the event
				// fires one frame after the final move.
				isRoll.Value = false;
				Fsm.Event(finishEvent);
			}
		}
	}
}
