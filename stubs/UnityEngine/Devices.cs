// Engine stand-in (not Unity): input set by the host, the camera, 2D bodies and box colliders, animator clips and silent audio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, KeypadEnter,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, Mouse0
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static Vector2 stick;
        internal static bool mouseHeld, mousePressed;

        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return pressed.Contains(k); }
        /// <summary>
        /// Only button 0 is tracked, while Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int b) { return b == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && mousePressed; }
        public static Vector3 mousePosition { get; internal set; }

        // The arrows and A/D (W/S) give -1 or 1, otherwise the stick value the host set.
        public static float GetAxisRaw(string axis)
        {
            // Any axis name other than Horizontal reads the vertical keys, whereas Unity throws
            // for an axis that is not set up.
            bool h = axis == "Horizontal";
            bool neg = h ? GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) : GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S);
            bool pos = h ? GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) : GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W);
            // With both opposite keys held this falls through to the stick, where Unity's raw axis
            // gives 0.
            if (neg != pos) return pos ? 1f : -1f;
            return h ? stick.x : stick.y;
        }

        internal static void Press(KeyCode k) { held.Add(k); pressed.Add(k); }
        internal static void EndFrame() { pressed.Clear(); mousePressed = false; }
        internal static void Reset() { held.Clear(); pressed.Clear(); stick = Vector2.zero; mouseHeld = mousePressed = false; mousePosition = Vector3.zero; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g != null ? g.GetComponent<Camera>() : null;
            }
        }

        // Orthographic: the viewport (rect of the window) spans 2 x orthographicSize in height.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector2 centro = Centro(out float unit);
            Vector3 c = transform.position;
            // Camera rotation is ignored and p.z comes back unchanged, whereas Unity rotates with
            // the camera and treats z as a distance from it.
            return new Vector3(c.x + (p.x - centro.x) * unit, c.y + (p.y - centro.y) * unit, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector2 centro = Centro(out float unit);
            Vector3 c = transform.position;
            return new Vector3(centro.x + (p.x - c.x) / unit, centro.y + (p.y - c.y) / unit, p.z);
        }

        // The viewport's centre in pixels, and the world units of one pixel.
        Vector2 Centro(out float unit)
        {
            unit = 2f * orthographicSize / (Screen.height * rect.height);
            return new Vector2(Screen.width * (rect.x + rect.width / 2), Screen.height * (rect.y + rect.height / 2));
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Only this velocity moves a body here, and no gravity is applied, unlike a default Unity
        /// body.
        /// </summary>
        public Vector2 linearVelocity { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>(true);
        internal virtual Rect Bounds()
        {
            Vector3 p = transform.position;
            return new Rect(p.x, p.y, 0, 0);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Rect Bounds()
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + (Vector3)new Vector2(offset.x * s.x, offset.y * s.y);
            // Rotation is ignored, so the box stays axis-aligned, while Unity turns it with the
            // transform.
            float w = size.x * Math.Abs(s.x), h = size.y * Math.Abs(s.y);
            return new Rect(c.x - w / 2, c.y - h / 2, w, h);
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() { touching.Clear(); }

        // Moves the bodies, then sends enter and stay messages for the overlapping pairs.
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in Object.FindObjectsByType<Rigidbody2D>(FindObjectsSortMode.None))
                if (body.linearVelocity != Vector2.zero)
                    body.transform.position += (Vector3)(body.linearVelocity * dt);

            var colliders = Object.FindObjectsByType<Collider2D>(FindObjectsSortMode.None).Where(c => c.enabled).ToArray();
            var bounds = colliders.Select(c => c.Bounds()).ToArray();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var events = new List<(Collider2D a, Collider2D b, bool enter)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    if (bodies[i] == null && bodies[j] == null) continue;
                    if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    Rect a = bounds[i], b = bounds[j];
                    // Overlaps only raise messages here, and solid colliders are not pushed apart
                    // as Unity's solver would do.
                    if (a.xMin > b.xMax || b.xMin > a.xMax || a.yMin > b.yMax || b.yMin > a.yMax) continue;
                    var pair = (colliders[i], colliders[j]);
                    now.Add(pair);
                    events.Add((colliders[i], colliders[j], !touching.Contains(pair)));
                }
            touching.Clear();
            touching.UnionWith(now);
            // No exit messages and no OnCollisionStay2D are sent, unlike Unity.
            foreach (var (a, b, enter) in events)
            {
                if (!a.Alive || !b.Alive || !a.enabled || !b.enabled) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    string m = enter ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                    Send(a.gameObject, m, b);
                    if (a.Alive && b.Alive) Send(b.gameObject, m, a);
                }
                else if (enter)
                {
                    Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                    if (a.Alive && b.Alive) Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
        }

        // To the scripts on the collider's own object; a pair with no receiver is fine.
        static void Send(GameObject go, string method, object arg)
        {
            // Unity also sends these messages to the object of the attached Rigidbody2D.
            if (go.Alive && go.activeInHierarchy) Runtime.SendMessage(go, method, arg, false);
        }
    }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
        public AnimationEvent(float time, string functionName) { this.time = time; this.functionName = functionName; }
    }

    // A clip as the host describes it: a length, looping or not, and the events it sends.
    public sealed class AnimationClip : Object
    {
        public float length;
        public bool isLooping;
        public readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public AnimationClip(string name, float length, bool loop = false, params AnimationEvent[] events)
        {
            this.name = name;
            this.length = length;
            isLooping = loop;
            this.events.AddRange(events);
        }
    }

    // Keeps its parameters; a clip named like a trigger plays when it is set, the default clip plays from OnEnable.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public readonly List<AnimationClip> clips = new List<AnimationClip>();
        public AnimationClip defaultClip;
        AnimationClip current;
        float clipTime;

        public void AddClip(AnimationClip clip, bool isDefault = false)
        {
            clips.Add(clip);
            if (isDefault) defaultClip = clip;
        }

        void OnEnable() { Play(defaultClip); }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            AnimationClip clip = clips.FirstOrDefault(c => c.name == name);
            // A trigger with no clip of that name just stays stored, since there are no
            // transitions to consume it as in Unity.
            if (clip != null) { parameters.Remove(name); Play(clip); }
        }
        public void SetBool(string name, bool v) { parameters[name] = v; }
        public void SetInteger(string name, int v) { parameters[name] = v; }
        public void SetFloat(string name, float v) { parameters[name] = v; }

        void Play(AnimationClip clip)
        {
            current = clip;
            clipTime = -1e-6f;
        }

        // Advances the clip and sends each event whose time it passes.
        internal void Step(float dt)
        {
            if (current == null) return;
            AnimationClip clip = current;
            float from = clipTime, to = clipTime + dt;
            if (from < 0f) from = -1e-6f;
            while (true)
            {
                float end = Math.Min(to, clip.length);
                foreach (AnimationEvent e in clip.events.ToArray())
                    if (e.time > from && e.time <= end)
                    {
                        gameObject.SendMessage(e.functionName);
                        if (!Alive || current != clip || !gameObject.activeInHierarchy) return;
                    }
                if (to < clip.length) { clipTime = to; return; }
                if (clip.isLooping && clip.length > 0f)
                {
                    to -= clip.length;
                    from = -1e-6f;
                    continue;
                }
                if (clip != defaultClip && defaultClip != null) { Play(defaultClip); return; }
                clipTime = clip.length;
                current = clip == defaultClip ? clip : null;
                return;
            }
        }
    }

    public sealed class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    // No sound device: a source only keeps its state and tells whether its clip would still be playing.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public bool playOnAwake;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        float until = -1f;

        public bool isPlaying => until >= 0f && (loop || Time.unscaledTime < until);
        void OnEnable() { if (playOnAwake && !isPlaying) Play(); }
        void OnDisable() { until = -1f; }
        public void Play() { until = Time.unscaledTime + (clip != null ? clip.length : 0f); }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Any name is stored and true is returned, while Unity returns false for a parameter the
        /// mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
        public AudioMixerGroup(string name, AudioMixer mixer) { this.name = name; audioMixer = mixer; }
    }
}
