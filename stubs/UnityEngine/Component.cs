// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the messages Unity calls by reflection
// (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy), coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectValue;

        public GameObject gameObject { get { return gameObjectValue; } }
        public Transform transform { get { return gameObjectValue == null ? null : gameObjectValue.transform; } }
        public override string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
        public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }
        public bool CompareTag(string t) { return gameObjectValue.CompareTag(t); }

        public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
        public Component GetComponent(string type) { return gameObjectValue.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return gameObjectValue.GetComponents(type); }
        public T GetComponentInChildren<T>() { return gameObjectValue.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type) { return gameObjectValue.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return gameObjectValue.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObjectValue.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return gameObjectValue.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return gameObjectValue.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { gameObjectValue.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObjectValue.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, options); }
        public void BroadcastMessage(string methodName) { gameObjectValue.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { gameObjectValue.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { gameObjectValue.BroadcastMessage(methodName, parameter, options); }

        internal override void DestroyNow()
        {
            // Destroying the Transform here destroys the whole game object and its children, while
            // Unity refuses to destroy a Transform component and only logs an error.
            if (this is Transform) { gameObjectValue.DestroyNow(); return; }
            DestroyComponentNow(false);
        }

        internal virtual void DestroyComponentNow(bool withObject)
        {
            if (destroyed) return;
            destroyed = true;
            if (!withObject) gameObjectValue.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool awoken, isOn, started;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (gameObjectValue != null && gameObjectValue.live) RefreshState();
            }
        }
        public bool isActiveAndEnabled { get { return isOn; } }

        internal void RefreshState()
        {
            if (destroyed || !gameObjectValue.live) return;
            bool activeObject = gameObjectValue.activeInHierarchy;
            if (activeObject && !awoken)
            {
                awoken = true;
                Messages.Call(this, "Awake");
                if (destroyed) return;
                activeObject = gameObjectValue.activeInHierarchy;
            }
            bool shouldBeOn = activeObject && enabledValue;
            if (shouldBeOn && !isOn) { isOn = true; Messages.Call(this, "OnEnable"); }
            else if (!shouldBeOn && isOn) { isOn = false; Messages.Call(this, "OnDisable"); }
        }

        internal override void DestroyComponentNow(bool withObject)
        {
            if (destroyed) return;
            if (isOn) { isOn = false; Messages.Call(this, "OnDisable"); }
            if (this is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
            if (awoken) Messages.Call(this, "OnDestroy");
            base.DestroyComponentNow(withObject);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public bool useGUILayout { get; set; } = true;
        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutineNamed(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object result = Messages.Invoke(this, methodName, value, value != null);
            if (!(result is IEnumerator routine))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutineNamed(routine, methodName);
        }
        Coroutine StartCoroutineNamed(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObjectValue.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, methodName);
            coroutines.Add(co);
            co.Step(Coroutine.Phase.Update);
            return co;
        }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.Root == routine) Stop(c); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) Stop(routine); }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.ToArray()) if (c.MethodName == methodName) Stop(c); }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) Stop(c); }
        void Stop(Coroutine c) { c.done = true; coroutines.Remove(c); }

        // ---- Invoke ----
        public void Invoke(string methodName, float time) { StandInEngine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { StandInEngine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { StandInEngine.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { StandInEngine.CancelInvokes(this, methodName); }
        public bool IsInvoking() { return StandInEngine.HasInvoke(this, null); }
        public bool IsInvoking(string methodName) { return StandInEngine.HasInvoke(this, methodName); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal float progressValue;
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : progressValue; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Complete() { done = true; progressValue = 1f; completed?.Invoke(this); }
    }

    // A running coroutine: a stack of enumerators (nested IEnumerators run inside their caller) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase { Update, EndOfFrame }
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        float resumeAt = float.MinValue;
        int resumeFrame;
        bool waitEndOfFrame;
        Coroutine waitCoroutine;
        AsyncOperation waitOperation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            Root = routine;
            MethodName = methodName;
            stack.Push(routine);
        }
        internal IEnumerator Root { get; }
        internal string MethodName { get; }

        internal bool Ready(Phase phase)
        {
            if (done) return false;
            if (waitEndOfFrame) return phase == Phase.EndOfFrame;
            if (phase != Phase.Update) return false;
            if (waitCoroutine != null && !waitCoroutine.done) return false;
            if (waitOperation != null && !waitOperation.done) return false;
            return Time.frameCount >= resumeFrame && Time.time >= resumeAt;
        }

        internal void Step(Phase phase)
        {
            waitEndOfFrame = false; waitCoroutine = null; waitOperation = null; resumeAt = float.MinValue;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                resumeFrame = Time.frameCount + 1;
                // A yielded WaitForFixedUpdate matches none of these cases, so it waits like a
                // yielded null and resumes in the next frame's Update phase; Unity resumes it
                // after the next FixedUpdate instead.
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                else if (y is WaitForEndOfFrame) { waitEndOfFrame = true; }
                else if (y is Coroutine c) { waitCoroutine = c; resumeFrame = 0; }
                else if (y is AsyncOperation op) { waitOperation = op; resumeFrame = 0; }
                else if (y is IEnumerator nested) { stack.Push(nested); continue; }
                return;
            }
            Finish();
        }

        void Finish() { done = true; owner.coroutines.Remove(this); }
    }
}
