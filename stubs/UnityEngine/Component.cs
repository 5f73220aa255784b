// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (engine): owner object, enabled, coroutines.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        /// <summary>
        /// A tag that is not defined just gives false here. The engine logs an error for it.
        /// </summary>
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true, live;

        public bool enabled
        {
            get { return enabledSelf; }
            set { if (enabledSelf == value) return; enabledSelf = value; if (go != null) go.Wake(); }
        }
        public bool isActiveAndEnabled { get { return live; } }

        // OnEnable / OnDisable when enabled && activeInHierarchy changes
        internal void Refresh()
        {
            bool want = enabledSelf && !destroyed && go.activeInHierarchy;
            if (want == live) return;
            live = want;
            FrameLoop.Call(this, want ? "OnEnable" : "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return FrameLoop.StartRoutine(this, routine); }
        public void StopAllCoroutines() { FrameLoop.StopRoutines(this); }
    }
}
