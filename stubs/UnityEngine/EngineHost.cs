// Stand-in for what the engine's player does around the game (engine): steps frames, clicks, Escape, quit, reset.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameTime = 0.05f;
        // the engine's fixed physics step in game seconds; 0 (the default here) runs one physics step each frame
        public static float PhysicsStep;
        public static string PrefsPath;
        public static string LastSceneLoaded;
        public static event Action<string> SceneLoaded;
        internal static event Action FrameEnded;
        internal static bool escape;
        static AsyncOperation loading;

        public static IEnumerable<GameObject> Roots
        {
            get { return FrameLoop.objects.FindAll(go => !go.destroyed && go.transform.parent == null); }
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                FrameLoop.Frame();
                if (loading != null) FinishLoad();
                if (FrameEnded != null) FrameEnded();
            }
        }

        public static void Wait(float seconds)
        {
            float end = Time.unscaledTime + seconds - 1e-4f;
            while (Time.unscaledTime < end) Step();
        }

        public static void Click(GameObject go)
        {
            if (!go.activeInHierarchy) { Step(); return; }
            // a tap: the finger is down for one frame
            var data = new PointerEventData();
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            Step();
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            Step();
        }

        // a finger kept on go: PointerDown now, PointerUp at Release, frames run in between
        public static void Press(GameObject go)
        {
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData()));
            Step();
        }

        public static void Release(GameObject go)
        {
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData()));
            Step();
        }

        // like the event system: the handlers on the object, or on its nearest ancestor that has one (enabled ones only)
        static void Send<T>(GameObject go, Action<T> call) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                T[] hs = t.gameObject.GetComponents<T>();
                if (hs.Length == 0) continue;
                foreach (T h in hs) if (!(h is Behaviour b) || b.isActiveAndEnabled) call(h);
                return;
            }
        }

        public static void PressEscape()
        {
            escape = true;
            try { Step(); } finally { escape = false; }
        }

        public static void Quit()
        {
            foreach (GameObject go in FrameLoop.objects.ToArray())
                foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) FrameLoop.Call(c, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        public static void Reset()
        {
            FrameLoop.Clear();
            FrameEnded = null;
            SceneLoaded = null;
            LastSceneLoaded = null;
            loading = null;
            escape = false;
            PhysicsStep = 0;
            Time.Reset();
            Random.rng = new System.Random(0);
            PlayerPrefs.Clear();
        }

        internal static AsyncOperation LoadScene(string name)
        {
            loading = new AsyncOperation { scene = name };
            return loading;
        }

        // end of the frame of a scene load: objects not kept go, the host builds the new scene
        static void FinishLoad()
        {
            AsyncOperation op = loading;
            loading = null;
            foreach (GameObject go in FrameLoop.objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keep) FrameLoop.DestroyNow(go);
            Time.levelStart = Time.time;
            LastSceneLoaded = op.scene;
            op.isDone = true;
            if (SceneLoaded != null) SceneLoaded(op.scene);
        }
    }
}
