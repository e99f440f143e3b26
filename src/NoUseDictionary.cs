/*
 * A serializable Dictionary subclass with an inspector-hidden flag; its constructor serves
 * ISerializable deserialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public class NoUseDictionary<TKey, TValue>:Dictionary<TKey,TValue>
{
    [HideInInspector]
    public bool hi;


    private NoUseDictionary(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
