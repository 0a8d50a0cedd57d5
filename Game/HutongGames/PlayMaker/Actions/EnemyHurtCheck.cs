/*
 * PlayMaker action that, on entering its state, compares the larger of curHeight and height
 * against value and sends exactly one of lessThan, equal or greaterThan.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[Tooltip("怪物受伤检测")]
	[ActionCategory("Enemy")]
	public class EnemyHurtCheck : FsmStateAction
	{
		[Tooltip("当前高度")]
		[UIHint(UIHint.Variable)]
		[RequiredField]
		public FsmFloat curHeight;

		[Tooltip("最大高度")]
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmFloat height;

		[Tooltip("与当前高度和最大高度之间的最大值比较")]
		public FsmFloat value;

		[Tooltip("等于")]
		public FsmEvent equal;

		[Tooltip("小于")]
		public FsmEvent lessThan;

		[Tooltip("大于")]
		public FsmEvent greaterThan;

		public override void Reset ()
		{
			equal = null;
			lessThan = null;
			greaterThan = null;
		}

		public override void OnEnter()
		{
			// For example, curHeight 2, height 5 and value 4 give a maximum of 5, so greaterThan
			// is sent.
			float maxHeight = Mathf.Max (curHeight.Value, height.Value);
			if (maxHeight < value.Value)
				Fsm.Event (lessThan);
			else if (maxHeight == value.Value)
				Fsm.Event (equal);
			else
				Fsm.Event (greaterThan);
		}
	}
}
