/*
 * Wrappers that let Unity's serializer store a List or a Dictionary. The list is held as a
 * serialized field. The dictionary is flattened into parallel key and value lists before
 * serialization and rebuilt from them afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// List 序列化类
/// </summary>
/// <typeparam name="T"></typeparam>
[Serializable]
public class Serialization<T>
{
    [SerializeField]
    List<T> target;
    public List<T> ToList() { return target; }

    public Serialization(List<T> target)
    {
        this.target = target;
    }
}

/// <summary>
/// Dictionary 序列化类
/// </summary>
/// <typeparam name="TKey"></typeparam>
/// <typeparam name="TValue"></typeparam>
[Serializable]
public class Serialization<TKey, TValue> : ISerializationCallbackReceiver
{
    [SerializeField]
    List<TKey> keys;
    [SerializeField]
    List<TValue> values;
    Dictionary<TKey, TValue> target;
    public Dictionary<TKey, TValue> ToDictionary() { return target; }

    public Serialization(Dictionary<TKey, TValue> target)
    {
        this.target = target;
    }

    public void OnBeforeSerialize()
    {
        // Keys and Values enumerate in matching order, so index i of each list forms one pair;
        // target must be non-null here.
        keys = new List<TKey>(target.Keys);
        values = new List<TValue>(target.Values);
    }

    public void OnAfterDeserialize()
    {
        var count = Math.Min(keys.Count, values.Count);
        target = new Dictionary<TKey, TValue>(count);
        for (var i = 0; i < count; ++i)
        {
            target.Add(keys[i], values[i]);
        }
    }
}
