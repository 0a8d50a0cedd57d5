// Stand-in for UnityEngine.Application, Debug, Screen and SystemInfo: a desktop player (not the editor, not a
// phone), the log printed to the console, a fixed screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        static string persistentPath;

        /// <summary>A desktop player; a test may set another platform for its own case.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isEditor { get; set; }
        public static bool isPlaying { get { return true; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android; } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
        /// <summary>A folder under the working directory; tests point it at a temp folder.</summary>
        public static string persistentDataPath
        {
            get { return persistentPath ?? Path.Combine(Directory.GetCurrentDirectory(), "persistent"); }
            set { persistentPath = value; PlayerPrefs.Reload(); }
        }
        /// <summary>
        /// This is a fixed value, unlike Unity, which gives the version set in the project's player
        /// settings.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static string productName { get { return "Game"; } }
        public static string identifier { get { return "com.game.runner"; } }
        public static string bundleIdentifier { get { return identifier; } }
        /// <summary>
        /// This is a fixed value, unlike Unity, which reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.Chinese; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// The network is never reachable in this stub, unlike Unity, which reports the device's
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
        public static readonly List<string> openedUrls = new List<string>();
        /// <summary>
        /// The address is only recorded and logged, unlike Unity, which opens it in the system's
        /// browser or handler.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("[OpenURL] " + url); }
        /// <summary>
        /// This only logs, unlike Unity, whose player exits here.
        /// </summary>
        public static void Quit() { Debug.Log("[Application] Quit"); }

        [Obsolete] public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
        [Obsolete] public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        [Obsolete] public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
        [Obsolete] public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        [Obsolete] public static AsyncOperation LoadLevelAsync(int index) { return SceneManagement.SceneManager.LoadSceneAsync(index); }
        [Obsolete] public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
    }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Debug
    {
        /// <summary>Every line logged, so a test can read what the game reported.</summary>
        public static readonly List<string> lines = new List<string>();
        /// <summary>
        /// This is always true here, unlike Unity, where it holds only in the editor and in
        /// development builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        static void Write(string kind, object message)
        {
            string line = kind + (message == null ? "Null" : message.ToString());
            lines.Add(line);
            // Unity keeps no such list. Here the oldest 1000 lines are dropped once more than 5000
            // are held, so the 5001st line leaves 4001.
            if (lines.Count > 5000) lines.RemoveRange(0, 1000);
            Console.WriteLine(line);
        }
        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
        public static void LogException(Exception exception, Object context) { Write("Exception: ", exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
        public static void Break() { }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get { return 160f; } }
        public static bool fullScreen { get; set; } = true;
        public static int sleepTimeout { get; set; }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    /// <summary>
    /// These are fixed values, unlike Unity, which reports the real hardware and device.
    /// </summary>
    public static class SystemInfo
    {
        public static bool supportsImageEffects { get { return true; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static int systemMemorySize { get { return 4096; } }
        public static string deviceUniqueIdentifier { get { return "standin-device"; } }
        public static string deviceModel { get { return "desktop"; } }
        public static string deviceName { get { return "desktop"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }
}
