// Engine stand-in (not Unity): the host API that the example and the tests use to run the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        // Clears the engine, then the host registers its scenes and prefabs before Start.
        public static void Reset(string prefsFile = null)
        {
            Runtime.Reset();
            Time.Reset(); Input.Reset(); Physics2D.Reset(); SceneManager.Clear(); UI.Selectable.Clear();
            EventSystem.current = null;
            ScriptableObject.assets.Clear();
            Debug.log.Clear();
            Application.quitRequested = false;
            Application.absoluteURL = "";
            Application.language = null;
            Screen.width = 1080; Screen.height = 1920;
            PlayerPrefs.Open(prefsFile);
        }

        public static void RegisterScene(string name, Action builder) { Runtime.sceneBuilders[name] = builder; }
        public static void RegisterPrefab(string path, Func<GameObject> builder) { Runtime.prefabBuilders[path] = builder; }
        // A ScriptableObject asset for Resources.Load, as the JSON of its fields.
        public static void RegisterAsset(string path, string json) { ScriptableObject.assets[path] = json; }
        public static bool HasSceneBuilder(string name) { return Runtime.sceneBuilders.ContainsKey(name); }

        // Runs the BeforeSceneLoad methods, loads the first scene, then the AfterSceneLoad methods.
        public static void Start(string firstScene)
        {
            RunInitializers(RuntimeInitializeLoadType.BeforeSceneLoad);
            Runtime.LoadNow(firstScene);
            RunInitializers(RuntimeInitializeLoadType.AfterSceneLoad);
        }

        static void RunInitializers(RuntimeInitializeLoadType when)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a != typeof(Object).Assembly && !a.GetReferencedAssemblies().Any(r => r.Name == typeof(Object).Assembly.GetName().Name)) continue;
                foreach (Type t in a.GetTypes())
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        var attr = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (attr != null && attr.loadType == when) m.Invoke(null, null);
                    }
            }
        }

        // One frame of dt seconds (unscaled).
        public static void Step(float dt = FrameTime) { Runtime.Frame(dt); }

        // Frames of FrameTime for that long; at the real pace while a web request is in flight.
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !Application.quitRequested; i++)
            {
                Step();
                if (Networking.UnityWebRequest.inFlight > 0) System.Threading.Thread.Sleep((int)(FrameTime * 1000));
            }
        }

        public static Scene ActiveScene => Runtime.activeScene;
        public static bool QuitRequested => Application.quitRequested;

        // ---------- input and window ----------
        public static void PressKey(KeyCode k) { Input.Press(k); }
        public static void HoldKey(KeyCode k) { Input.held.Add(k); }
        public static void ReleaseKey(KeyCode k) { Input.held.Remove(k); }
        public static void SetStick(float x, float y) { Input.stick = new Vector2(x, y); }
        public static void SetMouse(Vector2 position, bool held)
        {
            Input.mousePosition = position;
            if (held && !Input.mouseHeld) Input.mousePressed = true;
            Input.mouseHeld = held;
        }
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetUrl(string url) { Application.absoluteURL = url ?? ""; }
        public static void SetSystemLanguage(SystemLanguage language) { Application.language = language; }
        public static void SendApplicationPause(bool paused) { Runtime.Broadcast("OnApplicationPause", paused); }

        // ---------- log ----------
        public static IReadOnlyList<(LogType type, string text)> Log => Debug.log;
        public static void OnLog(Action<LogType, string> listener) { Debug.listener = listener; }

        // ---------- looking things up ----------

        // An object of the active scene (or kept across loads) by its path of names from the root, inactive ones too.
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            foreach (GameObject root in Runtime.objects.ToArray())
            {
                if (!root.Alive || root.transform.parent != null || root.name != parts[0]) continue;
                if (parts.Length == 1) return root;
                Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null) return t.gameObject;
            }
            return null;
        }

        public static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
            return path;
        }

        // Every live object of the scene in hierarchy order.
        public static IEnumerable<GameObject> Hierarchy()
        {
            foreach (GameObject root in Runtime.objects.Where(g => g.Alive && g.transform.parent == null).ToArray())
                foreach (GameObject g in Runtime.Subtree(root)) yield return g;
        }
    }
}
