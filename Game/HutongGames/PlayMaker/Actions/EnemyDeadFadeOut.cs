/*
 * Fades a dying enemy by writing the _Alpha shader property on the listed renderers' materials. It
 * flags the owner's Enemy as fading, then counts down totalTime. At the end it resets alpha,
 * clears the flag and sends the finish event.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions{
	[TooltipAttribute("怪物渐隐回收")]
	[ActionCategoryAttribute("Enemy")]
	public class EnemyDeadFadeOut : FsmStateAction
	{
		[TooltipAttribute("Renderer对象")]
		public Renderer[] renderer;

		[TooltipAttribute("总时间")]
		public FsmFloat totalTime;

		[TooltipAttribute("完成事件")]
		public FsmEvent finishEvent;

		private float curTime;
		private Material[] material;
		private Enemy enemy;
		
		public override void Awake()
		{
			enemy = Owner.transform.GetComponent<Enemy>();
		}

		public override void Reset()
		{
			renderer = new Renderer[0];
			finishEvent=null;
		}
		
		public override void OnEnter()
		{
			if (renderer.Length == 0) {
				Finish();
				return;
			}
			curTime = totalTime.Value;
			material = new Material[renderer.Length];
			for (int i = 0; i < renderer.Length; i++) {
				material[i] = renderer[i].material;
				// If any material lacks _Alpha, the action ends before the Enemy flag is set.
				if (!material[i].HasProperty("_Alpha")) {
					Finish();
					return;
				}
			}
			enemy.isDeadFadeOut = true;
			enemy.PickupAngryEnergy();
		}
		
		public override void OnUpdate()
		{
			if (curTime > 0) {
				curTime -= Time.deltaTime;
				if (curTime < 0) curTime = 0;
				// Alpha is the fraction of time left. With a total of 2 s and 0.5 s remaining,
				// alpha is 0.25; it reaches 0 before being set back to 1.
				UpdateMaterial(curTime/totalTime.Value);
			} else {
				UpdateMaterial(1);
				enemy.isDeadFadeOut = false;
				Fsm.Event(finishEvent);
			}
		}

		private void UpdateMaterial(float alpha) {
			for (int i = 0; i < material.Length; i++) {
				material[i].SetFloat("_Alpha", alpha);
			}
		}
	}
}
