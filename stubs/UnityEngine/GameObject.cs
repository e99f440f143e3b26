// Stand-in for the Unity engine: GameObject (components, activation, messages).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy;
        internal bool isTemplate;
        bool active = true;
        Transform trans;

        /// <summary>
        /// Any string is accepted as a tag here; Unity rejects a tag that is not defined in its tag
        /// list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) : this(name, new Transform()) { }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            trans = transform;
            trans.gameObject = this;
            components.Add(trans);
            EngineRuntime.roots.Add(this);
        }

        public Transform transform { get { return trans; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = trans; t != null; t = t.parent)
                {
                    if (!t.gameObject.active || t.gameObject.destroyed) return false;
                    if (t.parent == null && t.gameObject.isTemplate) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            EngineRuntime.ActivationChanged(this, was);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type)) return type.IsInstanceOfType(trans) ? trans : ReplaceTransform(type);
            // Nothing here stops a second component of a type marked DisallowMultipleComponent,
            // which Unity refuses to add.
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy) EngineRuntime.Wake(b);
            return c;
        }

        /// <summary>Puts a RectTransform in place of the plain Transform, as the engine does for UI objects.</summary>
        Transform ReplaceTransform(Type type)
        {
            Transform old = trans;
            Transform t = (Transform)Activator.CreateInstance(type, true);
            t.gameObject = this;
            t.pos = old.pos;
            t.rot = old.rot;
            t.scale = old.scale;
            t.children.AddRange(old.children);
            foreach (Transform child in t.children) child.parentT = t;
            t.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = t;
            components[components.IndexOf(old)] = t;
            old.destroyed = true;
            trans = t;
            return t;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() { return Convert<T>(GetComponents(typeof(T))); }

        public Component[] GetComponents(Type type)
        {
            return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            Component[] all = GetComponentsInChildren(typeof(T), false);
            return all.Length > 0 ? (T)(object)all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Convert<T>(GetComponentsInChildren(typeof(T), includeInactive));
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Collect(this, type, includeInactive, found);
            return found.ToArray();
        }

        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.active) return;
            found.AddRange(go.GetComponents(type));
            foreach (Transform child in go.trans.children.ToArray()) Collect(child.gameObject, type, includeInactive, found);
        }

        static T[] Convert<T>(Component[] cs)
        {
            T[] result = new T[cs.Length];
            for (int i = 0; i < cs.Length; i++) result[i] = (T)(object)cs[i];
            return result;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static bool Deliver(GameObject go, string methodName, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool found = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = EngineRuntime.FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                found = true;
                EngineRuntime.Invoke(c, m, value);
            }
            return found;
        }
    }
}
