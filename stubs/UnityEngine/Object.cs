// Engine stand-in (not Unity): objects, game objects, components and transforms with the engine's null semantics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum FindObjectsInactive { Exclude, Include }
    public enum FindObjectsSortMode { None, InstanceID }

    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        public string name { get; set; } = "";

        internal virtual bool Alive => !destroyed;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || !o.Alive; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsNull(this)); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name; }

        public static void Destroy(Object o) { Runtime.Destroy(o, 0f); }
        public static void Destroy(Object o, float t) { Runtime.Destroy(o, t); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go == null) return;
            // Climbs to the root and keeps the whole tree. Unity only accepts a root object, or a
            // component on one, and logs a warning for a child instead.
            go = go.transform.root.gameObject;
            go.kept = true;
            foreach (GameObject g in Runtime.Subtree(go)) g.sceneHandle = -1;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) { return Runtime.Instantiate(original, position, rotation); }

        public static T[] FindObjectsByType<T>(FindObjectsSortMode sort) where T : Object { return FindObjectsByType<T>(FindObjectsInactive.Exclude, sort); }
        /// <summary>
        /// The sort argument is ignored, so results come in the engine's object-list order even
        /// when InstanceID is asked for, unlike Unity, which sorts them by instance ID.
        /// </summary>
        public static T[] FindObjectsByType<T>(FindObjectsInactive inactive, FindObjectsSortMode sort) where T : Object
        {
            var list = new List<T>();
            foreach (GameObject go in Runtime.objects.ToArray())
            {
                if (!go.Alive || (inactive == FindObjectsInactive.Exclude && !go.activeInHierarchy)) continue;
                if (typeof(T) == typeof(GameObject)) { list.Add(go as T); continue; }
                foreach (Component c in go.components)
                    if (c is T t && c.Alive && (inactive == FindObjectsInactive.Include || !(c is Behaviour b) || b.enabled)) list.Add(t);
            }
            return list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool template;      // a prefab held by Resources, outside every scene
        internal string prefabPath;  // set on the root of a prefab
        internal bool kept;          // DontDestroyOnLoad
        internal int sceneHandle;
        string tagValue = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            template = Runtime.makingTemplate > 0;
            sceneHandle = Runtime.activeScene.handle;
            var t = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            Runtime.Register(this);
            foreach (Type type in types)
                if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public string tag
        {
            get { return tagValue; }
            // Any string is accepted and null becomes Untagged. Unity throws when the tag is not
            // defined in the project's tag manager.
            set { tagValue = value ?? "Untagged"; }
        }
        public bool CompareTag(string t) { return tagValue == t; }
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfFlag) return false;
                return !template && Alive;
            }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfFlag) return;
            var before = Runtime.Activity(this);
            activeSelfFlag = value;
            Runtime.ActivationChanged(before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) { Runtime.MakeRect(this); return transform; }
            if (typeof(UI.Graphic).IsAssignableFrom(type) || typeof(UI.Selectable).IsAssignableFrom(type)) Runtime.MakeRect(this);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Runtime.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && c.Alive) return c;
            return null;
        }
        public T[] GetComponents<T>() { return components.Where(c => c is T && c.Alive).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (GameObject g in Runtime.Subtree(this))
                if (includeInactive || g.activeInHierarchy) list.AddRange(g.GetComponents<T>());
            return list.ToArray();
        }
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy && !template) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string method) { SendMessage(method, null); }
        public void SendMessage(string method, object value) { Runtime.SendMessage(this, method, value); }

        /// <summary>
        /// An undefined tag simply finds nothing here (null, or an empty array in the method
        /// below), where Unity throws for a tag missing from the tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Runtime.objects.FirstOrDefault(g => g.Alive && g.CompareTag(tag) && g.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Runtime.objects.Where(g => g.Alive && g.CompareTag(tag) && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool Alive => !destroyed && gameObject != null && !gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>(bool includeInactive = false) { return gameObject.GetComponentInParent<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        internal bool awoken, started, running;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Runtime.EnabledChanged(this);
            }
        }
        public bool isActiveAndEnabled => Alive && enabledFlag && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value); }
        }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            var before = Runtime.Activity(gameObject);
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            // With worldPositionStays only the world position is restored, so world rotation and
            // scale shift with the new parent. Unity keeps all three.
            if (worldPositionStays) position = pos;
            Runtime.ActivationChanged(before);
        }
        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part && c.Alive);
                if (t == null) return null;
            }
            return t;
        }
        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentT)
                if (t == p) return true;
            return false;
        }

        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 q = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
        }
    }

    // Plain geometry: the rect is sizeDelta around the object's position.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// offsetMin and offsetMax are stored as given and affect neither sizeDelta nor the
        /// position. In Unity, setting them moves the rect's edges and so changes sizeDelta and
        /// anchoredPosition.
        /// </summary>
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
        public Rect WorldRect()
        {
            Vector3 p = position, s = lossyScale;
            float w = sizeDelta.x * Mathf.Abs(s.x), h = sizeDelta.y * Mathf.Abs(s.y);
            return new Rect(p.x - w / 2, p.y - h / 2, w, h);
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
        /// <summary>
        /// A plain AsyncOperation counts as finished at once in this stub, whereas Unity's isDone
        /// follows the real progress of the operation.
        /// </summary>
        public virtual bool isDone => true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float until;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
    }
}
