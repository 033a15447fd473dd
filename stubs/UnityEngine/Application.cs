// Stand-in for Unity's Application, Debug, Time, Screen, Input and PlayerPrefs (UnityEngine), with their enums.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
    public enum SystemLanguage { English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23, Portuguese = 28, Russian = 30, Spanish = 34, Chinese = 6, Unknown = 42 }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        /// <summary>
        /// These values are fixed here: the platform is always Android, and isEditor,
        /// isMobilePlatform and isFocused never change, while Unity reports the device the player
        /// really runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isMobilePlatform => true;
        public static bool isPlaying => true;
        public static bool isFocused => true;
        public static bool runInBackground { get; set; }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static string version { get; set; } = "1.0";
        public static string unityVersion => "5.6.0f3";
        public static string identifier => "com.game.standin";
        public static string bundleIdentifier => identifier;
        public static string productName => "Game";
        public static string companyName => "";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath { get { string p = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent"); Directory.CreateDirectory(p); return p; } }
        public static string temporaryCachePath { get { string p = Path.Combine(Path.GetTempPath(), "unity-standin", "cache"); Directory.CreateDirectory(p); return p; } }

        // Stand-in state: set by Quit, and the last URL given to OpenURL.
        public static bool isQuitRequested { get; private set; }
        public static string lastOpenedURL { get; private set; }

        /// <summary>
        /// The process keeps running: Quit only sets isQuitRequested and sends OnApplicationQuit,
        /// whereas Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            isQuitRequested = true;
            Engine.SendToAll("OnApplicationQuit");
        }
        /// <summary>
        /// Nothing is opened; the URL is only stored in lastOpenedURL and printed, while Unity
        /// hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Console.WriteLine("[OpenURL] " + url);
        }

        internal static void Reset()
        {
            isQuitRequested = false;
            logMessageReceived = null;
            logMessageReceivedThreaded = null;
            lastOpenedURL = null;
            targetFrameRate = -1;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }
    }

    public static partial class Debug
    {
        [ThreadStatic] static bool inHandler;
        public static bool isDebugBuild => true;

        public static void Log(object message) => Write(LogType.Log, message);
        /// <summary>
        /// The context argument of these overloads is ignored here; in Unity it picks the object
        /// the editor highlights when the message is selected.
        /// </summary>
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => LogException(exception, null);
        public static void LogException(Exception exception, Object context)
        {
            string condition = exception.GetType().Name + ": " + exception.Message;
            Console.Error.WriteLine(condition + Environment.NewLine + exception.StackTrace);
            Raise(condition, (exception.StackTrace ?? "") + Environment.NewLine, LogType.Exception);
        }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        /// <summary>
        /// DrawLine, DrawRay and Break do nothing here; in Unity they draw in the Scene view or
        /// pause the editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void Break() { }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log) Console.WriteLine(text);
            else if (type == LogType.Warning) Console.WriteLine("Warning: " + text);
            else Console.Error.WriteLine("Error: " + text);
            Raise(text, new StackTrace(2, true).ToString(), type);
        }

        static void Raise(string condition, string stack, LogType type)
        {
            if (inHandler) return;
            inHandler = true;
            try { Application.RaiseLog(condition, stack, type); }
            catch (Exception ex) { Console.Error.WriteLine("Exception in log handler: " + ex); }
            finally { inHandler = false; }
        }
    }

    public static partial class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double now, unscaledNow;
        public static float time => (float)now;
        public static double timeAsDouble => now;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime => (float)unscaledNow;
        /// <summary>
        /// smoothDeltaTime is not smoothed and equals deltaTime, and timeSinceLevelLoad and
        /// fixedTime read the same clock as time, so none resets on a scene load; that clock moves
        /// only through Advance, not with real time.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float timeSinceLevelLoad => (float)now;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime => (float)now;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledNow += dt;
            deltaTime = dt * timeScale;
            now += deltaTime;
            frameCount++;
        }
        internal static void Reset()
        {
            now = unscaledNow = 0; deltaTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1f;
            clock.Restart();
        }
    }

    public static partial class Screen
    {
        /// <summary>
        /// Width and height are settable and only start at 1024 by 768, and SetResolution just
        /// stores the values, whereas Unity's width and height are read-only and follow the real
        /// window.
        /// </summary>
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
        public static float dpi { get; set; } = 264f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool fullScreen { get; set; } = true;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static partial class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration => Vector3.zero;
        static Touch[] pendingTouches = new Touch[0], current = new Touch[0];
        public static Touch[] touches => (Touch[])current.Clone();
        public static int touchCount => current.Length;
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool touchSupported => true;
        public static bool anyKey => down.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(string name) => down.Any(k => k.ToString().Equals(name, StringComparison.OrdinalIgnoreCase));
        /// <summary>
        /// A key counts as held only in the one frame after Press, since EndFrame clears it, so
        /// GetKey matches GetKeyDown here; in Unity GetKey stays true while the key is held.
        /// GetKeyUp, mouse buttons, virtual buttons and axes always give false or 0.
        /// </summary>
        public static bool GetKey(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetButtonDown(string name) => false;
        public static float GetAxis(string name) => 0f;

        internal static void Press(KeyCode key) => pending.Add(key);
        internal static void Feed(Touch[] fed) => pendingTouches = fed;
        internal static void BeginFrame() { down.Clear(); down.UnionWith(pending); pending.Clear(); current = pendingTouches; pendingTouches = new Touch[0]; }
        internal static void EndFrame() { down.Clear(); current = new Touch[0]; }
        internal static void Reset() { pending.Clear(); down.Clear(); pendingTouches = current = new Touch[0]; mousePosition = Vector3.zero; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279,
        PageUp = 280, PageDown = 281, F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    // Kept in memory; written to Engine.PrefsPath (JSON) on every change when that is set.
    public static partial class PlayerPrefs
    {
        class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, float> floats { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
        static Store store = new Store();
        static string loadedFrom;
        static readonly object gate = new object();

        static Store S
        {
            get
            {
                if (Engine.PrefsPath != loadedFrom)
                {
                    loadedFrom = Engine.PrefsPath;
                    store = new Store();
                    if (loadedFrom != null && File.Exists(loadedFrom))
                        try { store = JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) ?? new Store(); } catch (Exception) { store = new Store(); }
                }
                return store;
            }
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { lock (gate) return S.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) { lock (gate) return S.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { lock (gate) return S.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static bool HasKey(string key) { lock (gate) return S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key); }

        public static void SetInt(string key, int value) { lock (gate) { Remove(key); S.ints[key] = value; Save(); } }
        public static void SetFloat(string key, float value) { lock (gate) { Remove(key); S.floats[key] = value; Save(); } }
        public static void SetString(string key, string value) { lock (gate) { Remove(key); S.strings[key] = value ?? ""; Save(); } }
        public static void DeleteKey(string key) { lock (gate) { Remove(key); Save(); } }
        public static void DeleteAll() { lock (gate) { S.ints.Clear(); S.floats.Clear(); S.strings.Clear(); Save(); } }
        static void Remove(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }

        public static void Save()
        {
            lock (gate)
            {
                if (Engine.PrefsPath == null) return;
                string dir = Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsPath));
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                File.WriteAllText(Engine.PrefsPath, JsonSerializer.Serialize(S, new JsonSerializerOptions { WriteIndented = true }));
            }
        }

        internal static void ResetMemory() { lock (gate) { store = new Store(); loadedFrom = Engine.PrefsPath; } }
    }
}
