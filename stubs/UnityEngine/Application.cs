// Stand-in for UnityEngine.Application, Screen, Input, Handheld, AsyncOperation and WWW (engine): Android, no scenes, no network.
namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Jumps from 0.9 straight to 1, unlike Unity, where progress climbs from 0 while the scene
        /// loads.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0.9f; } }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

        public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.LoadScene(name); }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && EngineHost.escape; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        /// <summary>
        /// Returns an empty Touch for any index, unlike Unity, which throws when the index is out
        /// of range.
        /// </summary>
        public static Touch GetTouch(int index) { return new Touch(); }
        public static bool multiTouchEnabled;
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { }
    }

    // there is no network: every download has failed at once
    public class WWW
    {
        public string error = "no network";
        public bool isDone = true;
        public float progress;
        public WWW(string url) { }
    }
}
