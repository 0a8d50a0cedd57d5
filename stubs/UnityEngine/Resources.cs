// Stand-in for UnityEngine.Resources: TextAssets from Resources/<path>.txt|.xml|.json|.bytes, GameObjects from
// the stand-in's view files Resources/<path>.prefab (one line per object, "path/of/child: Component, Component",
// the first line the root, # comments), animator controllers' state tags from Resources/<path>.controller, and a
// blank placeholder, named after the asset, for everything else.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string root;

        /// <summary>The Resources folder beside the built game (a test may point it elsewhere).</summary>
        public static string RootPath
        {
            get { return root ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set { root = value; cache.Clear(); }
        }

        internal static void ClearCache() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string key = systemTypeInstance.FullName + "|" + path;
            if (cache.TryGetValue(key, out Object cached) && cached != null) return cached;
            Object asset = LoadAsset(path.Replace('\\', '/'), systemTypeInstance);
            if (asset != null) cache[key] = asset;
            return asset;
        }

        static Object LoadAsset(string path, Type type)
        {
            string file = Path.Combine(RootPath, path);
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (string ext in textExtensions)
                    if (File.Exists(file + ext))
                        return new TextAsset(File.ReadAllBytes(file + ext)) { name = Path.GetFileName(path) };
                if (type == typeof(TextAsset)) return null;
            }
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                // A path with neither a text file nor a .prefab gives a blank GameObject named
                // after the asset in this stub, unlike Unity, whose Resources.Load returns null
                // when no asset is at the path.
                GameObject go = File.Exists(file + ".prefab") ? ReadView(file + ".prefab") : new GameObject(Path.GetFileName(path), false);
                if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return go;
            }
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            if (type == typeof(RuntimeAnimatorController) && File.Exists(file + ".controller"))
            {
                // An animator controller: a state and its tag ("state: tag"), or a transition that an int parameter
                // starts ("state -> next: parameter = value"), or the event at a state's end ("state => method");
                // one a line, # comments.
                var controller = new RuntimeAnimatorController { name = Path.GetFileName(path) };
                foreach (string line in File.ReadAllLines(file + ".controller"))
                {
                    string[] stateEvent = line.Split("=>");
                    if (stateEvent.Length == 2 && !line.StartsWith("#")) { controller.events[stateEvent[0].Trim()] = stateEvent[1].Trim(); continue; }
                    int colon = line.IndexOf(':');
                    if (line.StartsWith("#") || colon < 0) continue;
                    string head = line.Substring(0, colon).Trim(), rest = line.Substring(colon + 1).Trim();
                    int arrow = head.IndexOf("->");
                    if (arrow < 0) { controller.tags[head] = rest; continue; }
                    string[] condition = rest.Split('=');
                    controller.transitions.Add((head.Substring(0, arrow).Trim(), condition[0].Trim(), int.Parse(condition[1]), head.Substring(arrow + 2).Trim()));
                }
                return controller;
            }
            // Any other concrete type with no file behind it gets a new, empty instance named
            // after the asset, whereas Unity returns null when nothing is found.
            Object placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = Path.GetFileName(path);
            return placeholder;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(RootPath, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).Select(f => Path.GetFileNameWithoutExtension(f)).Distinct()
                .Select(n => Load((path.TrimEnd('/') + "/" + n).TrimStart('/'), type)).Where(o => o != null).ToArray();
        }

        /// <summary>
        /// Empty in this stub, so nothing is released and the cache keeps the asset; Unity's
        /// UnloadAsset frees the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// The operation is already complete on return here, while Unity's unload runs
        /// asynchronously over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }

        // A prefab view: the root line names the root object; other lines give a child path under it.
        static GameObject ReadView(string file)
        {
            GameObject rootObject = null;
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (ViewReferences.Take(line)) continue;
                int colon = line.IndexOf(':');
                string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                string[] types = colon < 0 ? new string[0] : line.Substring(colon + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
                GameObject go;
                if (rootObject == null) go = rootObject = new GameObject(path, false);
                else
                {
                    if (path.StartsWith(rootObject.name + "/")) path = path.Substring(rootObject.name.Length + 1);
                    Transform parent = rootObject.transform;
                    string[] parts = path.Split('/');
                    for (int i = 0; i < parts.Length - 1; i++) parent = parent.Find(parts[i]) ?? MakeChild(parent, parts[i]);
                    go = (parent.Find(parts[parts.Length - 1]) ?? MakeChild(parent, parts[parts.Length - 1])).gameObject;
                }
                foreach (string t in types)
                {
                    Type ct = TypeByName(t);
                    if (ct == null) throw new InvalidDataException(file + ": no component type " + t);
                    if (go.GetComponent(ct) == null) go.AddComponent(ct);
                }
            }
            ViewReferences.Apply(rootObject);
            return rootObject ?? new GameObject(Path.GetFileNameWithoutExtension(file), false);
        }

        static Transform MakeChild(Transform parent, string name)
        {
            var child = new GameObject(name, false);
            child.transform.SetParentRaw(parent);
            return child.transform;
        }

        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        internal static Type TypeByName(string name)
        {
            if (typeCache.TryGetValue(name, out Type found)) return found;
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                found = types.FirstOrDefault(t => (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t));
                if (found != null) break;
            }
            typeCache[name] = found;
            return found;
        }
    }
}
