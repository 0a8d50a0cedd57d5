// Stand-in for Unity's physics: colliders have world bounds; each fixed step sends OnTriggerEnter/Stay/Exit
// between overlapping colliders when one is a trigger and one of the two has a Rigidbody or CharacterController;
// Raycast tests collider bounds; CharacterController.Move moves the transform. No forces, gravity or collisions.
using System.Collections.Generic;

namespace UnityEngine
{
    [System.Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal bool Moving { get { return attachedRigidbody != null || GetComponentInParent<CharacterController>() != null; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds { get { return Physics.WorldBounds(transform, center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public override Bounds bounds { get { return Physics.WorldBounds(transform, center, Vector3.one * radius * 2f); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        /// <summary>
        /// The height always runs along Y here and direction is ignored, while Unity lays the
        /// capsule along X, Y or Z for 0, 1 or 2.
        /// </summary>
        public override Bounds bounds { get { return Physics.WorldBounds(transform, center, new Vector3(radius * 2f, height, radius * 2f)); } }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }
        public override Bounds bounds { get { return sharedMesh == null ? base.bounds : Physics.WorldBounds(transform, sharedMesh.bounds.center, sharedMesh.bounds.size); } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }
        public override Bounds bounds { get { return Physics.WorldBounds(transform, center, new Vector3(radius * 2f, height, radius * 2f)); } }
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            // Any move whose y is zero or below counts as grounded here, while Unity reports
            // grounded only when the move actually touched something below.
            isGrounded = motion.y <= 0f;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public class Rigidbody : Component { }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }

        /// <summary>The layers are project settings: a name not seen before gets the next free layer from 8 up.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = names.IndexOf(layerName);
            if (i >= 0) return i;
            if (names.Count >= 32) return -1;
            // Unity returns -1 for a name the project does not define, rather than adding a layer.
            names.Add(layerName);
            return names.Count - 1;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 s = t.lossyScale;
            // Only scale is applied to the size, not rotation, so a rotated collider's box here
            // need not enclose it, while Unity's Collider.bounds is the axis-aligned box around
            // the rotated shape.
            return new Bounds(t.TransformPoint(center), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
        }

        static List<Collider> Live()
        {
            var list = new List<Collider>();
            foreach (GameObject go in GameObject.liveObjects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
            return list;
        }

        internal static void ResetContacts() { touching.Clear(); }

        // Run by the frame loop once each fixed step.
        internal static void TriggerStep()
        {
            List<Collider> cols = Live();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (!(a.isTrigger || b.isTrigger) || !(a.Moving || b.Moving)) continue;
                    if (a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now)
            {
                string msg = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(a, msg, b); Send(b, msg, a);
            }
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b))) { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(Collider to, string message, Collider other)
        {
            if (to == null || other == null) return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.isOn) Messages.CallWith(mb, message, other);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(origin, direction, out RaycastHit _, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Raycast(origin, direction, out RaycastHit _, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return Raycast(origin, direction, out RaycastHit _, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            var ray = new Ray(origin, direction);
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float d;
                // A ray that starts inside a collider's box hits it at distance 0 here, while
                // Unity does not detect colliders that contain the ray's origin.
                if (b.Contains(origin)) d = 0f;
                else if (!b.IntersectRay(ray, out d)) continue;
                if (d < 0f || d > best) continue;
                best = d; found = true;
                // The normal is just the reversed ray direction, not the surface normal that Unity
                // reports.
                hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c, normal = -ray.direction };
            }
            return found;
        }
    }
}
