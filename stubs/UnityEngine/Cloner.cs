// Stand-in for Unity's Instantiate: clones a GameObject hierarchy with its components and their serialized
// fields; references into the cloned hierarchy point at the clone, others stay. Awake runs on the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
    public static class Cloner
    {
        public static Object Instantiate(Object original)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            switch (original)
            {
                case GameObject go: return CloneHierarchy(go);
                case Component c:
                    var root = CloneHierarchy(c.gameObject);
                    var index = c.gameObject.components.IndexOf(c);
                    return root.components[index];
                default:
                    var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                    copy.name = original.name + "(Clone)";
                    CopyFields(original, copy, new Dictionary<Object, Object>());
                    return copy;
            }
        }

        static GameObject CloneHierarchy(GameObject source)
        {
            GameObject clone = null;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.Build(() =>
            {
                var outer = Engine.BuildingTemplate;
                Engine.BuildingTemplate = false;
                try
                {
                    clone = CopyObjects(source, null, map);
                    clone.name = source.name + "(Clone)";
                    clone.transform.localPosition = source.transform.position;
                    clone.transform.localRotation = source.transform.rotation;
                    foreach (var pair in map.ToList())
                        if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
                }
                finally { Engine.BuildingTemplate = outer; }
            });
            return clone;
        }

        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.active = source.active;
            map[source] = go;
            map[source.transform] = go.transform;
            var t = go.transform;
            t.parentTransform = parent;
            parent?.children.Add(t);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            ((RectTransform)t).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = go.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
                map[c] = copy;
            }
            foreach (var child in source.transform.children.Where(x => !x.destroyed).ToList())
                CopyObjects(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Serialized.Fields(from.GetType()))
                f.SetValue(to, Map(f.GetValue(from), f.FieldType, map));
        }

        static object Map(object value, Type type, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                // A null list or array stays null here; Unity's serializer gives the clone an
                // empty one.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return value;
            }
            var t = value.GetType();
            if (t.IsValueType) return value;
            if (Serialized.IsCollection(t))
                return Serialized.MakeCollection(t, ((IEnumerable)value).Cast<object>().Select(x => Map(x, Serialized.ElementType(t), map)).ToList());
            if (!Serialized.IsSerializableType(t)) return null;
            var copy = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
