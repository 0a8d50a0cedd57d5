// Stand-in for the few PlayMaker built-in actions the enemies' graph uses besides the game's own (HutongGames.PlayMaker.Actions):
// wait, set a bool, test a bool, call a method of the owner's script, play an animation; only the fields the graph sets.
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>Sends finishEvent after time seconds of game time.</summary>
    public class Wait : FsmStateAction
    {
        public FsmFloat time;
        public FsmEvent finishEvent;
        float left;

        public override void OnEnter() { left = time.Value; }
        public override void OnUpdate()
        {
            left -= Time.deltaTime;
            if (left > 0f) return;
            Finish();
            Fsm.Event(finishEvent);
        }
    }

    /// <summary>Sets a bool variable.</summary>
    public class SetBoolValue : FsmStateAction
    {
        public FsmBool boolVariable;
        public FsmBool boolValue;

        public override void OnEnter() { boolVariable.Value = boolValue.Value; Finish(); }
    }

    /// <summary>Sends isTrue or isFalse by the variable's value, once or every frame.</summary>
    public class BoolTest : FsmStateAction
    {
        public FsmBool boolVariable;
        public FsmEvent isTrue;
        public FsmEvent isFalse;
        public bool everyFrame;

        public override void OnEnter() { Test(); if (!everyFrame) Finish(); }
        public override void OnUpdate() { Test(); }
        void Test() { Fsm.Event(boolVariable.Value ? isTrue : isFalse); }
    }

    /// <summary>Calls a method of a script by its name, with the given values.</summary>
    public class CallMethod : FsmStateAction
    {
        public FsmObject behaviour;
        public FsmString methodName;
        public object[] parameters = new object[0];

        public override void OnEnter()
        {
            Finish();
            behaviour.Value.GetType().GetMethod(methodName.Value).Invoke(behaviour.Value, parameters);
        }
    }

    /// <summary>Plays an animation clip and sends finishEvent when it ends.</summary>
    public class PlayAnimation : FsmStateAction
    {
        public FsmOwnerDefault gameObject;
        public FsmString animName;
        public FsmEvent finishEvent;
        Animation anim;

        public override void OnEnter()
        {
            anim = Fsm.GetOwnerDefaultTarget(gameObject).GetComponent<Animation>();
            anim.Play(animName.Value);
        }
        public override void OnUpdate()
        {
            if (anim.IsPlaying(animName.Value)) return;
            Finish();
            Fsm.Event(finishEvent);
        }
    }
}
