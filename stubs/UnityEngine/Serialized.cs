// Stand-in for Unity's serialization rules, shared by Instantiate, the Resources loader, the blank placeholders
// and FileHelper: which fields Unity keeps (public or [SerializeField], not static, const, readonly or [NonSerialized]).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Serialized
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly engine = typeof(Object).Assembly;

        /// <summary>The fields that Unity serializes on this type, base classes first.</summary>
        public static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t.Assembly == engine && !IsEngineData(t)) continue;
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => t.Assembly == engine ? !typeof(Delegate).IsAssignableFrom(x.FieldType) && !x.FieldType.Name.Contains("Event")
                        : (x.IsPublic || x.IsDefined(typeof(SerializeField), true)) && !x.IsInitOnly && !x.IsDefined(typeof(NonSerializedAttribute), false)
                          && IsSerializableType(x.FieldType)));
            }
            return cache[type] = list.ToArray();
        }

        // Engine components keep their state in fields below the object-model classes.
        static bool IsEngineData(Type t) => !(t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
            || t == typeof(MonoBehaviour) || t == typeof(GameObject) || t == typeof(Transform) || t == typeof(ScriptableObject));

        public static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            // Lists and one-dimensional arrays are judged only by their element type, so a list of
            // lists or a list of arrays counts as serializable here; Unity does not serialize such
            // nested collections.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.Namespace?.StartsWith("System") == true) return false;
            if (t.IsValueType) return t.Assembly == engine || t.IsDefined(typeof(SerializableAttribute), false);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericTypeDefinition
               ;
        }

        /// <summary>A list or array of the given collection type holding these items.</summary>
        public static object MakeCollection(Type type, IList<object> items)
        {
            if (type.IsArray)
            {
                var a = Array.CreateInstance(type.GetElementType(), items.Count);
                for (var i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                return a;
            }
            var l = (IList)Activator.CreateInstance(type);
            foreach (var i in items) l.Add(i);
            return l;
        }

        public static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
        public static bool IsCollection(Type t) => t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
    }
}
