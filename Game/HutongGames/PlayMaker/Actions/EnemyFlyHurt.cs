/*
 * Knocks a hurt enemy into the air or pushes it back along the ground, then waits for it to land.
 * OnEnter plays the rise clip and solves for a flight time plus vertical and horizontal start
 * speeds. OnUpdate integrates these each frame, switches to the fall clip at the peak and snaps to
 * the ground at the end of the flight. Any leftover height then falls freely. Absorbed enemies
 * skip all motion. Once grounded, it sends the roll or finish event, after the clips stop when
 * checkAnimPlaying is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions{
	[TooltipAttribute("怪物腾空受伤")]
	[ActionCategoryAttribute("Enemy")]
	public class EnemyFlyHurt : FsmStateAction
	{
		[RequiredFieldAttribute()]
		[CheckForComponentAttribute(typeof(Animation))]
		[TooltipAttribute("动画对象")]
		public FsmOwnerDefault gameObject;
		
		[UIHintAttribute(UIHint.Animation)]
		[TooltipAttribute("上升动画名称")]
		public FsmString upAnimName;
		
		[TooltipAttribute("下落动画名称")]
		[UIHintAttribute(UIHint.Animation)]
		public FsmString downAnimName;

		[TooltipAttribute("当前高度")]
		[UIHintAttribute(UIHint.Variable)]
		public FsmFloat curHeight;
		
		[TooltipAttribute("上升高度，当值不大于0时无效")]
		public FsmFloat height;
		
		[TooltipAttribute("重力加速度")]
		public FsmFloat gravity;
		
		[TooltipAttribute("后退距离，当上升高度大于0时失效")]
		public FsmFloat distance;

		[TooltipAttribute("水平加速度")]
		public FsmFloat accelerate;

		[TooltipAttribute("朝向")]
		[UIHintAttribute(UIHint.Variable)]
		public FsmVector3 forward;
		
		[RequiredFieldAttribute()]
		[UIHintAttribute(UIHint.Variable)]
		public FsmBool isAbsorb;

		[TooltipAttribute("等待动画播完")]
		public FsmBool checkAnimPlaying;

		[RequiredFieldAttribute()]
		[TooltipAttribute("是否翻滚")]
		[UIHintAttribute(UIHint.Variable)]
		public FsmBool isRoll;
		[TooltipAttribute("翻滚事件")]
		public FsmEvent rollEvent;

		[TooltipAttribute("完成事件")]
		public FsmEvent finishEvent;
		
		private Transform trans;
		private Animation anim;
		private AnimationState animState;
		private float curTime;
		private float totalTime;
		private float startSpeed;
		private float initVelocity;
		private bool isInAir;
		private bool isBounce;
		private Vector3 curForward;
		private bool isEnterRoll;
		private float upTime;
		private bool isDownAnimPlayed;
		public override void Reset()
		{
			gameObject = null;
			upAnimName = null;
			downAnimName = null;
			rollEvent=null;
			finishEvent=null;
			checkAnimPlaying = true;
		}
		
		public override void Awake()
		{
			trans = Owner.transform;
		}
		
		public override void OnEnter()
		{
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go == null) {
				Finish();
				return;
			}
			if (anim == null) anim = go.GetComponent<Animation>();
			animState = anim[upAnimName.Value];
			if (animState == null) {
				Finish();
				return;
			}
			anim.Stop();
			anim.Play(upAnimName.Value);
			
			curTime = 0;
			totalTime = 0;
			
			isDownAnimPlayed = false;
			if (IsAbsorb()) return;
			if (height.Value > 0) {
				// upTime is the time to rise from the current height to the peak, and totalTime
				// adds the fall from the peak to the ground. With height 2, gravity 10 and
				// curHeight 0, upTime is about 0.63 s and totalTime about 1.26 s.
				upTime = Mathf.Sqrt(2 * (height.Value - curHeight.Value) / gravity.Value);
				totalTime = Mathf.Sqrt(2 * height.Value / gravity.Value) + upTime;
				// The vertical start speed is chosen so that curHeight + v·T − g·T²/2 = 0, which
				// lands the enemy exactly at T. In the example above this gives about 6.32,
				// matching sqrt(2·g·height).
				startSpeed = (0.5f * gravity.Value * totalTime * totalTime - curHeight.Value)/ totalTime;
				// With a positive accelerate, the horizontal speed decays to zero at totalTime.
				// With zero, the speed is constant, so the push covers distance.
				if (accelerate.Value > 0) initVelocity = accelerate.Value * totalTime;
				else if (accelerate.Value == 0) initVelocity = distance.Value / totalTime;
			} else if(distance.Value > 0) {
				// Ground-only push: the time and start speed for a deceleration that stops after
				// distance. For example, distance 2 and accelerate 4 give 1 s and 4 units/s.
				totalTime = Mathf.Sqrt(2 * distance.Value / accelerate.Value);
				initVelocity = accelerate.Value * totalTime;
			}
			if (forward != null) {
				forward.Value = PlayerControl.Instance.GetForwardDirect();
			}
			// The push direction is taken once from the player's facing and reused every frame.
			curForward = PlayerControl.Instance.GetForwardDirect();
			isInAir = true;
			isEnterRoll = isRoll.Value && rollEvent != null;
		}

		public override void OnUpdate()
		{
			if (IsAbsorb()) return;
			if (curTime < totalTime) {
				float deltaTime;
				// The last step is clipped to the remaining flight time, but curTime still
				// advances by the full frame time, so the next frame leaves this branch.
				deltaTime = curTime + Time.deltaTime <= totalTime ? Time.deltaTime : totalTime - curTime;
				curTime += Time.deltaTime;
				if (height.Value > 0) {
					// The Animation indexer result is tested as a Unity object, so a missing fall
					// clip is skipped.
					if (!isDownAnimPlayed && curTime >= upTime && anim[downAnimName.Value]) {
						isDownAnimPlayed = true;
						anim.Play(downAnimName.Value);
					}
					
					float deltaHeight;
					
					// On the final step, the owner drops by the whole remaining height instead of
					// integrating, so no small height is left over.
					if (curTime >= totalTime) {
						trans.position -= Vector3.up * curHeight.Value;
						curHeight.Value = 0;
					} else {
						deltaHeight = startSpeed * deltaTime - 0.5f * gravity.Value * deltaTime * deltaTime;
						startSpeed -= gravity.Value * deltaTime;
						
						curHeight.Value += deltaHeight;
						trans.position += Vector3.up * deltaHeight;
					}

					if (accelerate.Value > 0) {
						float deltaDistance;
						deltaDistance = initVelocity * deltaTime - 0.5f * accelerate.Value * deltaTime * deltaTime;
						initVelocity -= accelerate.Value * deltaTime;
						trans.position += curForward * deltaDistance;
					} else if (accelerate.Value == 0) {
						trans.position += curForward * deltaTime * initVelocity;
					}
				} else if(distance.Value > 0) {
					float deltaDistance = initVelocity * deltaTime - 0.5f * accelerate.Value * deltaTime * deltaTime;
					initVelocity -= accelerate.Value * deltaTime;
					trans.position += curForward * deltaDistance;
				}
			} else if (curHeight.Value > 0) {
				if (isInAir) {
					isInAir = false;
					startSpeed = 0;
				}
				float deltaHeight = startSpeed * Time.deltaTime + 0.5f * gravity.Value * Time.deltaTime * Time.deltaTime;
				startSpeed += gravity.Value * Time.deltaTime;

				deltaHeight = curHeight.Value - deltaHeight >= 0 ? deltaHeight : curHeight.Value;
				curHeight.Value -= deltaHeight;
				trans.position -= Vector3.up * deltaHeight;
			} else if (!checkAnimPlaying.Value) {
				// 不等待动画完成
				if (isEnterRoll) Fsm.Event(rollEvent);
				else {
					isRoll.Value = false;
					Fsm.Event(finishEvent);
				}
			}
            else if (!anim.isPlaying || animState.time > animState.length)
            {
                if (isEnterRoll) Fsm.Event(rollEvent);
                else
                {
                    isRoll.Value = false;
                    Fsm.Event(finishEvent);
                }
            }
		}
		
		private bool IsAbsorb() {
			// In absorb-center mode, the flag alone freezes motion; otherwise only a grounded,
			// absorbed enemy is frozen.
			if (EnemyManager.instance.isAbsorbCenter) return isAbsorb.Value;
			else return isAbsorb.Value && curHeight.Value == 0;
		}
	}
}
