// Stand-in for Unity's services: Time, Debug (lines on standard output), PlayerPrefs (a file), Application, Screen, Input (set by the driver) and Camera.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale; time += deltaTime;
        }
        internal static void Reset() { time = deltaTime = 0; frameCount = 0; timeScale = 1; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message ?? "Null");
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Out.WriteLine("Exception: " + exception);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> data;
        static string file;
        static Dictionary<string, string[]> D { get { if (data == null) Reload(); return data; } }
        static readonly CultureInfo CI = CultureInfo.InvariantCulture;

        public static void Reload()
        {
            var f = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            file = string.IsNullOrEmpty(f) ? "playerprefs.txt" : f;
            data = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)) : new Dictionary<string, string[]>();
        }
        /// <summary>
        /// Each Set writes the whole file at once in this stub, unlike Unity, which keeps changes
        /// in memory until Save or application quit.
        /// </summary>
        public static void Save() { var d = D; File.WriteAllText(file, JsonSerializer.Serialize(d)); }

        static void Set(string key, string type, string value) { D[key] = new[] { type, value }; Save(); }
        static string Get(string key, string type) => D.TryGetValue(key, out var v) && v[0] == type ? v[1] : null;

        public static void SetInt(string key, int value) => Set(key, "int", value.ToString(CI));
        public static void SetString(string key, string value) => Set(key, "string", value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, "int") is string s ? int.Parse(s, CI) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "string") ?? defaultValue;
        public static bool HasKey(string key) => D.ContainsKey(key);
        public static void DeleteKey(string key) { if (D.Remove(key)) Save(); }
    }

    public enum SystemLanguage { English, French, German, Italian, Portuguese, Spanish, Unknown }
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static string version { get { var v = Environment.GetEnvironmentVariable("APP_VERSION"); return string.IsNullOrEmpty(v) ? "1.0" : v; } }
        public static SystemLanguage systemLanguage { get; set; }
        public static RuntimePlatform platform { get; set; }
        /// <summary>
        /// Fixed at false in this stub, whereas Unity reports true when running inside the Editor.
        /// </summary>
        public static bool isEditor => false;
        /// <summary>
        /// A fixed value in this stub, unlike Unity, which returns the bundle identifier set in the
        /// player settings.
        /// </summary>
        public static string identifier => "com.example.game";
        public static string bundleIdentifier => identifier;
        public static string loadedLevelName => SceneManager.ActiveScene;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Only logs the URL in this stub, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        internal static void Reset() { systemLanguage = SystemLanguage.English; platform = RuntimePlatform.Android; }
        static Application() => Reset();
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Input
    {
        static readonly Queue<bool> script = new Queue<bool>();
        static bool want, held;
        public static Vector3 mousePosition { get; set; }
        public static void SetMouse(Vector3 pos, bool pressed) { mousePosition = pos; script.Clear(); want = pressed; }
        public static void Press() { script.Enqueue(true); script.Enqueue(false); }
        public static bool GetMouseButton(int button) => button == 0 && held;
        internal static void Advance()
        {
            if (script.Count > 0) want = script.Dequeue();
            held = want;
        }
        internal static void Reset() { script.Clear(); want = held = false; mousePosition = Vector3.zero; }
    }

    public sealed class Camera : Behaviour
    {
        static Camera cam;
        public static Camera main => cam ??= new Camera();
        /// <summary>
        /// Returns the screen position unchanged in this stub, unlike Unity, which projects it
        /// through the camera into world space.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
