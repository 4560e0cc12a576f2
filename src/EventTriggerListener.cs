using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hands an object's drag events on as callbacks of (object, drag delta).
/// </summary>
public class EventTriggerListener : EventTrigger
{
    public CallBack<GameObject, Vector2> onDrag;
    public CallBack<GameObject, Vector2> onEndDrag;

    /// <summary>
    /// The object's listener, added on first use.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null) onDrag(gameObject, eventData.delta);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null) onEndDrag(gameObject, eventData.delta);
    }
}
