// Stand-in for the FlexFramwork file helper: real file I/O; a model is saved as JSON the way Unity's JsonUtility
// does it (the fields of Serialized.Fields, no properties, no dictionaries, null objects written as defaults),
// with the ISerializationCallbackReceiver calls.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.StandIn;

namespace FlexFramwork.Libary
{
    public static class FileHelper
    {
        const int MaxDepth = 10;
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static bool IsDirectoryExists(string path) => Directory.Exists(path);
        public static void CreateDirectory(string path) => Directory.CreateDirectory(path);
        public static bool IsFileExists(string path) => File.Exists(path);
        public static T GetData<T>(string path) => (T)FromJson(File.ReadAllText(path), typeof(T));
        public static void SetData(string path, object data)
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(path, ToJson(data));
        }

        static string ToJson(object data) => Write(data, data.GetType(), 0).ToJsonString(options);
        static object FromJson(string json, Type type) =>
            Read(JsonNode.Parse(json) ?? throw new JsonException("The file holds no object."), type, 0);

        // JsonUtility keeps the serialized fields of plain types; .NET types other than lists and arrays (Dictionary, HashSet, object...) are skipped.
        static FieldInfo[] Saved(Type type) => Serialized.Fields(type).Where(f => Savable(f.FieldType)).ToArray();
        static bool Savable(Type t) => Serialized.IsCollection(t) ? Plain(Serialized.ElementType(t)) : Plain(t);
        static bool Plain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || !Serialized.IsCollection(t) && !(t.Namespace ?? "").StartsWith("System");

        static JsonNode Write(object value, Type type, int depth)
        {
            if (type == typeof(string)) return JsonValue.Create((string)value ?? "");
            if (type.IsEnum) return JsonValue.Create(Convert.ToInt64(value));
            if (type.IsPrimitive) return JsonSerializer.SerializeToNode(value, type);
            // Every object reference is written as instanceID 0 and read back as null in this
            // stub, whereas JsonUtility writes the object's real instance ID.
            if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return new JsonObject { ["instanceID"] = 0 };
            if (Serialized.IsCollection(type))
            {
                var array = new JsonArray();
                if (value != null) foreach (var item in (System.Collections.IEnumerable)value) array.Add(Write(item, Serialized.ElementType(type), depth + 1));
                return array;
            }
            var obj = new JsonObject();
            if (depth > MaxDepth) return obj;
            value = value ?? New(type);
            (value as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            foreach (var f in Saved(type)) obj[f.Name] = Write(f.GetValue(value), f.FieldType, depth + 1);
            return obj;
        }

        static object Read(JsonNode node, Type type, int depth)
        {
            if (node == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return node is JsonValue s && s.TryGetValue(out string text) ? text : node.ToJsonString();
            if (type.IsEnum)
                return node is JsonValue v && v.TryGetValue(out long n) ? Enum.ToObject(type, n) : Enum.Parse(type, (string)node, true);
            if (type.IsPrimitive) return node.Deserialize(type);
            if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return null;
            if (Serialized.IsCollection(type))
                return Serialized.MakeCollection(type, (node as JsonArray ?? new JsonArray()).Select(x => Read(x, Serialized.ElementType(type), depth + 1)).ToList());
            var obj = New(type);
            var fields = Saved(type);
            if (node is JsonObject json && depth <= MaxDepth)
                foreach (var (key, value) in json)
                    if (fields.LastOrDefault(f => f.Name == key) is FieldInfo f) f.SetValue(obj, Read(value, f.FieldType, depth + 1));
            (obj as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            return obj;
        }

        // The parameterless constructor when there is one, so unsaved fields keep their initial values.
        static object New(Type type) =>
            type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
    }
}
