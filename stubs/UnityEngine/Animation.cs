// Stand-in for Unity's animation: the legacy Animation with its AnimationStates, AnimationClip, and the Animator.
// Nothing is posed; each keeps the clip or state played and its time, which runs on the frame loop's clock, and
// a clip or state that does not loop ends after its length (a blank clip lasts DefaultLength seconds); an Animator
// sends its controller's animation event at a state's end.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class TrackedReference
    {
        public static implicit operator bool(TrackedReference r) { return !ReferenceEquals(r, null); }
    }

    public class AnimationClip : Object
    {
        /// <summary>The length of a blank clip, the stand-in's one fixed default.</summary>
        public const float DefaultLength = 1f;
        public float length { get; set; } = DefaultLength;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
        public float frameRate { get; set; } = 30f;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
        /// <summary>The states (with their tags) and the transitions that an int parameter starts (from, parameter,
        /// value, to), as the controller asset sets them (read from a .controller file, see Resources).</summary>
        internal readonly Dictionary<string, string> tags = new Dictionary<string, string>();
        internal readonly List<(string from, string parameter, int value, string to)> transitions = new List<(string, string, int, string)>();
        /// <summary>The animation event at the end of a state's clip: the method it calls ("state => method").</summary>
        internal readonly Dictionary<string, string> events = new Dictionary<string, string>();
    }

    public sealed class AnimationState : TrackedReference
    {
        internal Animation owner;
        float baseTime, baseAt;
        internal bool playing;
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        float speedValue = 1f;
        /// <summary>A new speed counts from now on; the time already played stays.</summary>
        public float speed { get { return speedValue; } set { float t = time; speedValue = value; time = t; } }
        public float weight { get; set; } = 1f;
        public float length { get { return clip.length; } }
        public WrapMode wrapMode { get; set; }
        public bool enabled { get { return playing; } set { if (value && !playing) Start(time); else if (!value && playing) { baseTime = time; playing = false; } } }
        WrapMode Wrap { get { return wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode != WrapMode.Default ? owner.wrapMode : clip.wrapMode; } }
        internal bool Loops { get { WrapMode w = Wrap; return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever; } }
        public float time
        {
            get { return playing ? baseTime + (Time.time - baseAt) * speed : baseTime; }
            set { baseTime = value; baseAt = Time.time; }
        }
        public float normalizedTime { get { return length <= 0f ? 1f : time / length; } set { time = value * length; } }
        internal void Start(float at) { playing = true; time = at; }
        internal bool Finished { get { return playing && !Loops && (speed >= 0f ? time >= length : time <= 0f); } }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly Queue<string> queued = new Queue<string>();
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool playAutomatically { get; set; } = true;
        public bool animatePhysics { get; set; }

        // A missing clip is a blank placeholder, as the art is not here.
        public AnimationState this[string name] { get { return State(name); } }
        AnimationState State(string name)
        {
            foreach (AnimationState s in states) if (s.name == name) return s;
            AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
            var state = new AnimationState { owner = this, name = name, clip = c };
            states.Add(state);
            return state;
        }
        public AnimationClip GetClip(string name) { return State(name).clip; }
        public void AddClip(AnimationClip c, string newName) { State(newName).clip = c; }
        public int GetClipCount() { return states.Count; }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation)
        {
            foreach (AnimationState s in states) s.playing = false;
            queued.Clear();
            State(animation).Start(0f);
            return true;
        }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation, PlayMode mode) { return Play(animation); }
        public AnimationState PlayQueued(string animation)
        {
            if (!isPlaying) Play(animation); else queued.Enqueue(animation);
            return State(animation);
        }
        public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0f; } queued.Clear(); }
        public void Stop(string name) { AnimationState s = State(name); s.playing = false; s.time = 0f; }
        public void Sample() { }
        public bool IsPlaying(string name) { Advance(); AnimationState s = states.Find(x => x.name == name); return s != null && s.playing; }
        public bool isPlaying { get { Advance(); return states.Exists(s => s.playing); } }

        // A clip that does not loop stops after its length; a queued one then starts.
        void Advance()
        {
            foreach (AnimationState s in states)
                if (s.Finished) { s.playing = false; s.time = s.length; if (queued.Count > 0) State(queued.Dequeue()).Start(0f); }
        }
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public struct AnimatorStateInfo
    {
        internal string name, tag;
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float speed { get; internal set; }
        public float speedMultiplier { get { return 1f; } }
        public bool loop { get; internal set; }
        public int shortNameHash { get { return Animator.StringToHash(name ?? ""); } }
        public int fullPathHash { get { return Animator.StringToHash("Base Layer." + name); } }
        public bool IsName(string n) { return n == name || n == "Base Layer." + name; }
        /// <summary>The state's tag, from the animator's controller (none without one).</summary>
        public bool IsTag(string tag) { return tag != null && tag == this.tag; }
    }

    // The Animator keeps the state played (by name; transitions are in the controller asset, which is not
    // here) and its parameters; the state's normalized time runs on the frame loop's clock.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "", ended = "", sent;
        float stateStart, extra;
        float speedValue = 1f;
        /// <summary>A new speed counts from now on; the time already played stays.</summary>
        public float speed { get { return speedValue; } set { extra += (Time.time - stateStart) * speedValue; stateStart = Time.time; speedValue = value; } }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public string currentState { get { return state; } }

        float StateLength
        {
            get
            {
                if (runtimeAnimatorController != null)
                    foreach (AnimationClip c in runtimeAnimatorController.animationClips) if (c != null && c.name == state) return c.length;
                return AnimationClip.DefaultLength;
            }
        }

        bool Holds { get { return runtimeAnimatorController != null && runtimeAnimatorController.tags.ContainsKey(state) && !runtimeAnimatorController.transitions.Exists(t => t.from == state); } }

        public static int StringToHash(string name) { unchecked { int h = 23; foreach (char c in name) h = h * 31 + c; return h; } }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName ?? "";
            ended = "";
            sent = null;
            stateStart = Time.time;
            extra = normalizedTime * StateLength;
        }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            // 0 plays the current state again (at first the controller's first state, its default one).
            bool current = stateNameHash == 0 || stateNameHash == StringToHash(state) || stateNameHash == StringToHash("Base Layer." + state);
            if (current && state.Length == 0 && runtimeAnimatorController != null) foreach (string first in runtimeAnimatorController.tags.Keys) { state = first; break; }
            Play(current ? state : stateNameHash.ToString(), layer, normalizedTime);
        }

        // A state's clip that ends with an animation event (the controller's "state => method") calls that method
        // of the scripts on the animator's object once a play.
        void LateUpdate()
        {
            if (runtimeAnimatorController != null && sent != state && runtimeAnimatorController.events.TryGetValue(state, out string method)
                && (Time.time - stateStart) * speed + extra >= StateLength) { sent = state; gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver); }
        }
        /// <summary>A state is one of the controller's states or clips (by name), or the state playing.</summary>
        public bool HasState(int layerIndex, int stateID)
        {
            if (stateID == StringToHash(state)) return true;
            if (runtimeAnimatorController != null)
                foreach (string name in runtimeAnimatorController.tags.Keys) if (StringToHash(name) == stateID) return true;
            if (runtimeAnimatorController != null)
                foreach (AnimationClip c in runtimeAnimatorController.animationClips) if (c != null && StringToHash(c.name) == stateID) return true;
            return false;
        }
        /// <summary>Advances the state at once by deltaTime (scaled by speed).</summary>
        public void Update(float deltaTime) { extra += deltaTime * speed; }
        public void Rebind() { state = ""; extra = 0f; stateStart = Time.time; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float length = StateLength;
            float elapsed = (Time.time - stateStart) * speed + extra;
            // A state ends a frame after its length (the transitions out of it are in the controller asset); a
            // state of a controller file with no transition out holds its last frame, as in Unity.
            if (state.Length > 0 && elapsed >= length + StandInEngine.FrameTime * speed && speed > 0f && !Holds)
            {
                ended = state; state = ""; stateStart = Time.time; extra = 0f; elapsed = 0f;
            }
            string tag = null;
            runtimeAnimatorController?.tags.TryGetValue(state, out tag);
            return new AnimatorStateInfo { name = state, tag = tag, length = length, normalizedTime = length <= 0f ? 1f : elapsed / length, speed = speed };
        }

        /// <summary>Transitions here are immediate, so there is never a next state.</summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        /// <summary>A transition of the controller from the state playing (or the one just ended) on this value starts its state.</summary>
        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
            string from = GetCurrentAnimatorStateInfo(0).name.Length > 0 ? state : ended;
            if (runtimeAnimatorController != null)
                foreach (var t in runtimeAnimatorController.transitions)
                    if (t.from == from && t.parameter == name && t.value == value) { Play(t.to); return; }
        }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
    }
}
