/*
 * Plays an attack clip facing the player and fires bullets at set points in the clip. OnEnter
 * turns the owner by the sign of its z scale, negative when the player has a lower z. OnUpdate
 * spawns a bullet when the clip time passes the next keyframe fraction of its length. It sends the
 * finish event once the clip stops or runs past its length.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions{
	[TooltipAttribute("怪物射击")]
	[ActionCategoryAttribute("Enemy")]
	public class EnemyShoot : FsmStateAction
	{
		[RequiredFieldAttribute()]
		[TooltipAttribute("动画对象")]
		[CheckForComponentAttribute(typeof(Animation))]
		public FsmOwnerDefault gameObject;

		[UIHintAttribute(UIHint.Animation)]
		[TooltipAttribute("动画名称")]
		public FsmString animName;

		[TooltipAttribute("攻击关键帧时间(当前帧/总帧)")]
		public FsmFloat[] keyframes;

		[TooltipAttribute("攻击伤害值")]
		public FsmInt damage;

		[TooltipAttribute("最小攻击距离")]
		public FsmFloat minAttackDis;
		[TooltipAttribute("最大攻击距离")]
		public FsmFloat maxAttackDis;

		[TooltipAttribute("发射点")]
		[RequiredFieldAttribute()]
		public FsmGameObject shootPoint;

		[TooltipAttribute("子弹预置体")]
		[RequiredFieldAttribute()]
		public FsmGameObject bulletPrefab;

		[TooltipAttribute("动画播放完事件")]
		public FsmEvent finishEvent;
		
		private Animation anim;
		private AnimationState animState;
		private int attackKeyId;
		public override void Reset()
		{
			gameObject = null;
			animName = null;
			keyframes = new FsmFloat[0];
			finishEvent=null;
		}
		
		public override void OnEnter()
		{
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go == null) {
				Finish();
				attackKeyId = 0;
				return;
			}
			if (anim == null) anim = go.GetComponent<Animation>();
			animState = anim[animName.Value];
			if (animState == null) {
				Finish();
				attackKeyId = 0;
				return;
			}
			anim.Play(animName.Value);
			
			Vector3 playerDir = (PlayerControl.Instance.trans.position - Owner.transform.position).normalized;
			if (playerDir.z < 0) {
				if (Owner.transform.localScale.z > 0) {
					Vector3 tempScale = Owner.transform.localScale;
					tempScale.z = -tempScale.z;
					Owner.transform.localScale = tempScale;
				}
			}else {
				if (Owner.transform.localScale.z < 0) {
					Vector3 tempScale = Owner.transform.localScale;
					tempScale.z = -tempScale.z;
					Owner.transform.localScale = tempScale;
				}
			}
			
			attackKeyId = 0;
		}
		
		public override void OnUpdate()
		{
			if (!anim.isPlaying || animState.time > animState.length) {
				if(finishEvent != null) Fsm.Event(finishEvent);
				return;
			}
			if (attackKeyId < keyframes.Length) {
				// Keyframes are fractions of the clip length and fire in order, at most one per
				// frame. For example, 0.5 on a 2 s clip fires at 1 s.
				if (animState.time >= keyframes[attackKeyId].Value * animState.length) {
					attackKeyId++;
					CreateBullet();
				}
			}
		}

		private void CreateBullet() {
			GameObject tempGo = GameObject.Instantiate(bulletPrefab.Value);
			tempGo.transform.position = shootPoint.Value.transform.position;
			tempGo.transform.rotation = shootPoint.Value.transform.rotation;
			Vector3 tempScale = Vector3.one;
			// The bullet is mirrored in z to match a flipped owner.
			if (Owner.transform.localScale.z < 0) tempScale.z = -1;
			tempGo.transform.localScale = tempScale;
			tempGo.SetActive(true);
			
			EnemyBullet enemyBullet = tempGo.GetComponent<EnemyBullet>();
			Vector3 forward = Owner.transform.localScale.z < 0 ? Vector3.forward : -Vector3.forward;

			// forward points away from the facing side, so offsetDistance is how far ahead the
			// player lies. Example: owner z 10, player z 4 and a negative z scale give 6. Within
			// min and max, the bullet aims at the player; otherwise it aims at a point
			// maxAttackDis ahead, at z 10 − max.
			float offsetDistance = Vector3.Dot(forward, Owner.transform.position - PlayerControl.Instance.trans.position);
			if (offsetDistance >= minAttackDis.Value && offsetDistance <= maxAttackDis.Value) {
				enemyBullet.Init(PlayerControl.Instance.trans.position, damage.Value);
			} else {
				enemyBullet.Init(Owner.transform.position - forward * maxAttackDis.Value, damage.Value);
			}
		}
	}
}
