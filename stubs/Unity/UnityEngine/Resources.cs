// Stand-in for Unity's Resources folder and Instantiate (UnityEngine): assets and prefabs are JSON files
// under Resources/ in the output folder. A ScriptableObject asset is {"type": ClassName, field: value...};
// a prefab is a GameObject tree {"name", "tag", "layer", "active", "position", "scale", "components":
// [{"type": ClassName, field: value...}], "children": [...]}. A reference field holds the path of an object
// inside the same prefab ("" is the root), else the Resources path of another asset or prefab. An engine
// reference (UI, renderer, art) that the data leaves out is filled with a blank one on a new child named
// after the field: missing art is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static Dictionary<string, string> byName;

        // The folder the assets are read from.
        static readonly string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            Object asset = LoadAsset(path, type);
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            if (asset != null && !type.IsInstanceOfType(asset)) return null;
            return asset;
        }

        static Object LoadAsset(string path, Type type)
        {
            string file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file))
            {
                // Missing art or sound: a blank placeholder.
                if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(AudioClip) || type == typeof(Material))
                    return cache.TryGetValue(path, out Object blank) ? blank : cache[path] = Blank(type, Path.GetFileName(path));
                return null;
            }
            // Only a .json file is looked for, so a text asset stored in another format such as
            // .txt or .bytes gives null here, while Unity reads those too. Each load also builds a
            // new TextAsset rather than handing back one shared asset as Unity does.
            if (type == typeof(TextAsset)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            if (cache.TryGetValue(path, out Object cached)) return cached;
            JObject json = JObject.Parse(File.ReadAllText(file));
            Object result;
            if (json["components"] != null || json["children"] != null)
            {
                bool was = EngineLoop.buildingAsset;
                EngineLoop.buildingAsset = true;
                try { result = BuildPrefab(json, Path.GetFileName(path)); }
                finally { EngineLoop.buildingAsset = was; }
            }
            else
            {
                Type t = json["type"] != null ? FindType((string)json["type"]) : type;
                var so = (Object)Activator.CreateInstance(t, true);
                so.name = Path.GetFileName(path);
                cache[path] = so;
                SetFields(so, json, null);
                return so;
            }
            return cache[path] = result;
        }

        /// <summary>Stand-in extra: the Resources path of the first file named NAME.json, or null.</summary>
        public static string FindPath(string name)
        {
            if (byName == null)
            {
                byName = new Dictionary<string, string>();
                if (Directory.Exists(Root))
                    foreach (string f in Directory.GetFiles(Root, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                    {
                        string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
                        rel = rel.Substring(0, rel.Length - 5);
                        string n = Path.GetFileName(rel);
                        if (!byName.ContainsKey(n)) byName[n] = rel;
                    }
            }
            return byName.TryGetValue(name, out string p) ? p : null;
        }

        /// <summary>
        /// Completes at once and frees nothing, while Unity's call unloads unreferenced assets in
        /// the background.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
        /// <summary>
        /// Does nothing, while Unity frees the asset's memory here and reloads it from disk on its
        /// next use.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
        internal static void ClearCache() { cache.Clear(); byName = null; }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
                .Where(x => x.FullName == name || x.Name == name).OrderBy(x => x.FullName == name ? 0 : 1).FirstOrDefault();
            if (t == null) throw new InvalidOperationException("No type named " + name);
            return types[name] = t;
        }

        static Object Blank(Type type, string name)
        {
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        // Prefab building: the tree first, then the fields, so references inside the prefab resolve.
        static GameObject BuildPrefab(JObject json, string name)
        {
            var pending = new List<(Component c, JObject data)>();
            GameObject root = BuildNode(json, null, pending, name);
            foreach (var (c, data) in pending) SetFields(c, data, root);
            foreach (var (c, _) in pending)
                if (c.GetType().Assembly != typeof(Object).Assembly) FillBlanks(c);
            return root;
        }

        static GameObject BuildNode(JObject json, Transform parent, List<(Component, JObject)> pending, string defaultName)
        {
            var go = new GameObject((string)json["name"] ?? defaultName);
            go.isAsset = true;
            if (json["tag"] != null) go.tag = (string)json["tag"];
            if (json["layer"] != null) go.layer = (int)json["layer"];
            if (json["active"] != null) go.activeSelfFlag = (bool)json["active"];
            if (parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); go.isAsset = false; }
            if (json["position"] is JArray p) go.transform.localPosition = (Vector3)Convert(p, typeof(Vector3), null);
            if (json["scale"] is JArray s) go.transform.localScale = (Vector3)Convert(s, typeof(Vector3), null);
            if (json["rotation"] is JArray r) go.transform.localEulerAngles = (Vector3)Convert(r, typeof(Vector3), null);
            if (json["components"] is JArray comps)
                foreach (JObject cj in comps)
                {
                    Type t = FindType((string)cj["type"]);
                    Component c = typeof(Transform).IsAssignableFrom(t) ? go.transform : go.AddComponent(t);
                    pending.Add((c, cj));
                }
            if (json["children"] is JArray kids)
                foreach (JObject kj in kids) BuildNode(kj, go.transform, pending, "GameObject");
            return go;
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            var seen = new HashSet<string>();
            for (; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (seen.Add(f.Name)) yield return f;
        }

        static void SetFields(object target, JObject data, GameObject root)
        {
            foreach (var prop in data.Properties())
            {
                if (prop.Name == "type") continue;
                FieldInfo f = Fields(target.GetType()).FirstOrDefault(x => x.Name == prop.Name);
                if (f != null) { f.SetValue(target, Convert(prop.Value, f.FieldType, root, f.GetValue(target))); continue; }
                PropertyInfo p = target.GetType().GetProperty(prop.Name);
                if (p != null && p.CanWrite) p.SetValue(target, Convert(prop.Value, p.PropertyType, root));
                else throw new InvalidOperationException(target.GetType().Name + " has no field " + prop.Name);
            }
        }

        static object Convert(JToken v, Type type, GameObject root, object existing = null)
        {
            if (v.Type == JTokenType.Null) return null;
            if (typeof(Object).IsAssignableFrom(type)) return Reference((string)v, type, root);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color))
            {
                float[] n = v is JArray a ? a.Select(x => (float)x).ToArray() : new[] { "x", "y", "z" }.Select(k => (float?)v[k] ?? 0).ToArray();
                float At(int i, float d) => i < n.Length ? n[i] : d;
                if (type == typeof(Vector2)) return new Vector2(At(0, 0), At(1, 0));
                if (type == typeof(Vector3)) return new Vector3(At(0, 0), At(1, 0), At(2, 0));
                return new Color(At(0, 1), At(1, 1), At(2, 1), At(3, 1));
            }
            if (type == typeof(LayerMask)) return (LayerMask)(int)v;
            if (type.IsArray)
            {
                var items = ((JArray)v).Select(x => Convert(x, type.GetElementType(), root)).ToArray();
                Array arr = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JToken x in (JArray)v) list.Add(Convert(x, type.GetGenericArguments()[0], root));
                return list;
            }
            if (v is JObject o && !type.IsPrimitive && type != typeof(string) && !typeof(IDictionary).IsAssignableFrom(type))
            {
                object target = existing ?? Activator.CreateInstance(type, true);
                SetFields(target, o, root);
                return target;
            }
            return v.ToObject(type);
        }

        static Object Reference(string path, Type type, GameObject root)
        {
            if (root != null)
            {
                Transform t = path == "" ? root.transform : root.transform.Find(path);
                if (t != null)
                {
                    if (type == typeof(GameObject)) return t.gameObject;
                    if (typeof(Component).IsAssignableFrom(type)) return t.GetComponent(type) ?? throw new InvalidOperationException(path + " has no " + type.Name);
                }
            }
            return Load(path, type) ?? throw new InvalidOperationException("No asset " + path + " (" + type.Name + ")");
        }

        // An engine reference left out of the data gets a blank one, on a child named after the field.
        static void FillBlanks(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                Type t = f.FieldType;
                if (IsSerialized(f) && f.GetValue(c) == null && (t.IsArray || t == typeof(string) || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    // Unity's serializer never leaves a list, array or string null.
                    f.SetValue(c, t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : t == typeof(string) ? "" : Activator.CreateInstance(t));
                    continue;
                }
                if (!IsSerialized(f) || !typeof(Object).IsAssignableFrom(t) || t.Assembly != typeof(Object).Assembly || t.IsAbstract) continue;
                if (f.GetValue(c) is Object existing && existing != null) continue;
                if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
                {
                    Transform child = c.transform.Find(f.Name);
                    if (child == null)
                    {
                        child = new GameObject(f.Name).transform;
                        child.gameObject.isAsset = false;
                        child.parentT = c.transform;
                        c.transform.children.Add(child);
                    }
                    object value = t == typeof(GameObject) ? child.gameObject : typeof(Transform).IsAssignableFrom(t) ? child : (object)(child.GetComponent(t) ?? child.gameObject.AddComponent(t));
                    f.SetValue(c, value);
                }
                else if (!typeof(ScriptableObject).IsAssignableFrom(t)) f.SetValue(c, Blank(t, f.Name));
            }
        }
    }

    // Instantiate: a new tree with the serialized fields copied and references inside the tree remapped.
    static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, Action<Transform> place = null)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(), false);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, null, map);
            root.isAsset = true;
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, c.GetType().Assembly == typeof(Object).Assembly);
            root.name = source.name + "(Clone)";
            if (parent != null) { root.transform.parentT = parent; parent.children.Add(root.transform); }
            place?.Invoke(root.transform);
            root.isAsset = false;
            if (root.activeInHierarchy) EngineLoop.Activate(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            bool was = EngineLoop.buildingAsset;
            EngineLoop.buildingAsset = false;
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            EngineLoop.buildingAsset = was;
            go.activeSelfFlag = src.activeSelfFlag;
            go.isAsset = false;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (st is RectTransform sr && t is RectTransform r) r.sizeDelta = sr.sizeDelta;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabledFlag = b.enabledFlag;
                map[c] = copy;
            }
            foreach (Transform child in st.children) CloneTree(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool allFields)
        {
            foreach (FieldInfo f in Resources.Fields(src.GetType()))
            {
                if (f.IsStatic || f.IsInitOnly) continue;
                if (f.DeclaringType == typeof(Object) || f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(MonoBehaviour) || f.DeclaringType == typeof(Behaviour)) continue;
                if (!allFields && !Resources.IsSerialized(f)) continue;
                if (!Copyable(f.FieldType, allFields)) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map, allFields));
            }
        }

        static bool Copyable(Type t, bool allFields)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType) return true;
            if (t.IsArray) return Copyable(t.GetElementType(), allFields);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0], allFields);
            return !allFields && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, bool allFields)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, allFields), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in l) list.Add(CopyValue(x, map, allFields));
                    return list;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t.IsValueType && !t.IsDefined(typeof(SerializableAttribute), false)) return v;
            object copy = Activator.CreateInstance(t, true);
            CopyFields(v, copy, map, false);
            return copy;
        }
    }
}
