/*
 * Passes the pointer click, down and up events and the begin, during and end drag events of its
 * GameObject on to public delegate fields. Each delegate receives the GameObject, and the drag
 * delegate also receives the pointer delta. A delegate left null means its event is ignored. Get
 * returns the existing listener or adds one, so repeated calls on one object share a single
 * listener.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Relays the pointer events of its GameObject to assignable delegates.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    /// <summary>
    /// These are plain fields, so assigning with = replaces any earlier handler, while += adds to
    /// it.
    /// </summary>
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;
    public VoidDelegate onBeginDrag;
    public VectorDelegate onDrag;
    public VoidDelegate onEndDrag;

    /// <summary>
    /// The listener on the GameObject, added when it has none.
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

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
            onClick(gameObject);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
            onDown(gameObject);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
            onUp(gameObject);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null)
            onBeginDrag(gameObject);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // PointerEventData.delta is the pointer's movement since the last update.
        if (onDrag != null)
            onDrag(gameObject, eventData.delta);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null)
            onEndDrag(gameObject);
    }
}
