/*
 * A PlayMaker state action that, on entering its state, sets the enabled flag of the Collider held
 * in an FSM object variable; a null variable, a null value or a non-Collider object changes
 * nothing.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions{
	[TooltipAttribute("组件可用")]
	[ActionCategoryAttribute("Enemy")]
	public class EnableCollider : FsmStateAction
	{
		[RequiredFieldAttribute()]
		[TooltipAttribute("组件")]
		public FsmObject component;

		[TooltipAttribute("是否可用")]
		public FsmBool enabled;
		
		public override void Reset()
		{
			component = null;
			enabled = false;
		}
		
		public override void OnEnter()
		{
			if (component != null && component.Value != null)
            {
                Collider collider = component.Value as Collider;
                if (collider != null)
                {
                    collider.enabled = enabled.Value;
                }
			}
		}
	}
}
