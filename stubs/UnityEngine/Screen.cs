// Stand-in for UnityEngine.Screen, SleepTimeout and SystemInfo: a fixed 1920x1080 screen that the start or a test may change.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; } = 160f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        static Rect? fixedSafeArea;

        // The whole screen unless a test sets a smaller area.
        public static Rect safeArea
        {
            get => fixedSafeArea ?? new Rect(0, 0, width, height);
            set => fixedSafeArea = value;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope { get; set; }
    }
}
