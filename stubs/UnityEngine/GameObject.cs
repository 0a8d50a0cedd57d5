// Stand-in for UnityEngine.GameObject: hierarchy, active state, tags and layers, components, messages
// sent by name, Find, and the deep copy that Instantiate makes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public sealed class GameObject : Object
    {
        // Every object of the running scenes, in creation order (prefab assets are not in it).
        internal static readonly List<GameObject> liveObjects = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool live;
        internal bool dontDestroyOnLoad;
        bool activeSelfValue = true;
        string tagValue = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool makeLive)
        {
            this.name = name;
            AddComponentInternal(typeof(Transform));
            if (makeLive) { live = true; liveObjects.Add(this); }
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept as the layer here, unlike Unity, which accepts only 0 to 31 and logs an
        /// error for other values.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        /// <summary>
        /// Any non-empty string is accepted as a tag here, while Unity throws when the tag is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get { return tagValue; } set { tagValue = string.IsNullOrEmpty(value) ? "Untagged" : value; } }
        /// <summary>
        /// A plain string comparison here; Unity logs an error when the tag asked for is not
        /// defined.
        /// </summary>
        public bool CompareTag(string t) { return tagValue == t; }

        public bool activeSelf { get { return activeSelfValue; } }
        [Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfValue) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            if (live) RefreshState();
        }

        // Calls Awake/OnEnable/OnDisable on this object and its children as their active state now asks.
        internal void RefreshState()
        {
            if (!live || destroyed) return;
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b && !c.destroyed) b.RefreshState();
            }
            if (!activeInHierarchy)
                foreach (Component c in components) if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.RefreshState();
        }

        // Registers a hierarchy made by Instantiate or a scene builder as live and wakes it.
        internal void BringToLife()
        {
            foreach (GameObject go in SelfAndDescendants())
                if (!go.live) { go.live = true; liveObjects.Add(go); }
            RefreshState();
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.SelfAndDescendants()) yield return go;
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            // No check is made for DisallowMultipleComponent or for a second Transform, so a
            // duplicate is added here, whereas Unity refuses both.
            Component c = AddComponentInternal(componentType);
            if (live && c is Behaviour b) b.RefreshState();
            return c;
        }

        internal Component AddComponentInternal(Type componentType)
        {
            if (componentType.IsAbstract) throw new ArgumentException("Cannot add an abstract component " + componentType.Name);
            if (componentType == typeof(RectTransform) && !(components.Count > 0 && components[0] is RectTransform)) return transform.BecomeRect();
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObjectValue = this;
            SerializedFields.FillDefaults(c);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type)
        {
            return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            Collect(this, type, includeInactive, found);
            return found.ToArray();
        }
        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents(type));
            foreach (Transform child in go.transform.children) Collect(child.gameObject, type, includeInactive, found);
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            return GetComponentsInParent(type, false).FirstOrDefault();
        }
        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            for (Transform t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents(type));
            return found.ToArray();
        }

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = false;
            foreach (GameObject go in SelfAndDescendants().ToArray())
                if (go.activeInHierarchy) any |= Messages.Send(go, methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in liveObjects)
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && name.StartsWith("/") && t.parent != null) match = false;
                if (match) return go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined just gives an empty array here, unlike Unity, which
            // throws.
            return liveObjects.Where(go => !go.destroyed && go.activeInHierarchy && go.tag == tag).ToArray();
        }
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            // Every primitive but the sphere gets a BoxCollider here; Unity gives Capsule and
            // Cylinder a CapsuleCollider and Plane and Quad a MeshCollider.
            if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>(); else go.AddComponent<BoxCollider>();
            return go;
        }

        // ---- destroy and copy ----
        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) c.DestroyComponentNow(true);
            if (transform.parent != null) transform.parent.children.Remove(transform);
            destroyed = true;
            liveObjects.Remove(this);
        }

        internal GameObject CloneHierarchy(Dictionary<Object, Object> map)
        {
            GameObject clone = CloneStructure(null, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component src && !(src is Transform)) SerializedFields.CopyFields(src, pair.Value, map);
            return clone;
        }

        GameObject CloneStructure(Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(name, false) { layer = layer, tagValue = tagValue, activeSelfValue = activeSelfValue, hideFlags = hideFlags, isStatic = isStatic };
            map[this] = clone;
            if (transform is RectTransform r)
            {
                var cr = (RectTransform)clone.AddComponentInternal(typeof(RectTransform));
                cr.sizeDelta = r.sizeDelta; cr.anchorMin = r.anchorMin; cr.anchorMax = r.anchorMax; cr.pivot = r.pivot;
            }
            Transform t = clone.transform;
            t.CopyLocalFrom(transform);
            map[transform] = t;
            if (parent != null) t.SetParentRaw(parent);
            foreach (Component c in components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectValue = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in transform.children) child.gameObject.CloneStructure(t, map);
            return clone;
        }
    }
}
