// Stand-in for Unity's Resources: loads the assets of src/Assets/Resources, one JSON file per asset
// (a prefab with its components, field values and children, or a ScriptableObject/art asset with its type),
// as templates outside the scene. Blanks fills the serialized fields that the data leaves unset, as Unity's
// loader would leave them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) => ResourceFiles.Load(path);
        public static T Load<T>(string path) where T : Object => ResourceFiles.Load(path) as T;
        public static Object[] LoadAll(string path) => ResourceFiles.LoadAll(path);
    }
}

namespace UnityEngine.StandIn
{
    public static class ResourceFiles
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static Dictionary<string, Type> types;
        static string root;

        /// <summary>The Resources folder: RESOURCES_PATH, else src/Assets/Resources found above the program or the working folder.</summary>
        public static string Root
        {
            get
            {
                if (root != null) return root;
                root = Environment.GetEnvironmentVariable("RESOURCES_PATH");
                foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                    for (var d = new DirectoryInfo(start); root == null && d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets", "Resources"))) root = Path.Combine(d.FullName, "src", "Assets", "Resources");
                return root;
            }
            set { root = value; cache.Clear(); }
        }

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out var o) && !(o is null) && !o.destroyed) return o;
            var file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file)) return null;
            var node = JsonNode.Parse(File.ReadAllText(file), documentOptions: new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            return cache[path] = Build(node.AsObject(), Path.GetFileName(path));
        }

        public static Object[] LoadAll(string path)
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(Path.GetRelativePath(Root, f)[..^5].Replace('\\', '/'))).Where(o => !(o is null)).ToArray();
        }

        public static Type FindType(string name)
        {
            if (types == null || !types.ContainsKey(name))
            {
                types = new Dictionary<string, Type>();
                foreach (var t in AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine")).SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } }))
                {
                    if (t.FullName != null) types.TryAdd(t.FullName, t);
                    types.TryAdd(t.Name, t);
                }
            }
            return types.TryGetValue(name, out var type) ? type : throw new TypeLoadException("No type named " + name);
        }

        static Object Build(JsonObject node, string name)
        {
            if (node["components"] == null && node["children"] == null && node["type"] != null)
            {
                var type = FindType((string)node["type"]);
                var asset = (Object)Activator.CreateInstance(type, true);
                asset.name = (string)node["name"] ?? name;
                if (node["fields"] is JsonObject fields) SetFields(asset, fields, null);
                Blanks.FillData(asset, 0);
                return asset;
            }
            return Engine.Template(() =>
            {
                var pending = new List<(object, JsonObject)>();
                var go = MakeObject(node, name, null, pending);
                foreach (var (target, fields) in pending) SetFields(target, fields, go);
                Blanks.FillAll(go);
                return go;
            });
        }

        static GameObject MakeObject(JsonObject node, string name, Transform parent, List<(object, JsonObject)> pending)
        {
            var go = new GameObject((string)node["name"] ?? name);
            if (node["layer"] != null) go.layer = LayerMask.NameToLayer((string)node["layer"]);
            if (node["tag"] != null) go.tag = (string)node["tag"];
            if (node["active"] != null) go.active = (bool)node["active"];
            if (parent != null) go.transform.SetParent(parent, false);
            if (node["position"] != null) go.transform.localPosition = (Vector3)Convert(node["position"], typeof(Vector3), null);
            if (node["scale"] != null) go.transform.localScale = (Vector3)Convert(node["scale"], typeof(Vector3), null);
            foreach (var c in node["components"]?.AsArray() ?? new JsonArray())
            {
                var component = c is JsonValue ? go.AddComponent(FindType((string)c)) : go.AddComponent(FindType((string)c["type"]));
                if (c is JsonObject o && o["fields"] is JsonObject fields) pending.Add((component, fields));
            }
            foreach (var child in node["children"]?.AsArray() ?? new JsonArray())
                MakeObject(child.AsObject(), "child", go.transform, pending);
            return go;
        }

        static void SetFields(object target, JsonObject fields, GameObject root)
        {
            var all = Serialized.Fields(target.GetType());
            foreach (var (key, value) in fields)
            {
                var f = all.LastOrDefault(x => x.Name == key) ?? throw new MissingFieldException(target.GetType().Name, key);
                f.SetValue(target, Convert(value, f.FieldType, root));
            }
        }

        static object Convert(JsonNode node, Type type, GameObject root)
        {
            if (node == null) return null;
            if (type == typeof(string)) return (string)node;
            if (type.IsEnum) return node is JsonValue v && v.TryGetValue<int>(out var n) ? Enum.ToObject(type, n) : Enum.Parse(type, (string)node);
            if (type.IsPrimitive) return node.Deserialize(type);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color) || type == typeof(Vector2Int) || type == typeof(Quaternion))
            {
                var a = node.AsArray().Select(x => (float)x).ToArray();
                float at(int i, float d) => i < a.Length ? a[i] : d;
                if (type == typeof(Vector2)) return new Vector2(at(0, 0), at(1, 0));
                if (type == typeof(Vector2Int)) return new Vector2Int((int)at(0, 0), (int)at(1, 0));
                if (type == typeof(Vector3)) return new Vector3(at(0, 0), at(1, 0), at(2, 0));
                if (type == typeof(Quaternion)) return Quaternion.Euler(at(0, 0), at(1, 0), at(2, 0));
                return new Color(at(0, 0), at(1, 0), at(2, 0), at(3, 1));
            }
            if (Serialized.IsCollection(type))
                return Serialized.MakeCollection(type, node.AsArray().Select(x => Convert(x, Serialized.ElementType(type), root)).ToList());
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object asset;
                if (node is JsonObject inline) asset = Build(inline, type.Name);
                else
                {
                    var path = (string)node;
                    if (path.StartsWith("#"))
                        asset = path.Length == 1 ? root : root.transform.Find(path.Substring(1))?.gameObject;
                    else asset = Load(path);
                    if (asset is null) throw new FileNotFoundException("No asset " + path);
                }
                if (type.IsInstanceOfType(asset)) return asset;
                if (asset is GameObject g && typeof(Component).IsAssignableFrom(type))
                    return g.GetComponent(type) ?? throw new InvalidCastException($"{g.name} has no {type.Name}");
                throw new InvalidCastException($"{asset.name} is not a {type.Name}");
            }
            var obj = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
            SetFields(obj, node.AsObject(), root);
            return obj;
        }
    }

    /// <summary>Unity's loader leaves every serialized field set: strings "", lists empty, objects as blanks.</summary>
    public static class Blanks
    {
        /// <summary>
        /// Nested blanks stop at depth 3 here, while Unity's serializer goes down to a depth of 10.
        /// </summary>
        const int MaxDepth = 3;

        /// <summary>Fills the unset serialized fields of every component under this object.</summary>
        public static void FillAll(GameObject go)
        {
            foreach (var c in go.components.ToList()) Fill(c, 0);
            foreach (var child in go.transform.children.ToList()) FillAll(child.gameObject);
        }

        public static void Fill(Component c, int depth)
        {
            foreach (var f in Serialized.Fields(c.GetType()).Where(f => f.DeclaringType.Assembly != typeof(Object).Assembly))
            {
                var current = f.GetValue(c);
                if (current != null && !(current is Object o && o.destroyed)) continue;
                var blank = Blank(f.FieldType, f.Name, c.gameObject, depth);
                if (blank != null) f.SetValue(c, blank);
            }
        }

        public static void FillData(object data, int depth)
        {
            foreach (var f in Serialized.Fields(data.GetType()).Where(f => f.DeclaringType.Assembly != typeof(Object).Assembly))
                if (f.GetValue(data) == null && !typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    var blank = Blank(f.FieldType, f.Name, null, depth);
                    if (blank != null) f.SetValue(data, blank);
                }
        }

        static object Blank(Type type, string name, GameObject owner, int depth)
        {
            if (type == typeof(string)) return "";
            if (Serialized.IsCollection(type)) return Serialized.MakeCollection(type, new List<object>());
            // Unity leaves an unassigned object reference null. Here a field of GameObject,
            // component or asset type is given a new object whenever an owner is known, and
            // component blanks are filled in turn, one level deeper.
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type == typeof(Object) || owner == null) return null;
                if (type == typeof(GameObject)) return NewObject(name, owner);
                if (typeof(Component).IsAssignableFrom(type))
                {
                    if (depth >= MaxDepth) return null;
                    var go = NewObject(name, owner);
                    var c = go.AddComponent(type);
                    Fill(c, depth + 1);
                    return c;
                }
                var art = (Object)Activator.CreateInstance(type, true);
                art.name = name;
                return art;
            }
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false) || depth >= MaxDepth || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var data = Activator.CreateInstance(type);
            FillData(data, depth + 1);
            return data;
        }

        // A field whose name says prefab holds a template outside the scene; any other blank is a live child of its owner.
        static GameObject NewObject(string name, GameObject owner)
        {
            if (name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0) return Engine.Template(() => new GameObject(name));
            var outer = Engine.BuildingTemplate;
            Engine.BuildingTemplate = owner.template;
            try
            {
                var go = new GameObject(name);
                go.transform.SetParent(owner.transform, false);
                return go;
            }
            finally { Engine.BuildingTemplate = outer; }
        }
    }
}
