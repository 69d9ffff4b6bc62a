// Stand-in for Unity (part: plain services - Time, Input, Application, Screen, PlayerPrefs, Debug,
// WWW, Resources). Not the real engine: deterministic, in-memory versions; PlayerPrefs kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 1f / 30f;
        internal static double s_time, s_unscaled;
        static float s_delta;
        public static int frameCount { get; private set; }
        public static float deltaTime => s_delta;
        public static float time => (float)s_time;
        // Game-time based (deterministic): advances by 1/30 s per host frame, regardless of wall time.
        public static float realtimeSinceStartup => (float)s_unscaled;
        /// <summary>
        /// Every frame has the same deltaTime of 1/30 s whatever the wall time, whereas Unity
        /// measures the real frame time; time and realtimeSinceStartup advance together, with no
        /// time scale between them.
        /// </summary>
        internal static void Advance()
        {
            frameCount++;
            s_delta = Step;
            s_time += s_delta;
            s_unscaled += Step;
        }
        internal static void Reset() { s_time = s_unscaled = 0; s_delta = 0; frameCount = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    // No gyro device here: enabled stays false whatever is assigned.
    public class Gyroscope
    {
        public bool enabled { get => false; set { } }
        public Vector3 rotationRate => Vector3.zero;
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
        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);

        // Host side: touches stay until changed; a pressed key is down during the next Frame only.
        public static void SetTouches(params Touch[] touches) => s_touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        public static void PressKey(KeyCode key) => s_pending.Add(key);
        internal static void BeginFrame() { s_down.Clear(); s_down.UnionWith(s_pending); s_pending.Clear(); }
        internal static void EndFrame() => s_down.Clear();
        internal static void Reset() { s_touches = new Touch[0]; s_down.Clear(); s_pending.Clear(); }
    }

    public static class Application
    {
        public static readonly List<string> OpenedUrls = new List<string>();
        internal static bool s_quit;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// The identifier is a fixed string here; Unity returns the one set in the player settings.
        /// </summary>
        public static string identifier => "com.snake.numbers";
        /// <summary>
        /// Quit only sets the flag the host reads as EngineHost.QuitRequested and logs it, and the
        /// program keeps running, unlike a Unity player, which closes.
        /// </summary>
        public static void Quit() { s_quit = true; Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { OpenedUrls.Add(url); Console.WriteLine("OpenURL: " + url); }
        internal static void Reset() { s_quit = false; OpenedUrls.Clear(); targetFrameRate = -1; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// Width and height have setters and fixed defaults here; in Unity they are read-only and
        /// come from the device.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        internal static void Reset() { width = 1080; height = 1920; sleepTimeout = SleepTimeout.SystemSetting; }
    }

    // The device's saves: in memory, and once the host loads a file, written to it (JSON) at each change.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_prefs = new Dictionary<string, object>();
        static string s_file;
        public static void SetInt(string key, int value) { s_prefs[key] = value; Write(); }
        public static void SetString(string key, string value) { s_prefs[key] = value ?? ""; Write(); }
        public static int GetInt(string key, int defaultValue = 0) => s_prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => s_prefs.TryGetValue(key, out var v) && v is string t ? t : defaultValue;
        public static void DeleteKey(string key) { s_prefs.Remove(key); Write(); }
        public static void DeleteAll() { s_prefs.Clear(); Write(); }
        static void Write() { if (s_file != null) File.WriteAllText(s_file, JsonSerializer.Serialize(s_prefs)); }

        // Host side: a launch reads the saves of the file (PLAYER_PREFS_FILE, else the user's local
        // application data folder); a missing file is a fresh install.
        public static void Load(string file = null)
        {
            s_file = Path.GetFullPath(file ?? Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE") ?? Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.identifier, "PlayerPrefs.json"));
            Directory.CreateDirectory(Path.GetDirectoryName(s_file));
            if (File.Exists(s_file))
                foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(s_file)))
                    s_prefs[kv.Key] = kv.Value.ValueKind == JsonValueKind.Number ? kv.Value.GetInt32() : kv.Value.GetString();
        }
        internal static void Reset() { s_file = null; s_prefs.Clear(); }
    }

    public static class Debug
    {
        static void Out(object m) { if (EngineHost.LogToConsole) Console.WriteLine(m?.ToString() ?? "Null"); }
        static void Err(string prefix, object m) { Console.Error.WriteLine(prefix + (m?.ToString() ?? "Null")); }
        public static void Log(object message) => Out(message);
        public static void LogWarning(object message) => Out("Warning: " + message);
        public static void LogError(object message) => Err("Error: ", message);
        public static void LogErrorFormat(string format, params object[] args) => Err("Error: ", string.Format(format, args));
        public static void LogException(Exception exception) => Err("Exception: ", exception);
    }

    public class WWW
    {
        public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
    }

    public static class Resources
    {
        // Assets (prefabs and their parts, plain assets) and scene objects, active or not.
        public static Object[] FindObjectsOfTypeAll(Type type) => new List<Object>(Engine.FindAll(type)).ToArray();
    }
}
