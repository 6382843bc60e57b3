// Stands in for UnityEngine.Time: a fixed step per frame, advanced by the Host loop.
namespace UnityEngine
{
    public static partial class Time
    {
        static float s_TimeScale = 1f;

        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Here realtimeSinceStartup advances only by the frame steps, unlike Unity's, which
        /// follows the real clock even within a frame.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }
        public static float deltaTime => Host.FrameStep * s_TimeScale;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => s_TimeScale; set => s_TimeScale = value < 0f ? 0f : value; }

        internal static void Advance(float step)
        {
            time += step * s_TimeScale;
            unscaledTime += step;
            frameCount++;
        }

        internal static void Reset()
        {
            time = 0f;
            unscaledTime = 0f;
            frameCount = 0;
            s_TimeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
