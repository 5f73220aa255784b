// Stand-in for UnityEngine.GameObject (engine): components, active flags, layer, tag, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool selfActive = true, keep;
        Transform tf;

        /// <summary>
        /// These are plain fields here, so any layer number and any tag string are kept; Unity
        /// rejects a layer outside 0 to 31 and a tag not defined in the project.
        /// </summary>
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] types) : this(name, Array.IndexOf(types, typeof(RectTransform)) >= 0)
        {
            foreach (Type t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            tf = rect ? new RectTransform() : new Transform();
            tf.go = this;
            tf.awoken = true;
            components.Add(tf);
            FrameLoop.objects.Add(this);
        }

        public Transform transform { get { return tf; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy { get { return selfActive && !destroyed && (tf.parent == null || tf.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            Wake();
        }

        // Awake / OnEnable / OnDisable of the whole tree after its active state changed
        internal void Wake()
        {
            if (destroyed || FrameLoop.cloning > 0) return;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed) continue;
                if (!c.awoken && activeInHierarchy) { c.awoken = true; FrameLoop.Call(c, "Awake"); }
                if (c is Behaviour b) b.Refresh();
            }
            foreach (Transform child in tf.children.ToArray()) child.gameObject.Wake();
        }

        internal Component AddRaw(Type t)
        {
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddRaw(r.type);
            if (t == typeof(RectTransform))
            {
                if (!(tf is RectTransform)) tf = tf.ToRect();
                return tf;
            }
            Component c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) FrameLoop.behaviours.Add(mb);
            return c;
        }

        public Component AddComponent(Type t)
        {
            Component c = AddRaw(t);
            Wake();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type t)
        {
            foreach (Component c in components) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return Collect<T>(false, false); }
        public T GetComponentInChildren<T>() { T[] a = Collect<T>(true, false); return a.Length > 0 ? a[0] : default(T); }
        public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = tf; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }

        T[] Collect<T>(bool deep, bool inactive)
        {
            var list = new List<T>();
            Gather(list, deep, inactive);
            return list.ToArray();
        }
        void Gather<T>(List<T> list, bool deep, bool inactive)
        {
            if (deep && !inactive && !activeInHierarchy) return;
            foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
            if (deep) foreach (Transform child in tf.children) child.gameObject.Gather(list, true, inactive);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            // A message that no component handles passes silently here, while Unity's default
            // SendMessage logs an error for the missing receiver.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) FrameLoop.Call(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in FrameLoop.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                string p = PathOf(go.tf);
                if (name.StartsWith("/") ? p == name.Substring(1) : p == name || p.EndsWith("/" + name)) return go;
            }
            return null;
        }
        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }
    }
}
