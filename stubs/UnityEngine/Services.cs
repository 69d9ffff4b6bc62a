// Stand-in for Unity (part: plain services - Time, Input, Application, Screen, PlayerPrefs, Debug,
// WWW, SystemInfo, Resources). Not the real engine: deterministic, in-memory versions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 1f / 30f;
        internal static double s_time, s_unscaled;
        static float s_delta;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = Step;
        public static int frameCount { get; private set; }
        public static float deltaTime => s_delta;
        public static float unscaledDeltaTime => frameCount == 0 ? 0f : Step;
        public static float smoothDeltaTime => s_delta;
        public static float fixedTime => (float)s_time;
        public static float time => (float)s_time;
        public static float unscaledTime => (float)s_unscaled;
        public static float timeSinceLevelLoad => (float)(s_time - s_levelLoad);
        // Game-time based (deterministic): advances by 1/30 s per host frame, regardless of wall time.
        public static float realtimeSinceStartup => (float)s_unscaled;
        internal static double s_levelLoad;
        internal static void Advance()
        {
            frameCount++;
            s_delta = Step * timeScale;
            s_time += s_delta;
            s_unscaled += Step;
        }
        internal static void Reset() { s_time = s_unscaled = s_levelLoad = 0; s_delta = 0; frameCount = 0; timeScale = 1f; fixedDeltaTime = Step; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
        public Vector2 rawPosition;
        public Touch(int fingerId, TouchPhase phase, Vector2 position, Vector2 deltaPosition)
        {
            this.fingerId = fingerId; this.phase = phase; this.position = position; this.deltaPosition = deltaPosition;
            deltaTime = Time.Step; tapCount = 1; rawPosition = position;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    // No gyro device here: enabled stays false whatever is assigned.
    public class Gyroscope
    {
        public bool enabled { get => false; set { } }
        public Vector3 rotationRate => Vector3.zero;
        public Vector3 rotationRateUnbiased => Vector3.zero;
        public Vector3 gravity => new Vector3(0, -1, 0);
        public Vector3 userAcceleration => Vector3.zero;
        public Quaternion attitude => Quaternion.identity;
        public float updateInterval { get; set; } = 0.0167f;
    }

    public static class Input
    {
        static Touch[] s_touches = new Touch[0];
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_pending = new HashSet<KeyCode>();
        static readonly Gyroscope s_gyro = new Gyroscope();

        public static Touch[] touches => (Touch[])s_touches.Clone();
        public static int touchCount => s_touches.Length;
        public static Touch GetTouch(int index) => s_touches[index];
        public static Gyroscope gyro => s_gyro;
        public static bool touchSupported => true;
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 acceleration => new Vector3(0, 0, -1);
        public static Vector3 mousePosition => s_touches.Length > 0 ? (Vector3)s_touches[0].position : Vector3.zero;
        public static bool GetMouseButton(int b) => b == 0 && s_touches.Length > 0 && s_touches[0].phase != TouchPhase.Ended && s_touches[0].phase != TouchPhase.Canceled;
        public static bool GetMouseButtonDown(int b) => b == 0 && s_touches.Length > 0 && s_touches[0].phase == TouchPhase.Began;
        public static bool GetMouseButtonUp(int b) => b == 0 && s_touches.Length > 0 && s_touches[0].phase == TouchPhase.Ended;
        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
        public static bool GetKey(KeyCode key) => s_down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;

        // Host side: touches stay until changed; a pressed key is down during the next Frame only.
        public static void SetTouches(params Touch[] touches) => s_touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        public static void PressKey(KeyCode key) => s_pending.Add(key);
        internal static void BeginFrame() { s_down.Clear(); s_down.UnionWith(s_pending); s_pending.Clear(); }
        internal static void EndFrame() => s_down.Clear();
        internal static void Reset() { s_touches = new Touch[0]; s_down.Clear(); s_pending.Clear(); }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11, IPhonePlayer = 8, LinuxPlayer = 13 }
    public enum SystemLanguage { English = 10, Russian = 30, Unknown = 42 }

    public static class Application
    {
        public static readonly List<string> OpenedUrls = new List<string>();
        internal static bool s_quit;
        public static int targetFrameRate { get; set; } = -1;
        public static string identifier => "com.snake.numbers";
        public static string productName => "Snake";
        public static string companyName => "Snake";
        public static string version => "1.0";
        public static string unityVersion => "2018.4.0f1";
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isMobilePlatform => true;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static string persistentDataPath => System.IO.Path.GetTempPath();
        public static void Quit() { s_quit = true; Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { OpenedUrls.Add(url); Console.WriteLine("OpenURL: " + url); }
        internal static void Reset() { s_quit = false; OpenedUrls.Clear(); targetFrameRate = -1; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 420f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        internal static void Reset() { width = 1080; height = 1920; dpi = 420f; sleepTimeout = SleepTimeout.SystemSetting; }
    }

    // In memory only.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => s[key] = value;
        public static void SetFloat(string key, float value) => s[key] = value;
        public static void SetString(string key, string value) => s[key] = value ?? "";
        public static int GetInt(string key, int defaultValue = 0) => s.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => s.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => s.TryGetValue(key, out var v) && v is string t ? t : defaultValue;
        public static bool HasKey(string key) => s.ContainsKey(key);
        public static void DeleteKey(string key) => s.Remove(key);
        public static void DeleteAll() => s.Clear();
        public static void Save() { }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        static void Out(object m) { if (EngineHost.LogToConsole) Console.WriteLine(m?.ToString() ?? "Null"); }
        static void Err(string prefix, object m) { Console.Error.WriteLine(prefix + (m?.ToString() ?? "Null")); }
        public static void Log(object message) => Out(message);
        public static void Log(object message, Object context) => Out(message);
        public static void LogFormat(string format, params object[] args) => Out(string.Format(format, args));
        public static void LogWarning(object message) => Out("Warning: " + message);
        public static void LogWarning(object message, Object context) => Out("Warning: " + message);
        public static void LogWarningFormat(string format, params object[] args) => Out("Warning: " + string.Format(format, args));
        public static void LogError(object message) => Err("Error: ", message);
        public static void LogError(object message, Object context) => Err("Error: ", message);
        public static void LogErrorFormat(string format, params object[] args) => Err("Error: ", string.Format(format, args));
        public static void LogErrorFormat(Object context, string format, params object[] args) => Err("Error: ", string.Format(format, args));
        public static void LogException(Exception exception) => Err("Exception: ", exception);
        public static void LogException(Exception exception, Object context) => Err("Exception: ", exception);
        public static void Assert(bool condition) { if (!condition) Err("Assertion failed", ""); }
        public static void Assert(bool condition, object message) { if (!condition) Err("Assertion failed: ", message); }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
    }

    public class WWW
    {
        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
        public static string UnEscapeURL(string s) => System.Net.WebUtility.UrlDecode(s);
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "console-host-device";
        public static string deviceModel => "Console Host";
        public static string deviceName => "console";
        public static string operatingSystem => "Android OS 9";
        public static int systemMemorySize => 4096;
        public static bool supportsGyroscope => false;
    }

    public static class Resources
    {
        // Assets (prefabs and their parts, plain assets) and scene objects, active or not.
        public static Object[] FindObjectsOfTypeAll(Type type) => new List<Object>(Engine.FindAll(type)).ToArray();
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var l = new List<T>();
            foreach (var o in Engine.FindAll(typeof(T))) l.Add((T)o);
            return l.ToArray();
        }
        public static void UnloadUnusedAssets() { }
    }
}
