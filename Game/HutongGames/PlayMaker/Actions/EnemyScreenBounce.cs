/*
 * Moves an enemy in a straight line across the screen, bouncing off the left, right and top bounds
 * until it reaches the ground. OnEnter plays the clip and sets forward by rotating the facing by
 * bounceAngle about the x axis, mirrored when the player faces left. Each OnLateUpdate advances
 * along forward, with the speed changing by accelerate, and reflects off any bound it crossed. It
 * also adds the vertical change to curHeight and sends the finish event once the height is zero.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions{
	[TooltipAttribute("怪物屏幕反弹")]
	[ActionCategoryAttribute("Enemy")]
	public class EnemyScreenBounce : FsmStateAction
	{
		[TooltipAttribute("动画对象")]
		[RequiredFieldAttribute()]
		[CheckForComponentAttribute(typeof(Animation))]
		public FsmOwnerDefault gameObject;
		
		[UIHintAttribute(UIHint.Animation)]
		[TooltipAttribute("动画名称")]
		public FsmString animName;
		
		[TooltipAttribute("当前高度")]
		[UIHintAttribute(UIHint.Variable)]
		public FsmFloat curHeight;
		
		[TooltipAttribute("初速度")]
		public FsmFloat startSpeed;
		
		[TooltipAttribute("加速度")]
		public FsmFloat accelerate;

		[TooltipAttribute("反弹角度")]
		public FsmFloat bounceAngle;

		[TooltipAttribute("左边界")]
		[UIHintAttribute(UIHint.Variable)]
		[RequiredFieldAttribute()]
		public FsmFloat leftSide;
		
		[UIHintAttribute(UIHint.Variable)]
		[RequiredFieldAttribute()]
		[TooltipAttribute("右边界")]
		public FsmFloat rightSide;
		
		[UIHintAttribute(UIHint.Variable)]
		[RequiredFieldAttribute()]
		[TooltipAttribute("上边界")]
		public FsmFloat upSide;
		
		[TooltipAttribute("完成事件")]
		public FsmEvent finishEvent;
		
		private Transform trans;
		private Animation anim;
		private AnimationState animState;
		private Vector3 forward;
		private float curStartSpeed;
		private Enemy enemy;
		public override void Reset()
		{
			gameObject = null;
			animName = null;
			finishEvent=null;
		}
		
		public override void Awake()
		{
			trans =Owner.transform;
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
			
			if (PlayerControl.Instance.IsDirectLeft()) {
				forward = Quaternion.AngleAxis(bounceAngle.Value, Vector3.right) * -trans.forward;
			} else {
				forward = Quaternion.AngleAxis(bounceAngle.Value, Vector3.left) * trans.forward;
			}
			curStartSpeed = startSpeed.Value;
		}
		
		public override void OnLateUpdate()
		{
			float deltaHeight = curStartSpeed * Time.deltaTime + 0.5f * accelerate.Value * Time.deltaTime * Time.deltaTime;
			curStartSpeed += Time.deltaTime * accelerate.Value;

			Vector3 pos = trans.position + forward * deltaHeight;

			// Bounds are inset by the enemy's sideOffset scaled by screen density. Horizontal
			// bounds are compared against z, and the top bound against y.
			float leftBoundX = leftSide.Value + CameraFollow.Screen_Density_X * enemy.sideOffset;
			float rightBoundX = rightSide.Value - CameraFollow.Screen_Density_X * enemy.sideOffset;
			float topBoundY = upSide.Value - CameraFollow.Screen_Density_Y * enemy.sideOffset;

			Vector3 normal;
			float deltaDistance, normalDot;
			// On a wall hit, the overshoot is undone along forward and then replayed along the
			// reflected direction, so the frame's travel is kept. Example: left bound 0, pos.z
			// −0.3 and forward.z −0.6 give a back-off of 0.5, so after reflecting, z ends at +0.3.
			if(pos.z <= leftBoundX) {
				deltaDistance = 0;
				normal = Vector3.forward;

				normalDot = Mathf.Abs((leftBoundX - pos.z) / Vector3.Dot(Vector3.back, forward));
				deltaDistance += normalDot;
				pos -= forward * normalDot;
				// If backing off the wall still leaves the point above the top, it was a corner
				// hit: the point backs off further and reflects off the top instead. A point
				// exactly on the top edge uses −forward as the normal, which reverses the
				// direction.
				if (pos.y > topBoundY) {
					normal = Vector3.down;
					normalDot = Mathf.Abs((pos.y - topBoundY) / Vector3.Dot(Vector3.up, forward));
					deltaDistance += normalDot;
					pos -= forward * normalDot;
				} else if (pos.y == topBoundY) normal = -forward;
				// 反弹
				forward = Vector3.Reflect(forward, normal);
				pos += forward * deltaDistance;
			} else if(pos.z >= rightBoundX) {
				deltaDistance = 0;
				normal = Vector3.back;

				normalDot = Mathf.Abs((pos.z - rightBoundX) / Vector3.Dot(Vector3.forward, forward));
				deltaDistance += normalDot;
				pos -= forward * normalDot;
				if (pos.y > topBoundY) {
					normal = Vector3.down;
					normalDot = Mathf.Abs((pos.y - topBoundY) / Vector3.Dot(Vector3.up, forward));
					deltaDistance += normalDot;
					pos -= forward * normalDot;
				} else if (pos.y == topBoundY) normal = -forward;
				// 反弹
				forward = Vector3.Reflect(forward, normal);
				pos += forward * deltaDistance;
			} else if (pos.y >= topBoundY) {
				deltaDistance = 0;
				normal = Vector3.down;
				if (pos.z < leftBoundX) {
					normal = Vector3.forward;
				
					normalDot = Mathf.Abs((leftBoundX - pos.z) / Vector3.Dot(Vector3.back, forward));
					deltaDistance += normalDot;
					pos -= forward * normalDot;
				} else if (pos.z > rightBoundX) {
					normal = Vector3.back;
				
					normalDot = Mathf.Abs((pos.z - rightBoundX) / Vector3.Dot(Vector3.forward, forward));
					deltaDistance += normalDot;
					pos -= forward * normalDot;
				} else if (pos.z == leftBoundX || pos.z == rightBoundX) normal = -forward;
				// 反弹
				forward = Vector3.Reflect(forward, normal);
				pos += forward * deltaDistance;
			}
			
			// curHeight follows the frame's vertical change. If it reaches zero or below, the
			// point is pulled back along forward to where the path met the ground and the height
			// is pinned at zero, which triggers the finish event below.
			curHeight.Value += (pos.y - trans.position.y);
			if (curHeight.Value <= 0) {
				pos -= forward * Mathf.Abs(-curHeight.Value / Vector3.Dot(Vector3.down, forward));
				curHeight.Value = 0;
			}
			
			trans.position = pos;
			if (curHeight.Value == 0) Fsm.Event(finishEvent);
		}
	}
}
