// Stand-in for the Unity engine's services: time, input, saved preferences, files, the screen,
// logging and the small attributes and enums the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time, timeScale = 1, fixedDeltaTime = 0.02f;

        internal static void Reset() { deltaTime = unscaledDeltaTime = time = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The device's input for the current frame; the host sets it before Host.Frame.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void EndFrame() { keysDown.Clear(); touches.Clear(); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>
        /// Unity's float Range can return max itself; NextDouble stays below 1, so this one never
        /// does.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    /// <summary>Kept in a JSON file under persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        internal static void Reload()
        {
            store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        }

        static Store Data { get { if (store == null) Reload(); return store; } }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
        public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return Data.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        /// <summary>
        /// Unity writes preferences to disk only on Save or quit; here each setter saves the whole
        /// file at once.
        /// </summary>
        public static void SetInt(string key, int value) { Data.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Data.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Data.strings[key] = value; Save(); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>The environment variable that points the save folder elsewhere.</summary>
        public const string SaveFolderVariable = "GAME_PERSISTENT_DATA_PATH";
        public static int targetFrameRate;
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(SaveFolderVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RacingGame");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        /// <summary>
        /// Always LinuxPlayer here, whatever machine runs it.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>
        /// Unity opens the address; here it is only recorded in openedURLs and printed.
        /// </summary>
        public static void OpenURL(string url) { openedURLs.Add(url); Console.WriteLine("[OpenURL] " + url); }
        /// <summary>
        /// Unity closes the player; here Quit only sets quitRequested and prints, and the program
        /// keeps running.
        /// </summary>
        public static void Quit() { quitRequested = true; Console.WriteLine("[Quit]"); }

        internal static void Reset() { openedURLs.Clear(); quitRequested = false; }
    }

    /// <summary>Public fields only, handed on to System.Text.Json.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Unity's JsonUtility handles fields only; System.Text.Json also reads and writes public
        /// properties, and this stub skips private fields marked SerializeField.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

        public static T FromJson<T>(string json)
        {
            try
            {
                T result = JsonSerializer.Deserialize<T>(json, options);
                if (result != null) Host.InitSerialized(result);
                return result;
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
        }
    }

    /// <summary>Finds assets under the Resources folder shipped beside the game.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            // Only the existence of a file with that name is checked; its contents are never read.
            string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
            return file == null ? null : Host.Prefab(new GameObject(Path.GetFileName(path)));
        }
    }

    public class WWW
    {
        public readonly string text;
        /// <summary>
        /// The url is read at once as a local file path, so isDone is always true; Unity downloads
        /// in the background.
        /// </summary>
        public WWW(string url) { text = File.ReadAllText(url); }
        public bool isDone { get { return true; } }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
        public static int sleepTimeout;
        public static ScreenOrientation orientation;
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }

        internal static void Write(object message)
        {
            Host.Log.Add(message?.ToString() ?? "Null");
        }
    }

    public static class GUI
    {
        /// <summary>
        /// Nothing is drawn; the text goes to the log as Debug.Log would put it.
        /// </summary>
        public static void Label(Rect position, string text) { Debug.Write(text); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public class Camera : Behaviour
    {
        public float aspect = 9f / 16f;

        /// <summary>The enabled, active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Host.LiveObjects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }

        // An orthographic camera: the screen's height spans ten world units.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 10f / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
