// Stand-in for the Unity engine: Resources.Load from registered prefabs, files under Resources/, or blank art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".json", ".bytes" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            GameObject prefab;
            if (EngineRuntime.prefabs.TryGetValue(path, out prefab)) return AsType(prefab, type);

            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(ScriptableObject).IsAssignableFrom(type) && File.Exists(file + ".json"))
            {
                ScriptableObject asset = ScriptableObject.CreateInstance(type);
                asset.name = Path.GetFileName(path);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file + ".json"), asset);
                return asset;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in textExtensions)
                {
                    if (!File.Exists(file + ext)) continue;
                    byte[] bytes = File.ReadAllBytes(file + ext);
                    return new TextAsset(bytes) { name = Path.GetFileName(path) };
                }
            }
            return Placeholder(path, type);
        }

        static Object AsType(GameObject go, Type type)
        {
            if (type.IsInstanceOfType(go)) return go;
            return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
        }

        /// <summary>Blank art for a missing GameObject, Transform or Sprite; the same one for each path.</summary>
        static Object Placeholder(string path, Type type)
        {
            string key = path + "|" + (type == typeof(Transform) || type == typeof(Object) ? typeof(GameObject) : type).Name;
            Object found;
            if (placeholders.TryGetValue(key, out found)) return AsType(found as GameObject, type) ?? found;
            string name = Path.GetFileName(path);
            Object made = null;
            if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(Transform))
            {
                GameObject go = new GameObject(name);
                EngineRuntime.RegisterPrefab("\0placeholder/" + path, go);
                made = go;
            }
            else if (type == typeof(Sprite)) made = new Sprite { name = name };
            if (made == null) return null;
            Debug.LogWarning("Resources.Load: no asset at '" + path + "', using a blank " + type.Name);
            placeholders[key] = made;
            return made is GameObject g ? AsType(g, type) : made;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] data) { this.data = data; }

        public string text { get { return new StreamReader(new MemoryStream(data), System.Text.Encoding.UTF8, true).ReadToEnd(); } }
        public byte[] bytes { get { return data; } }

        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            return so;
        }
    }
}
