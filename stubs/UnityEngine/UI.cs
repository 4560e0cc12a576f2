// Stand-in for the Unity engine (UnityEngine.dll): UI, event system, scene manager, rendering and event types. Not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { public bool raycastTarget = true; }
	public class Image : Graphic { public float alphaHitTestMinimumThreshold; }
	public class RawImage : Graphic { }
	public class Text : Graphic
	{
		string t = "";
		public virtual string text { get => t; set => t = value; }
		public int fontSize = 14;
		public TextGenerator cachedTextGenerator { get; } = new();
		public TextGenerationSettings GetGenerationSettings(Vector2 extents) => new() { fontSize = fontSize };
	}
}
namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData { public Vector2 position, delta; }
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public class EventTrigger : MonoBehaviour, IPointerClickHandler, IDragHandler, IEndDragHandler
	{
		public virtual void OnPointerClick(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
	}
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
		public static EventFunction<IPointerClickHandler> pointerClickHandler => (h, e) => h.OnPointerClick((PointerEventData)e);
		public static EventFunction<IDragHandler> dragHandler => (h, e) => h.OnDrag((PointerEventData)e);
		public static EventFunction<IEndDragHandler> endDragHandler => (h, e) => h.OnEndDrag((PointerEventData)e);
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			bool any = false;
			foreach (var c in target.comps.ToArray()) if (c is T h && !c.dead && (c is not Behaviour b || b.enabled)) { functor(h, eventData); any = true; }
			return any;
		}
	}
}
namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name { get; internal set; } }
	public static class SceneManager
	{
		internal static string active = "";
		public static void LoadScene(string sceneName) => active = sceneName;
		public static Scene GetActiveScene() => new() { name = active };
	}
}
namespace UnityEngine.Rendering { public enum ShadowCastingMode { Off, On } }
namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);
	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> l = new();
		public void AddListener(UnityAction<T0> call) => l.Add(call);
		public void RemoveListener(UnityAction<T0> call) => l.Remove(call);
		public void Invoke(T0 arg0) { foreach (var a in l.ToArray()) a(arg0); }
	}
}
