// Stand-in for the Unity engine: Instantiate's copy of a hierarchy and its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Object Clone(Object original)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, original.GetType(), new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyObjects(source, null, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), map);
            EngineRuntime.ActivationChanged(root, false);
            return map[original];
        }

        /// <summary>Creates the clone objects and their components, without engine messages yet.</summary>
        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            Transform st = source.transform;
            Transform t = (Transform)Activator.CreateInstance(st.GetType(), true);
            GameObject go = new GameObject(source.name, t);
            go.tag = source.tag;
            if (!source.activeSelf) go.SetActive(false);
            if (parent != null)
            {
                EngineRuntime.roots.Remove(go);
                t.parentT = parent;
                parent.children.Add(t);
            }
            t.pos = st.pos;
            t.rot = st.rot;
            t.scale = st.scale;
            map[source] = go;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children) CopyObjects(child.gameObject, t, map);
            return go;
        }

        static readonly HashSet<Type> engineBases = new HashSet<Type>
        {
            typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform)
        };

        /// <summary>Copies the fields of the script and data classes, pointing references inside the original at the clones.</summary>
        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && !engineBases.Contains(t); t = t.BaseType)
            {
                // Every instance field is copied, private and non-serialized ones too, and a field
                // holding a plain class object leaves both copies sharing that object; Unity's
                // Instantiate copies only serialized fields and gives serializable class fields
                // their own copies.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object target;
            if (value is Object o) return map.TryGetValue(o, out target) ? target : value;
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                if (array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
