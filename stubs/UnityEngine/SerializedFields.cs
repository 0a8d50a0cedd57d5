// Stand-in for Unity's serializer and its message dispatch: which fields are serialized, their never-null
// defaults, the field copy that Instantiate makes, and methods called by name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

        // Game scripts: the fields Unity serializes. The engine's own components: all their state.
        static List<FieldInfo> FieldsOf(Type type)
        {
            if (cache.TryGetValue(type, out List<FieldInfo> list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (t.Assembly == engine && typeof(Component).IsAssignableFrom(type) ? !f.IsInitOnly : IsSerialized(f)) list.Add(f);
            cache[type] = list;
            return list;
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
            return IsElement(t);
        }
        static bool IsElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t == typeof(object)) return false;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return false;
            if (t.IsValueType) return t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace == "UnityEngine";
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>));
        }

        // After AddComponent: serialized strings, arrays, lists and [Serializable] classes are never null.
        internal static void FillDefaults(object target) { FillDefaults(target, 0); }
        static void FillDefaults(object target, int depth)
        {
            if (depth > 7 || target.GetType().Assembly == engine) return;
            foreach (FieldInfo f in FieldsOf(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                object v = NewDefault(f.FieldType, depth);
                if (v != null) f.SetValue(target, v);
            }
        }
        static object NewDefault(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (!t.IsValueType && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object o = Activator.CreateInstance(t, true);
                FillDefaults(o, depth + 1);
                return o;
            }
            return null;
        }

        // Instantiate: copy src's serialized state into dst; references into the copied hierarchy go to the copies.
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map) { CopyFields(src, dst, map, 0); }
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
            foreach (FieldInfo f in FieldsOf(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (depth > 7) return null;
            Type t = v.GetType();
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (v is IDictionary dict)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict) copy[e.Key] = CopyValue(e.Value, map, depth + 1);
                return copy;
            }
            if (v is Delegate) return v;
            // A nested object's fields are all copied, serialized or not, and dictionaries and
            // delegates are carried along too; Unity's Instantiate copies only the serialized
            // fields of such objects, so other fields are not carried over there.
            object clone = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(Fields)) f.SetValue(clone, CopyValue(f.GetValue(v), map, depth + 1));
            return clone;
        }
    }

    internal static class Messages
    {
        const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name taking argCount parameters (-1: the first of any count up to one).
        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            if (cache.TryGetValue((type, name, argCount), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object) && m == null; t = t.BaseType)
                foreach (MethodInfo cand in t.GetMethods(Methods))
                {
                    int n = cand.GetParameters().Length;
                    if (cand.Name == name && !cand.ContainsGenericParameters && (argCount < 0 ? n <= 1 : n == argCount)) { m = cand; break; }
                }
            cache[(type, name, argCount)] = m;
            return m;
        }

        // A message such as Awake or Update; an IEnumerator Start runs as a coroutine.
        internal static void Call(Behaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m == null) return;
            object r = Run(m, target, null);
            if (r is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
        }

        internal static void CallWith(Behaviour target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name, 1) ?? Find(target.GetType(), name, 0);
            if (m != null) Run(m, target, m.GetParameters().Length == 1 ? new[] { arg } : null);
        }

        internal static object Invoke(Component target, string name, object arg, bool hasArg)
        {
            MethodInfo m = Find(target.GetType(), name, -1);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 1 ? new[] { hasArg ? arg : DefaultOf(m.GetParameters()[0].ParameterType) } : null;
            return Run(m, target, args);
        }

        static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

        internal static bool Send(GameObject go, string name, object arg)
        {
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Find(c.GetType(), name, -1);
                if (m == null) continue;
                any = true;
                ParameterInfo[] ps = m.GetParameters();
                // As Unity, a receiver whose parameter can't take the value is reported, not called.
                if (ps.Length == 1 && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg))
                {
                    Debug.LogError("SendMessage " + name + ": " + c.GetType().Name + " takes " + ps[0].ParameterType.Name + ", not " + arg.GetType().Name);
                    continue;
                }
                Run(m, c, ps.Length == 1 ? new[] { arg ?? DefaultOf(ps[0].ParameterType) } : null);
            }
            return any;
        }

        static object Run(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
    }
}
