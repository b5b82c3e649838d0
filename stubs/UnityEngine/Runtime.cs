// Engine stand-in (not Unity): the lifecycle, the frame loop, coroutines, scenes and prefabs behind the public classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        internal static readonly List<(Object o, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Behaviour> startQueue = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int makingTemplate, building;
        static readonly List<GameObject> built = new List<GameObject>();
        internal static Scene activeScene = new Scene(0);
        internal static string pendingScene;
        static int nextScene;
        internal static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();

        internal static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) g.destroyed = true;
            objects.Clear(); destroyQueue.Clear(); startQueue.Clear(); coroutines.Clear();
            templates.Clear(); sceneBuilders.Clear(); prefabBuilders.Clear();
            makingTemplate = building = 0; built.Clear(); pendingScene = null;
            activeScene = new Scene(0);
        }

        internal static void Register(GameObject go)
        {
            if (go.template) return;
            objects.Add(go);
            if (building > 0) built.Add(go);
        }

        // Each object of the subtree with whether it is active now, for ActivationChanged after a change.
        internal static List<(GameObject g, bool was)> Activity(GameObject root)
        {
            return Subtree(root).Select(g => (g, g.activeInHierarchy)).ToList();
        }

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (Transform c in root.transform.children.ToArray())
                foreach (GameObject g in Subtree(c.gameObject)) yield return g;
        }

        // ---------- lifecycle ----------

        internal static void ComponentAdded(Component c)
        {
            if (building > 0 || c.gameObject.template || !(c is Behaviour b)) return;
            if (c.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (!b.Alive) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.Alive && b.enabled && !b.running && b.gameObject.activeInHierarchy)
            {
                b.running = true;
                Call(b, "OnEnable");
                if (!b.started && !startQueue.Contains(b)) startQueue.Add(b);
            }
        }

        static void Sleep(Behaviour b, bool stopCoroutines)
        {
            if (b.running)
            {
                b.running = false;
                Call(b, "OnDisable");
            }
            if (stopCoroutines && b is MonoBehaviour m) m.StopAllCoroutines();
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.Alive || b.gameObject.template || building > 0 || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b); else Sleep(b, false);
        }

        internal static void ActivationChanged(List<(GameObject g, bool was)> before)
        {
            if (building > 0) return;
            foreach (var (g, was) in before)
            {
                if (g.template || !g.Alive) continue;
                bool now = g.activeInHierarchy;
                if (now == was) continue;
                foreach (Component c in g.components.ToArray())
                    if (c is Behaviour b)
                    {
                        if (now) Wake(b); else Sleep(b, true);
                    }
            }
        }

        internal static void MakeRect(GameObject go)
        {
            if (go.transform is RectTransform) return;
            Transform old = go.transform;
            var r = new RectTransform { gameObject = go, localPosition = old.localPosition, localScale = old.localScale, localRotation = old.localRotation };
            r.parentT = old.parentT;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = r;
            foreach (Transform c in old.children) { c.parentT = r; r.children.Add(c); }
            go.components[0] = r;
        }

        // Builds a scene or a prefab copy whole, then wakes what it made in creation order.
        internal static T Build<T>(Func<T> builder)
        {
            building++;
            T result;
            try { result = builder(); }
            finally { building--; }
            if (building == 0)
            {
                var made = built.ToList();
                built.Clear();
                foreach (GameObject g in made)
                    if (g.Alive && g.activeInHierarchy)
                        foreach (Component c in g.components.ToArray())
                            if (c is Behaviour b) Wake(b);
            }
            return result;
        }

        internal static GameObject Template(string path)
        {
            if (templates.TryGetValue(path, out GameObject t)) return t;
            if (!prefabBuilders.TryGetValue(path, out Func<GameObject> builder)) return null;
            makingTemplate++;
            try { t = builder(); }
            finally { makingTemplate--; }
            t.prefabPath = path;
            templates[path] = t;
            return t;
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            string path = original.prefabPath;
            // Instantiate here accepts only objects made by a registered prefab builder and throws
            // for any other object, unlike Unity, which can clone any scene object or component.
            if (path == null || !prefabBuilders.ContainsKey(path))
                throw new NotSupportedException("the engine stand-in instantiates prefabs only: " + original.name);
            return Build(() =>
            {
                // The copy is rebuilt from the prefab builder, not cloned from the original.
                // Changes made at run time to the object passed in are therefore not carried over,
                // unlike Unity, which copies the original's current state.
                GameObject copy = prefabBuilders[path]();
                copy.name = original.name + "(Clone)";
                copy.prefabPath = path;
                copy.transform.position = position;
                copy.transform.rotation = rotation;
                return copy;
            });
        }

        // ---------- destroy ----------

        internal static void Destroy(Object o, float t)
        {
            if (ReferenceEquals(o, null) || !o.Alive) return;
            destroyQueue.Add((o, Time.time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || !o.Alive) return;
            // A Transform passed here only gets its destroyed flag set, and its object and
            // components stay in place. Unity refuses to destroy a Transform and logs an error.
            if (o is GameObject go)
            {
                var all = Subtree(go).ToList();
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour b) Sleep(b, true);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
                go.transform.parentT?.children.Remove(go.transform);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    objects.Remove(g);
                }
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is Behaviour b)
                {
                    Sleep(b, true);
                    if (b.awoken) Call(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        // ---------- messages ----------

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) break;
            }
            methods[(type, name)] = m;
            return m;
        }

        internal static object Call(Component c, string name, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return null;
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && c is MonoBehaviour mb && (name == "Start" || name == "OnEnable" || name == "Awake")) mb.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
                return null;
            }
        }

        internal static void SendMessage(GameObject go, string method, object value, bool requireReceiver = true)
        {
            bool found = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.Alive && Find(c.GetType(), method) != null)
                {
                    found = true;
                    Call(mb, method, value);
                }
            if (!found && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver! (" + go.name + ")");
        }

        // Sends a message to every active script, as the engine does for OnApplicationPause.
        internal static void Broadcast(string method, object value)
        {
            foreach (Behaviour b in Running()) Call(b, method, value);
        }

        // ---------- coroutines ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            if (!owner.Alive || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            owner.coroutines.Add(co);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine until its next wait.
        static void Advance(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; break; }
                if (co.done) break;
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waiting = y;
                if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
                return;
            }
            co.done = true;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waiting)
            {
                case WaitForSeconds _: return Time.time >= co.until;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                // Any other yield value, such as null or WaitForEndOfFrame, resumes at the next
                // frame's coroutine step. Unity resumes WaitForEndOfFrame at the end of the same
                // frame.
                default: return true;
            }
        }

        static void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && (!co.owner.Alive || !co.owner.gameObject.activeInHierarchy)) co.done = true;
                if (!co.done && Ready(co)) Advance(co);
            }
            foreach (Coroutine co in coroutines)
                if (co.done) co.owner.coroutines.Remove(co);
            coroutines.RemoveAll(c => c.done);
        }

        // ---------- frame ----------

        internal static void Frame(float dt)
        {
            Time.Advance(dt);
            foreach (Behaviour b in startQueue.ToArray())
            {
                startQueue.Remove(b);
                if (!b.Alive || b.started || !b.running) continue;
                b.started = true;
                Call(b, "Start");
            }
            Physics2D.Step();
            // Update is the only per-frame message sent here; FixedUpdate and LateUpdate are never
            // called. Unity calls FixedUpdate at fixed time steps and LateUpdate after every
            // Update.
            foreach (Behaviour b in Running())
                if (b.started && b.running && b.Alive) Call(b, "Update");
            foreach (Animator a in Object.FindObjectsByType<Animator>(FindObjectsSortMode.None))
                if (a.isActiveAndEnabled) a.Step(Time.deltaTime);
            StepCoroutines();
            EndOfFrame();
            Input.EndFrame();
        }

        static List<Behaviour> Running()
        {
            var list = new List<Behaviour>();
            foreach (GameObject g in objects.ToArray())
                if (g.Alive && g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour b && b.running) list.Add(b);
            return list;
        }

        internal static void EndOfFrame()
        {
            var due = destroyQueue.Where(d => d.at <= Time.time).ToList();
            destroyQueue.RemoveAll(d => d.at <= Time.time || !d.o.Alive);
            foreach (var d in due) DestroyNow(d.o);
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        // ---------- scenes ----------

        internal static void LoadNow(string name)
        {
            if (!sceneBuilders.TryGetValue(name, out Action builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject g in objects.Where(o => o.transform.parentT == null && !o.kept).ToList()) DestroyNow(g);
            destroyQueue.RemoveAll(d => !d.o.Alive);
            activeScene = new Scene(++nextScene);
            sceneNames[activeScene.handle] = name;
            Time.LevelLoaded();
            Build(() => { builder(); return 0; });
            SceneManager.RaiseLoaded(activeScene);
        }
    }
}
