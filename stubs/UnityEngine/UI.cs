// Stand-in for the Unity engine (UnityEngine.dll): UI, event system, scene manager, rendering and event types. Not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public float alphaHitTestMinimumThreshold;
    }

    public class RawImage : Graphic
    {
    }

    public class Text : Graphic
    {
        string textValue = "";
        public int fontSize = 14;

        public virtual string text
        {
            get { return textValue; }
            set { textValue = value; }
        }

        public TextGenerator cachedTextGenerator { get; } = new TextGenerator();

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            // Only fontSize is filled and extents is ignored, whereas Unity fills the font, style
            // and generation extents from the Text.
            return new TextGenerationSettings { fontSize = fontSize };
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IDragHandler, IEndDragHandler
    {
        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler
        {
            get { return (handler, eventData) => handler.OnPointerClick((PointerEventData)eventData); }
        }

        public static EventFunction<IDragHandler> dragHandler
        {
            get { return (handler, eventData) => handler.OnDrag((PointerEventData)eventData); }
        }

        public static EventFunction<IEndDragHandler> endDragHandler
        {
            get { return (handler, eventData) => handler.OnEndDrag((PointerEventData)eventData); }
        }

        // Hands the event to each live, enabled handler on the target; false when there is none.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            bool handled = false;
            foreach (Component component in target.components.ToArray())
            {
                // Only enabled is tested, not whether the GameObject is active as Unity's
                // isActiveAndEnabled check does.
                if (component is T handler && !component.destroyed && (component is not Behaviour behaviour || behaviour.enabled))
                {
                    // A handler's exception stops the loop and propagates, whereas Unity logs it
                    // and moves on to the next handler.
                    functor(handler, eventData);
                    handled = true;
                }
            }
            return handled;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // Loading a scene only makes it the active one.
    public static class SceneManager
    {
        internal static string active = "";

        public static void LoadScene(string sceneName)
        {
            active = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}
