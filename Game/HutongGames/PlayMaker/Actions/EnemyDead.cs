/*
 * Plays a death clip on the target object and drops the FSM owner to the ground under gravity.
 * OnEnter starts the clip and resets the fall speed. Each OnUpdate lowers the owner by the
 * distance fallen that frame and subtracts it from the shared curHeight variable. Once the height
 * is zero, it sends the finish event after the clip stops or runs past its length.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions{
	[ActionCategoryAttribute("Enemy")]
	[TooltipAttribute("怪物死亡")]
	public class EnemyDead : FsmStateAction
	{
		[TooltipAttribute("动画对象")]
		[CheckForComponentAttribute(typeof(Animation))]
		[RequiredFieldAttribute()]
		public FsmOwnerDefault gameObject;
		
		[UIHintAttribute(UIHint.Animation)]
		[TooltipAttribute("动画名称")]
		public FsmString animName;
		
		[TooltipAttribute("当前高度")]
		[UIHintAttribute(UIHint.Variable)]
		public FsmFloat curHeight;

		[TooltipAttribute("重力加速度")]
		public FsmFloat gravity;

		[TooltipAttribute("完成事件")]
		public FsmEvent finishEvent;

		private Animation anim;
		private AnimationState animState;
		private float startSpeed;
		
		public override void Reset()
		{
			gameObject = null;
			animName = null;
			finishEvent=null;
		}
		
		public override void OnEnter()
		{
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go == null) {
				Finish();
				return;
			}
			if (anim == null) anim = go.GetComponent<Animation>();
			animState = anim[animName.Value];
			if (animState == null) {
				Finish();
				return;
			}
			anim.Stop();
			anim.Play(animName.Value);
			
			startSpeed = 0;
		}
		
		public override void OnUpdate()
		{
			if (curHeight.Value > 0) {
				float deltaHeight = startSpeed * Time.deltaTime + 0.5f * gravity.Value * Time.deltaTime * Time.deltaTime;
				startSpeed += gravity.Value * Time.deltaTime;

				// Clamps the step so the height lands exactly on zero and never goes negative. For
				// example, with a height of 0.3 and a step of 0.5, the owner moves only 0.3.
				deltaHeight = curHeight.Value - deltaHeight >= 0 ? deltaHeight : curHeight.Value;
				curHeight.Value -= deltaHeight;
				Owner.transform.position -= Vector3.up * deltaHeight;
			} else if (!anim.isPlaying || animState.time > animState.length) {
				Fsm.Event(finishEvent);
			}
		}
	}
}
