// Stand-in for the Unity engine: EngineRuntime, the host-facing runtime (not Unity API): frames, lifetimes, messages, prefabs, input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineRuntime
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static readonly List<string> guiLabels = new List<string>();
        internal static string guiPress;
        internal static string levelToLoad;
        static bool quitSent;

        /// <summary>The root GameObjects of the scene, in creation order.</summary>
        public static List<GameObject> Roots { get { return roots; } }

        /// <summary>Raised each Step after the clock moves and before Update.</summary>
        public static event Action onFrame;

        /// <summary>Called at the end of the frame in which Application.LoadLevel ran, with the level name (or index as text),
        /// after the scene's objects other than DontDestroyOnLoad ones are destroyed.</summary>
        public static Action<string> onLoadLevel;

        /// <summary>Set by Application.Quit; OnApplicationQuit is sent at the end of that frame.</summary>
        public static bool quitRequested;

        /// <summary>Runs one frame: clock, onFrame, Start, Update, coroutines, LateUpdate, destroys.</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            if (onFrame != null) onFrame();
            foreach (Behaviour b in LiveBehaviours())
            {
                if (b.started || !Live(b)) continue;
                b.started = true;
                CallMessage(b, "Start");
            }
            foreach (Behaviour b in LiveBehaviours()) if (b.started && Live(b)) CallMessage(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.lastFrame != Time.frameCount && !c.Waiting) c.Step();
            foreach (Behaviour b in LiveBehaviours()) if (b.started && Live(b)) CallMessage(b, "LateUpdate");
            foreach (KeyValuePair<Object, float> d in pendingDestroys.ToArray())
            {
                if (d.Value > Time.time) continue;
                pendingDestroys.Remove(d);
                DestroyNow(d.Key);
            }
            if (levelToLoad != null) LoadLevel();
            if (quitRequested && !quitSent)
            {
                quitSent = true;
                foreach (Behaviour b in LiveBehaviours()) if (Live(b)) CallMessage(b, "OnApplicationQuit");
            }
            Input.EndFrame();
        }

        static void LoadLevel()
        {
            string level = levelToLoad;
            levelToLoad = null;
            foreach (GameObject go in roots.ToArray()) if (!go.dontDestroy) DestroyNow(go);
            if (onLoadLevel != null) onLoadLevel(level);
        }

        /// <summary>Destroys every object and clears the clock, input, prefabs and GUI state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            foreach (GameObject go in prefabs.Values) DestroyNow(go);
            roots.Clear();
            coroutines.Clear();
            prefabs.Clear();
            pendingDestroys.Clear();
            Resources.placeholders.Clear();
            guiLabels.Clear();
            guiPress = null;
            quitRequested = quitSent = false;
            levelToLoad = null;
            Application.level = 0;
            Time.Reset();
            Input.Reset();
        }

        /// <summary>Makes a GameObject the prefab that Resources.Load(path) returns; it leaves the scene.
        /// A prefab registered before its components are added never runs Awake itself.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            bool was = prefab.activeInHierarchy;
            prefab.transform.parent = null;
            prefab.isTemplate = true;
            roots.Remove(prefab);
            ActivationChanged(prefab, was);
            prefabs[path] = prefab;
        }

        /// <summary>Sets the pointer (mouse button 0) position and state; edges last one frame.</summary>
        public static void SetPointer(Vector3 screenPos, bool down) { Input.SetPointer(screenPos, down); }

        /// <summary>Presses and releases a key: GetKeyUp is true for the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.PressKey(key); }

        /// <summary>Runs every active behaviour's OnGUI once, with the button of this label pressed;
        /// returns whether such a button was drawn.</summary>
        public static bool PressGuiButton(string label)
        {
            guiPress = label;
            try { RunOnGui(); }
            finally { guiPress = null; }
            return guiLabels.Contains(label);
        }

        internal static void AddGuiLabel(string label) { guiLabels.Add(label); }

        static void RunOnGui()
        {
            guiLabels.Clear();
            foreach (Behaviour b in LiveBehaviours()) if (Live(b)) CallMessage(b, "OnGUI");
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static List<Behaviour> LiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject root in roots.ToArray()) CollectBehaviours(root, list);
            return list;
        }

        static void CollectBehaviours(GameObject go, List<Behaviour> list)
        {
            if (!go.activeSelf) return;
            foreach (Component c in go.components) if (c is MonoBehaviour b) list.Add(b);
            foreach (Transform t in go.transform.children.ToArray()) CollectBehaviours(t.gameObject, list);
        }

        internal static void Wake(Behaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            CallMessage(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) SendEnable(b);
        }

        internal static void SendEnable(Behaviour b)
        {
            if (b.enableSent) return;
            b.enableSent = true;
            CallMessage(b, "OnEnable");
        }

        internal static void SendDisable(Behaviour b)
        {
            if (!b.enableSent) return;
            b.enableSent = false;
            CallMessage(b, "OnDisable");
        }

        /// <summary>Sends Awake/OnEnable or OnDisable down the hierarchy after go's activeInHierarchy may have changed.</summary>
        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now) return;
            List<GameObject> objects = new List<GameObject>();
            Collect(go, objects, true);
            foreach (GameObject o in objects)
            {
                foreach (Component c in o.components.ToArray())
                {
                    if (!(c is Behaviour b) || b.destroyed) continue;
                    if (now)
                    {
                        if (!b.awoken) Wake(b);
                        else if (b.enabled) SendEnable(b);
                    }
                    else
                    {
                        SendDisable(b);
                        StopCoroutines(b);
                    }
                }
            }
        }

        /// <summary>The object and its descendants; with activeOnly, none below an inactive child.</summary>
        static void Collect(GameObject go, List<GameObject> list, bool activeOnly)
        {
            list.Add(go);
            foreach (Transform t in go.transform.children.ToArray())
                if (!activeOnly || t.gameObject.activeSelf) Collect(t.gameObject, list, activeOnly);
        }

        static void StopCoroutines(Component owner)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.owner == owner) c.Stop();
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                bool wasActive = go.activeInHierarchy;
                List<GameObject> objects = new List<GameObject>();
                Collect(go, objects, false);
                foreach (GameObject o in objects)
                    foreach (Component c in o.components.ToArray())
                        if (c is Behaviour b && wasActive) SendDisable(b);
                foreach (GameObject o in objects)
                {
                    foreach (Component c in o.components.ToArray())
                    {
                        if (c is Behaviour b && b.awoken) CallMessage(b, "OnDestroy");
                        StopCoroutines(c);
                        c.destroyed = true;
                    }
                    o.destroyed = true;
                }
                Transform parent = go.transform.parent;
                if (parent != null) parent.children.Remove(go.transform);
                else roots.Remove(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    SendDisable(b);
                    if (b.awoken) CallMessage(b, "OnDestroy");
                }
                StopCoroutines(c);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        /// <summary>An instance method by name, public or not, taking zero or one argument.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) { found = m; break; }
                }
            }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a method found by name; a returned IEnumerator runs as a coroutine. Exceptions are logged, as the engine does.</summary>
        internal static void Invoke(Component target, MethodInfo m, object value)
        {
            object result;
            try
            {
                result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : new object[0]);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return;
            }
            if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
        }

        static void CallMessage(Behaviour b, string message)
        {
            if (!(b is MonoBehaviour)) return;
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m != null && m.GetParameters().Length == 0) Invoke(b, m, null);
        }
    }
}
