// Stand-in for UnityEngine.Object (engine): names, null truth once destroyed, Instantiate, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName;

        public virtual string name { get { return objName; } set { objName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && IsNull(this); }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static Object Instantiate(Object original) { return Clone(original, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, tf => { tf.position = position; tf.rotation = rotation; });
        }

        static Transform TransformOf(Object o)
        {
            if (o is GameObject go) return go.transform;
            if (o is Component c) return c.transform;
            return null;
        }

        // the tree is built and its fields copied first; Awake/OnEnable run after, as it is placed
        static Object Clone(Object original, Action<Transform> place)
        {
            GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
            if (src == null) return (Object)original.MemberwiseClone();
            var map = new Dictionary<Object, Object>();
            FrameLoop.cloning++;
            GameObject root;
            try
            {
                root = CloneTree(src, map);
                root.name = src.name + "(Clone)";
                foreach (var kv in map)
                    if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
                if (place != null) place(root.transform);
            }
            finally { FrameLoop.cloning--; }
            root.Wake();
            return original is Component ? map[original] : root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform);
            go.selfActive = src.activeSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            Transform t = src.transform, ct = go.transform;
            ct.localPosition = t.localPosition; ct.localRotation = t.localRotation; ct.localScale = t.localScale;
            if (t is RectTransform rt) ((RectTransform)ct).sizeDelta = rt.sizeDelta;
            foreach (Component c in src.components)
                if (!(c is Transform)) map[c] = go.AddRaw(c.GetType());
            foreach (Transform child in t.children)
                CloneTree(child.gameObject, map).transform.SetParent(ct, false);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied, including private fields without SerializeField.
            // Unity's Instantiate copies only serialized fields and leaves the others at their
            // defaults.
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), map, 0));
            if (from is Behaviour b) ((Behaviour)to).enabledSelf = b.enabled;
        }

        // references into the tree point at the clones; arrays, lists and [Serializable] classes are copied (7 levels, as the engine)
        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v == null || depth > 7) return v;
            Type t = v.GetType();
            if (v is Array a)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (v is IList l && t.IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in l) n.Add(Remap(e, map, depth + 1));
                return n;
            }
            if (!t.IsClass || !t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly) return v;
            object c = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            for (; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(c, Remap(f.GetValue(v), map, depth + 1));
            return c;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) FrameLoop.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            Transform tf = TransformOf(target);
            // The root is kept even when the target sits below it; Unity applies DontDestroyOnLoad
            // only to root objects and warns otherwise.
            if (tf != null) tf.root.gameObject.keep = true;
        }
    }
}
