/*
 * Moves an enemy under gravity with a slowing horizontal push, bouncing off the side and top
 * bounds with a speed loss until it lands. OnEnter forces the gravity variable negative and
 * accelerate positive, then sets the horizontal speed and its stop time from the player's facing.
 * Each OnLateUpdate steps both axes and moves the new point back onto any bound it crossed. It
 * then updates curHeight and sends the finish event when the height reaches zero.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions{
	[TooltipAttribute("怪物屏幕含重力反弹")]
	[ActionCategoryAttribute("Enemy")]
	public class EnemyScreenBounceGravity : FsmStateAction
	{
		[TooltipAttribute("动画对象")]
		[RequiredFieldAttribute()]
		[CheckForComponentAttribute(typeof(Animation))]
		public FsmOwnerDefault gameObject;
		
		[UIHintAttribute(UIHint.Animation)]
		[TooltipAttribute("动画名称")]
		public FsmString animName;
		
		[UIHintAttribute(UIHint.Variable)]
		[TooltipAttribute("当前高度")]
		public FsmFloat curHeight;

		[TooltipAttribute("垂直初速度")]
		public FsmFloat startSpeed;

		[TooltipAttribute("重力加速度")]
		public FsmFloat gravity;

		[TooltipAttribute("水平初速度")]
		public FsmFloat initVelocity;

		[TooltipAttribute("水平加速度")]
		public FsmFloat accelerate;

		[TooltipAttribute("速度损耗")]
		public FsmVector2 lostSpeed;
		
		[UIHintAttribute(UIHint.Variable)]
		[RequiredFieldAttribute()]
		[TooltipAttribute("左边界")]
		public FsmFloat leftSide;
		
		[UIHintAttribute(UIHint.Variable)]
		[RequiredFieldAttribute()]
		[TooltipAttribute("右边界")]
		public FsmFloat rightSide;
		
		[TooltipAttribute("上边界")]
		[UIHintAttribute(UIHint.Variable)]
		[RequiredFieldAttribute()]
		public FsmFloat upSide;
		
		[TooltipAttribute("完成事件")]
		public FsmEvent finishEvent;
		
		private Transform trans;
		private Animation anim;
		private AnimationState animState;
		private Vector3 forward;
		private float curStartSpeed;
		private float curVelocity;
		private float curAccelerate;
		private Enemy enemy;
		private bool isLeft;
		private float totalTime;
		private float curTime;
		public override void Reset()
		{
			gameObject = null;
			animName = null;
			finishEvent=null;
		}
		
		public override void Awake()
		{
			trans = Owner.transform;
			enemy = trans.GetComponent<Enemy>();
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
			
			gravity.Value = -Mathf.Abs(gravity.Value);
			accelerate.Value = Mathf.Abs(accelerate.Value);

			curTime = 0;
			curStartSpeed = startSpeed.Value;
			isLeft = PlayerControl.Instance.IsDirectLeft();
			curVelocity = initVelocity.Value * (isLeft ? -1 : 1);
			curAccelerate = accelerate.Value * (isLeft ? 1 : -1);
			// Time until the horizontal push stops. With initVelocity 6 and accelerate 3, the
			// speed drops from 6 to 0 over 2 s and covers 6 units; facing left uses −6 and +3.
			totalTime = -curVelocity / curAccelerate;
		}

		public override void OnLateUpdate()
		{
			float leftBoundX = leftSide.Value + CameraFollow.Screen_Density_X * enemy.sideOffset;
			float rightBoundX = rightSide.Value - CameraFollow.Screen_Density_X * enemy.sideOffset;
			float topBoundY = upSide.Value - CameraFollow.Screen_Density_Y * enemy.sideOffset;

			float deltaDistance = 0;
			// Horizontal motion runs only until totalTime, with the last step clipped to the time
			// remaining. Vertical motion below uses the full frame time every frame.
			if (curTime < totalTime) {
				float deltaTime;
				deltaTime = curTime + Time.deltaTime <= totalTime ? Time.deltaTime : totalTime - curTime;
				deltaDistance = curVelocity * deltaTime + 0.5f * curAccelerate * deltaTime * deltaTime;
				
				curVelocity += curAccelerate * deltaTime;
				curTime += Time.deltaTime;
			}
			float deltaHeight = curStartSpeed * Time.deltaTime + 0.5f * gravity.Value * Time.deltaTime * Time.deltaTime;
			curStartSpeed += gravity.Value * Time.deltaTime;

			Vector3 pos = trans.position + Vector3.up * deltaHeight + Vector3.forward * deltaDistance;
			// Direction of this frame's step, used to slide the point back onto a crossed bound.
			Vector3 dir = (pos - trans.position).normalized;
			
			float normalDot;
			float normalDelta;
			if (isLeft) {
				// Only the bound in the direction of travel is tested. On a hit, the speed is
				// reversed, reduced by lostSpeed.x and clamped so the loss cannot flip it back.
				// For example, −4 with a loss of 1 becomes 3, with a deceleration of −3 and a new
				// stop time of 1 s.
				if (pos.z <= leftBoundX) {
					normalDot = Vector3.Dot(Vector3.back, dir);
					if (normalDot != 0) {
						normalDelta = (leftBoundX - pos.z) / normalDot;
						pos -= dir * normalDelta;
					}
					
					isLeft = false;
					curVelocity = -curVelocity - lostSpeed.Value.x;
					if (curVelocity < 0) curVelocity = 0;
					curAccelerate = -curAccelerate;
					totalTime = -curVelocity / curAccelerate;
					curTime = 0;
				}
			} else {
				if (pos.z >= rightBoundX) {
					normalDot = Vector3.Dot(Vector3.forward, dir);
					if (normalDot != 0) {
						normalDelta = (pos.z - rightBoundX) / normalDot;
						pos -= dir * normalDelta;
					}
					
					isLeft = true;
					curVelocity = -curVelocity + lostSpeed.Value.x;
					if (curVelocity > 0) curVelocity = 0;
					curAccelerate = -curAccelerate;
					totalTime = -curVelocity / curAccelerate;
					curTime = 0;
				}
			}
			// Hitting the top reverses the vertical speed, less lostSpeed.y, clamped at zero so it
			// never heads upward again. For example, 5 with a loss of 1 becomes −4.
			if (pos.y >= topBoundY) {
				normalDot = Vector3.Dot(Vector3.up, dir);
				if (normalDot != 0) {
					normalDelta = (pos.y - topBoundY) / normalDot;
					pos -= dir * normalDelta;
				}

				curStartSpeed = -curStartSpeed + lostSpeed.Value.y;
				if (curStartSpeed > 0) curStartSpeed = 0;
			}
			
			curHeight.Value += (pos.y - trans.position.y);
			// Below the ground, the point is moved back along the step direction to height zero; a
			// zero height then sends the finish event.
			if (curHeight.Value <= 0) {
				normalDot = Vector3.Dot(Vector3.down, dir);
				if (normalDot != 0) {
					pos -= dir * (-curHeight.Value / normalDot);
				}
				curHeight.Value = 0;
			}
			
			trans.position = pos;
			if (curHeight.Value == 0) Fsm.Event(finishEvent);
		}
	}
}
