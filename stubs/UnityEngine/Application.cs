// Stands in for UnityEngine.Application: paths, platform and settings the start or a test may set.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8,
        Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17,
        Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26,
        Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34,
        Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41,
        Unknown = 42, Hungarian = 18
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static partial class Application
    {
        static string s_PersistentDataPath;

        /// <summary>Settable here (not in Unity) so that the start or a test can point it at its own folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null) persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; Directory.CreateDirectory(value); }
        }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying => true;
        public static string version { get; set; } = "1.0";
        public static string identifier { get; set; } = "com.example.app";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>The deep link the app was opened with; Host.OpenDeepLink sets it and raises deepLinkActivated.</summary>
        public static string absoluteURL { get; set; } = "";
        public static event Action<string> deepLinkActivated;

        internal static void RaiseDeepLink(string url)
        {
            absoluteURL = url;
            deepLinkActivated?.Invoke(url);
        }

        // The system opens the URL whatever the app's logger is set to: it is written out and kept in Host.OpenedURLs.
        public static void OpenURL(string url) { Host.OpenedURLs.Add(url); Console.Out.WriteLine("Application.OpenURL: " + url); }
        public static void Quit() => Quit(0);
        public static void Quit(int exitCode)
        {
            Debug.Log("Application.Quit");
            Host.SendToAll("OnApplicationQuit");
            Host.QuitRequested = true;
        }
    }
}
