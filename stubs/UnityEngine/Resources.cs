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

        static Object Load(string path, Type type)
        {
            GameObject prefab;
            if (EngineRuntime.prefabs.TryGetValue(path, out prefab)) return AsType(prefab, type);

            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // Each call builds a new asset from the file. Unity hands back the same loaded object
            // when one path is loaded again.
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
                    return new TextAsset(File.ReadAllText(file + ext)) { name = Path.GetFileName(path) };
                }
            }
            // Unity returns null for a path with no asset. Here an untyped, GameObject, Transform
            // or Sprite load gets blank art from Placeholder, and other types get null.
            return Placeholder(path, type);
        }

        static Object AsType(GameObject go, Type type)
        {
            if (type.IsInstanceOfType(go)) return go;
            return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
        }

        /// <summary>Blank art for a missing GameObject, Transform or Sprite, the same one for each path: an object outside the scene.</summary>
        static Object Placeholder(string path, Type type)
        {
            bool art = type == typeof(Object) || type == typeof(GameObject) || type == typeof(Transform);
            if (!art && type != typeof(Sprite)) return null;
            string key = path + (art ? "|GameObject" : "|Sprite");
            Object made;
            if (!placeholders.TryGetValue(key, out made))
            {
                string name = Path.GetFileName(path);
                if (art)
                {
                    GameObject go = new GameObject(name);
                    go.isTemplate = true;
                    EngineRuntime.roots.Remove(go);
                    made = go;
                }
                else made = new Sprite { name = name };
                Debug.LogWarning("Resources.Load: no asset at '" + path + "', using a blank " + type.Name);
                placeholders[key] = made;
            }
            return made is GameObject g ? AsType(g, type) : made;
        }
    }

    public class TextAsset : Object
    {
        readonly string content;

        internal TextAsset(string text) { content = text; }

        public string text { get { return content; } }
    }

    public class ScriptableObject : Object
    {
        internal static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            return so;
        }
    }
}
