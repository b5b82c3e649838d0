// Engine stand-in (not Unity): the UI classes, the event system and UnityEvent, on plain rect geometry.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    // A blank placeholder picture: a name and a size.
    public sealed class Sprite : Object
    {
        public Rect rect { get; }
        public Sprite(string name, float width = 100, float height = 100) { this.name = name; rect = new Rect(0, 0, width, height); }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;

        // Whether an enabled group on the object or above it matches.
        internal static bool Above(Transform t, Func<CanvasGroup, bool> match)
        {
            // There is no ignoreParentGroups here, so every enabled group up to the root counts,
            // while in Unity such a group stops the search.
            for (; t != null; t = t.parent)
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                    if (g.enabled && match(g)) return true;
            return false;
        }
    }

    public static class RectTransformUtility
    {
        // With no camera, world is screen.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 world)
        {
            return cam == null ? (Vector2)world : (Vector2)cam.WorldToScreenPoint(world);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction a) { calls.Add(a); }
        // A listener that throws is logged and the others still run.
        public void Invoke()
        {
            foreach (UnityAction a in calls.ToArray())
                try { a(); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) { calls.Add(a); }
        public void Invoke(T0 v)
        {
            foreach (UnityAction<T0> a in calls.ToArray())
                try { a(v); } catch (Exception e) { Debug.LogException(e); }
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : MonoBehaviour
    {
        static readonly List<Selectable> all = new List<Selectable>();
        public bool interactable = true;
        public Graphic targetGraphic;
        bool pressed;

        public static Selectable[] allSelectablesArray => all.ToArray();

        protected virtual void Awake() { }
        protected virtual void Start() { }
        protected virtual void OnEnable() { all.Add(this); }
        protected virtual void OnDisable() { all.Remove(this); pressed = false; }

        // Also false under a CanvasGroup that is not interactable.
        public bool IsInteractable()
        {
            return interactable && !CanvasGroup.Above(transform, g => !g.interactable);
        }
        protected bool IsPressed() { return isActiveAndEnabled && IsInteractable() && pressed; }
        /// <summary>
        /// Unlike Unity's Selectable, pressing never makes the object the EventSystem's selected
        /// one here.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData data) { if (IsInteractable()) pressed = true; }
        public virtual void OnPointerUp(PointerEventData data) { pressed = false; }
        internal static void Clear() { all.Clear(); }
    }

    /// <summary>
    /// Only submit clicks this Button; Unity's Button also clicks on a pointer click, which has no
    /// handler here.
    /// </summary>
    public class Button : Selectable, ISubmitHandler
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public void OnSubmit(BaseEventData data) { if (isActiveAndEnabled && IsInteractable()) onClick.Invoke(); }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : Events.UnityEvent<string> { }
        public string text = "";
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public bool isFocused { get; internal set; }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public float verticalNormalizedPosition = 1f;
    }

    public class AspectRatioFitter : MonoBehaviour
    {
        public float aspectRatio = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

    public class BaseEventData
    {
        public EventSystem currentInputModule;
        public BaseEventData(EventSystem system) { currentInputModule = system; }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem system) : base(system) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        GameObject selected;
        public bool sendNavigationEvents = true;
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject => selected != null && selected ? selected : null;

        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }

        public void SetSelectedGameObject(GameObject go)
        {
            if (go == selected) return;
            // The object losing selection gets no deselect call here, unlike in Unity.
            selected = go;
            if (go != null)
                foreach (ISelectHandler h in go.GetComponents<ISelectHandler>())
                    try { h.OnSelect(new BaseEventData(this)); } catch (Exception e) { Debug.LogException(e); }
        }

        // Active graphics whose rect holds the point, topmost (latest in the hierarchy) first.
        public void RaycastAll(PointerEventData data, List<RaycastResult> results)
        {
            var order = new List<UI.Graphic>();
            foreach (GameObject g in EngineHost.Hierarchy())
                if (g.activeInHierarchy)
                    order.AddRange(g.GetComponents<UI.Graphic>().Where(x => x.enabled && x.raycastTarget));
            for (int i = order.Count - 1; i >= 0; i--)
            {
                UI.Graphic gr = order[i];
                if (CanvasGroup.Above(gr.transform, g => !g.blocksRaycasts)) continue;
                Canvas canvas = gr.GetComponentInParent<Canvas>();
                Rect r = gr.rectTransform.WorldRect();
                Vector2 p = data.position;
                if (canvas != null && canvas.worldCamera != null)
                    p = canvas.worldCamera.ScreenToWorldPoint(p);
                if (r.Contains(p)) results.Add(new RaycastResult { gameObject = gr.gameObject });
            }
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T>(T handler, BaseEventData eventData);
        public static readonly EventFunction<ISubmitHandler> submitHandler = (h, d) => h.OnSubmit(d);

        public static bool Execute<T>(GameObject target, BaseEventData data, EventFunction<T> function) where T : IEventSystemHandler
        {
            if (target == null) return false;
            var handlers = target.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
            foreach (T h in handlers)
                try { function(h, data); } catch (Exception e) { Debug.LogException(e); }
            return handlers.Count > 0;
        }
    }
}
