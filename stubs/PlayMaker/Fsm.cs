// Stand-in for PlayMaker (HutongGames.PlayMaker): PlayMakerFSM with its variables and events, and a small state
// runner calling the actions as PlayMaker would. FSM graphs are assets, not here: the states, actions and
// transitions are put in through Fsm.AddState / AddTransition (the stand-in's own setup calls).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        internal bool finished;
        public Fsm Fsm { get; internal set; }
        public GameObject Owner { get { return Fsm?.GameObject; } }

        /// <summary>Ends the action; when every action of the state has finished, the FSM gets FINISHED.</summary>
        public void Finish() { finished = true; }

        public virtual void Reset() { }
        public virtual void Awake() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }
        public virtual void OnLateUpdate() { }
        public virtual void OnExit() { }
    }

    public class Fsm
    {
        internal class FsmState { public string name; public List<FsmStateAction> actions; public Dictionary<string, string> transitions = new Dictionary<string, string>(); }

        readonly PlayMakerFSM owner;
        readonly List<FsmState> states = new List<FsmState>();
        internal readonly List<FsmEvent> events = new List<FsmEvent>();
        internal readonly FsmVariables variables = new FsmVariables();
        string active;
        int entries; // counts state changes, so a loop over actions stops when one of them changed the state

        internal Fsm(PlayMakerFSM owner) { this.owner = owner; }

        internal GameObject GameObject { get { return owner.gameObject; } }
        public string ActiveStateName { get { return active; } }
        /// <summary>The last event the FSM was sent (stand-in's own, for the start and tests to read).</summary>
        public string LastEventName { get; private set; }

        public void AddState(string name, params FsmStateAction[] actions)
        {
            states.Add(new FsmState { name = name, actions = actions.ToList() });
            foreach (FsmStateAction a in actions) { a.Fsm = this; a.Awake(); }
        }

        public void AddTransition(string fromState, string eventName, string toState)
        {
            states.First(s => s.name == fromState).transitions[eventName] = toState;
            if (!events.Any(e => e.Name == eventName)) events.Add(new FsmEvent(eventName));
        }

        public void SetState(string stateName)
        {
            FsmState old = State();
            if (old != null) foreach (FsmStateAction a in old.actions.ToArray()) a.OnExit();
            active = stateName;
            int n = ++entries;
            FsmState s = State();
            if (s == null) return;
            foreach (FsmStateAction a in s.actions) { a.Fsm = this; a.finished = false; }
            foreach (FsmStateAction a in s.actions.ToArray()) { if (entries != n) return; a.OnEnter(); }
            CheckFinished(s, n);
        }

        public void Event(FsmEvent fsmEvent) { if (fsmEvent != null) Event(fsmEvent.Name); }
        public void Event(string fsmEventName)
        {
            LastEventName = fsmEventName;
            FsmState s = State();
            if (s != null && fsmEventName != null && s.transitions.TryGetValue(fsmEventName, out string to)) SetState(to);
        }

        /// <summary>The target an action names: the FSM's own GameObject unless another is given.</summary>
        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            return ownerDefault?.GameObject != null ? ownerDefault.GameObject.Value : GameObject;
        }

        // A copy made by Instantiate starts over from its first state, its actions working for it and, as
        // PlayMaker links an action's variable by its name, on the copy's own variables.
        internal void Rewire()
        {
            active = null;
            foreach (FsmState s in states)
                foreach (FsmStateAction a in s.actions)
                {
                    a.Fsm = this;
                    foreach (System.Reflection.FieldInfo f in a.GetType().GetFields())
                        if (f.GetValue(a) is NamedVariable v && !string.IsNullOrEmpty(v.Name) && variables.FindVariable(v.Name) is NamedVariable own && f.FieldType.IsInstanceOfType(own))
                            f.SetValue(a, own);
                    a.Awake();
                }
        }

        internal void Start() { if (active == null && states.Count > 0) SetState(states[0].name); }
        internal void Update(bool late)
        {
            FsmState s = State();
            if (s == null || s.actions.All(a => a.finished)) return; // FINISHED was sent when the last one finished
            int n = entries;
            foreach (FsmStateAction a in s.actions.ToArray())
            {
                if (entries != n) return;
                if (a.finished) continue;
                if (late) a.OnLateUpdate(); else a.OnUpdate();
            }
            CheckFinished(s, n);
        }

        FsmState State() { return states.FirstOrDefault(s => s.name == active); }
        void CheckFinished(FsmState s, int n) { if (entries == n && s.actions.All(a => a.finished)) Event("FINISHED"); }
    }

    public class PlayMakerFSM : MonoBehaviour
    {
        /// <summary>While set, the FSM's actions are not updated (the game freezes enemies with it).</summary>
        public bool pause;
        Fsm fsm;

        public Fsm Fsm { get { return fsm ?? (fsm = new Fsm(this)); } }
        public FsmVariables FsmVariables { get { return Fsm.variables; } }
        public FsmEvent[] FsmEvents { get { return Fsm.events.ToArray(); } }
        public void SendEvent(string eventName) { Fsm.Event(eventName); }

        bool stopped;

        void Awake() { fsm?.Rewire(); }
        void Start() { Fsm.Start(); }
        void OnEnable() { if (stopped) Fsm.Start(); stopped = false; }
        // A disabled FSM leaves its state; enabled again, it starts over from its first state.
        void OnDisable() { stopped = true; Fsm.SetState(null); }
        void Update() { if (!pause) Fsm.Update(false); }
        void LateUpdate() { if (!pause) Fsm.Update(true); }
    }

    [System.Serializable]
    public class FsmEvent
    {
        public string Name { get; set; }
        public FsmEvent() { }
        public FsmEvent(string name) { Name = name; }
    }

    /// <summary>An action's target object: the FSM's owner, or GameObject when that is given.</summary>
    [System.Serializable]
    public class FsmOwnerDefault
    {
        public FsmGameObject GameObject { get; set; }
    }

    public class FsmVariables
    {
        readonly List<NamedVariable> all = new List<NamedVariable>();
        public NamedVariable FindVariable(string name) { return all.FirstOrDefault(v => v.Name == name); }
        /// <summary>Adds a variable to the FSM (stand-in's own: the variables are set in the FSM asset in PlayMaker).</summary>
        public T Add<T>(T variable) where T : NamedVariable { all.Add(variable); return variable; }
    }
}
