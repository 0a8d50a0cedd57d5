// Stand-in for what a prefab keeps besides its objects and components (Unity saves it with the prefab): the
// references between its objects and the inspector's values. After a view file is read, a script's empty object
// field (or empty list or array of objects) is joined to the objects under it named after the field, in
// hierarchy order; a view line "set path: field = value | value" gives a field of a component on that object its
// value (strings, numbers, booleans, enums, vectors "x, y, z", an object of the view by its path (the root by its
// name), an asset by its Resources path, as a prefab's reference to another prefab, and lists or arrays of them;
// an engine component's property too; "field.member = value | value" makes a list of [Serializable] records with
// that member set, or sets that member of a record field), and a line "tag path: Tag" gives that object its tag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    internal static class ViewReferences
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        [ThreadStatic] static List<string> settings;
        [ThreadStatic] static GameObject view;

        /// <summary>Keeps a "set ..." line of the view being read for Apply; false for any other line.</summary>
        internal static bool Take(string line)
        {
            if (!line.StartsWith("set ") && !line.StartsWith("tag ")) return false;
            (settings ?? (settings = new List<string>())).Add(line);
            return true;
        }

        internal static void Apply(GameObject root)
        {
            List<string> lines = settings;
            settings = null;
            if (root == null) return;
            GameObject outer = view;
            view = root;
            foreach (Component c in root.GetComponentsInChildren<Component>(true)) Join(c);
            if (lines != null) foreach (string line in lines) Set(root, line);
            view = outer;
        }

        static IEnumerable<FieldInfo> ScriptFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!f.IsInitOnly && !f.IsLiteral && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) yield return f;
        }

        static Type ElementOf(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        static void Join(Component c)
        {
            foreach (FieldInfo f in ScriptFields(c.GetType()))
            {
                Type element = ElementOf(f.FieldType) ?? f.FieldType;
                if (!typeof(Object).IsAssignableFrom(element)) continue;
                List<Object> named = new List<Object>();
                Named(c.transform, f.Name, element, named);
                if (named.Count == 0) continue;
                object current = f.GetValue(c);
                if (f.FieldType.IsArray)
                {
                    if (current != null && ((Array)current).Length > 0) continue;
                    Array array = Array.CreateInstance(element, named.Count);
                    for (int i = 0; i < named.Count; i++) array.SetValue(named[i], i);
                    f.SetValue(c, array);
                }
                else if (f.FieldType != element)
                {
                    IList list = (IList)current ?? (IList)Activator.CreateInstance(f.FieldType);
                    if (list.Count > 0) continue;
                    foreach (Object o in named) list.Add(o);
                    f.SetValue(c, list);
                }
                else if (current as Object == null) f.SetValue(c, named[0]);
            }
        }

        static void Named(Transform under, string name, Type type, List<Object> found)
        {
            foreach (Transform child in under.children)
            {
                if (child.name == name)
                {
                    Object o = type == typeof(GameObject) ? child.gameObject : (Object)child.GetComponent(type);
                    if (o != null) found.Add(o);
                }
                Named(child, name, type, found);
            }
        }

        static void Set(GameObject root, string line)
        {
            bool tag = line.StartsWith("tag ");
            line = line.Substring(4);
            int colon = line.IndexOf(':'), equals = line.IndexOf('=');
            string path = line.Substring(0, colon).Trim();
            if (path.StartsWith(root.name + "/")) path = path.Substring(root.name.Length + 1);
            GameObject go = path == root.name ? root : root.transform.Find(path).gameObject;
            if (tag) { go.tag = line.Substring(colon + 1).Trim(); return; }
            string[] field = line.Substring(colon + 1, equals - colon - 1).Trim().Split('.');
            string[] values = line.Substring(equals + 1).Split('|');
            foreach (Component c in go.GetComponents<Component>())
            {
                PropertyInfo p = c.GetType().Assembly == typeof(Object).Assembly ? c.GetType().GetProperty(field[0]) : null;
                if (p != null && p.CanWrite) p.SetValue(c, Value(values[0].Trim(), p.PropertyType));
                foreach (FieldInfo f in ScriptFields(c.GetType()))
                {
                    if (f.Name != field[0]) continue;
                    Type element = ElementOf(f.FieldType);
                    if (element == null) { f.SetValue(c, field.Length > 1 ? Record(f.FieldType, field[1], values[0].Trim(), f.GetValue(c)) : Value(values[0].Trim(), f.FieldType)); continue; }
                    Array array = Array.CreateInstance(element, values.Length);
                    for (int i = 0; i < values.Length; i++) array.SetValue(field.Length > 1 ? Record(element, field[1], values[i].Trim()) : Value(values[i].Trim(), element), i);
                    f.SetValue(c, f.FieldType.IsArray ? array : Activator.CreateInstance(f.FieldType, array));
                }
            }
        }

        // A [Serializable] record (a field's own, or an element of a list of them), with one field given.
        static object Record(Type type, string field, string text, object record = null)
        {
            record = record ?? Activator.CreateInstance(type);
            FieldInfo f = type.GetField(field);
            f.SetValue(record, Value(text, f.FieldType));
            return record;
        }

        static object Value(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type == typeof(Vector3)) { string[] xyz = text.Split(','); return new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2])); }
            if (type.IsEnum) return Enum.Parse(type, text);
            Transform inView = typeof(Object).IsAssignableFrom(type) ? (text == view.name ? view.transform : view.transform.Find(text)) : null;
            if (inView != null) return type == typeof(GameObject) ? inView.gameObject : (object)inView.GetComponent(type);
            if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(text, type);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static float Number(string text) => float.Parse(text.Trim(), CultureInfo.InvariantCulture);
    }
}
