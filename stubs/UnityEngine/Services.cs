// Engine stand-in (not Unity): Time, PlayerPrefs, Debug, Application, Screen, Resources, scenes and the script attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
            timeSinceLevelLoad += deltaTime;
        }
        internal static void LevelLoaded() { timeSinceLevelLoad = 0f; }
        // The clocks keep running across a host reset, as statics of the scripts do.
        internal static void Reset() { timeScale = 1f; deltaTime = unscaledDeltaTime = timeSinceLevelLoad = 0f; }
    }

    // Values in memory; Save writes them to a JSON file that the next run reads.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        internal static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(path));
            foreach (JsonProperty p in doc.RootElement.EnumerateObject())
            {
                if (p.Value.ValueKind == JsonValueKind.String) values[p.Name] = p.Value.GetString();
                else if (p.Value.TryGetInt32(out int i) && !p.Value.GetRawText().Contains('.')) values[p.Name] = i;
                else values[p.Name] = p.Value.GetSingle();
            }
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        internal static readonly List<(LogType type, string text)> log = new List<(LogType, string)>();
        internal static Action<LogType, string> listener;

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture);
            log.Add((type, text));
            listener?.Invoke(type, text);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception e) { Write(LogType.Exception, e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
    }

    public enum SystemLanguage { Portuguese, Spanish, English, French, German, Italian, Japanese, Chinese, Unknown }

    public static class Application
    {
        public static string absoluteURL { get; internal set; } = "";
        internal static bool quitRequested;
        internal static SystemLanguage? language;
        public static SystemLanguage systemLanguage
        {
            get
            {
                if (language.HasValue) return language.Value;
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "pt": return SystemLanguage.Portuguese;
                    case "es": return SystemLanguage.Spanish;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "it": return SystemLanguage.Italian;
                    case "ja": return SystemLanguage.Japanese;
                    case "zh": return SystemLanguage.Chinese;
                    // Any other culture gives English here, while Unity reports that language or
                    // Unknown; this enum also holds far fewer languages than Unity's.
                    default: return SystemLanguage.English;
                }
            }
        }
        /// <summary>
        /// Only a flag is set here; in a built Unity player Quit closes the application.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 1080 by 1920 unless the host sets them, where Unity reports the real
        /// screen or window.
        /// </summary>
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public static class Resources
    {
        /// <summary>
        /// Unity's untyped Load returns the asset at the path whatever its type; this one looks it
        /// up as a GameObject.
        /// </summary>
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static Object Load(string path, Type type)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.FromFile(path, type);
            return Runtime.Template(path);
        }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }

    public class ScriptableObject : Object
    {
        internal static readonly Dictionary<string, string> assets = new Dictionary<string, string>();

        // An asset is the JSON of its fields, registered by the host or read from Resources/<path>.json beside the program.
        internal static Object FromFile(string path, Type type)
        {
            if (!assets.TryGetValue(path, out string json))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file)) return null;
                json = File.ReadAllText(file);
            }
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            JsonUtility.FromJsonOverwrite(json, o);
            o.name = Path.GetFileName(path);
            return o;
        }
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType;
        public RuntimeInitializeOnLoadMethodAttribute() { loadType = RuntimeInitializeLoadType.AfterSceneLoad; }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType t) { loadType = t; }
    }

    /// <summary>
    /// Header, Tooltip and RequireComponent keep nothing of their arguments here; in Unity the
    /// first two shape the inspector and RequireComponent makes adding the script also add the
    /// named component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly int handle;
        internal Scene(int handle) { this.handle = handle; }
        public string name => Runtime.sceneNames.TryGetValue(handle, out string n) ? n : "";
        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return Runtime.objects.Where(g => g.Alive && g.transform.parent == null && g.sceneHandle == h).ToArray();
        }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return Runtime.activeScene; }
        // The load happens at the end of the frame, as in the engine.
        public static void LoadScene(string name) { Runtime.pendingScene = name; }
        /// <summary>
        /// Every load is reported as Single, since scenes are never added here.
        /// </summary>
        internal static void RaiseLoaded(Scene s) { sceneLoaded?.Invoke(s, LoadSceneMode.Single); }
        internal static void Clear() { sceneLoaded = null; }
    }
}
