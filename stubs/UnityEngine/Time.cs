// Stand-in for UnityEngine.Time (engine): a fixed step per frame (EngineHost.FrameTime) times timeScale.
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        internal static float levelStart;

        public static float timeScale { get { return scale; } set { scale = value; } }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - levelStart; } }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = EngineHost.FrameTime;
            deltaTime = EngineHost.FrameTime * scale;
            // rounded up where float rounding would make a frame shorter than the step, so two 0.05 s frames reach 0.1 s
            float next = unscaledTime + unscaledDeltaTime;
            unscaledTime = next - unscaledTime < unscaledDeltaTime ? System.MathF.BitIncrement(next) : next;
            time += deltaTime;
        }

        internal static void Reset()
        {
            scale = 1; time = unscaledTime = deltaTime = unscaledDeltaTime = levelStart = 0;
            frameCount = 0;
        }
    }
}
