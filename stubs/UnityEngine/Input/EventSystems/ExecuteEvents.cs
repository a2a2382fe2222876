// A plain stand-in for part of Unity's engine (UnityEngine.EventSystems.ExecuteEvents), written for this project.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>Sends an event to the handler components of an object.</summary>
    public static class ExecuteEvents
    {
        /// <summary>Calls one handler with the event data.</summary>
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        private static readonly EventFunction<IPointerEnterHandler> s_PointerEnterHandler = (h, e) => h.OnPointerEnter(ValidateEventData<PointerEventData>(e));
        private static readonly EventFunction<IPointerExitHandler> s_PointerExitHandler = (h, e) => h.OnPointerExit(ValidateEventData<PointerEventData>(e));
        private static readonly EventFunction<IPointerDownHandler> s_PointerDownHandler = (h, e) => h.OnPointerDown(ValidateEventData<PointerEventData>(e));
        private static readonly EventFunction<IPointerUpHandler> s_PointerUpHandler = (h, e) => h.OnPointerUp(ValidateEventData<PointerEventData>(e));
        private static readonly EventFunction<IPointerClickHandler> s_PointerClickHandler = (h, e) => h.OnPointerClick(ValidateEventData<PointerEventData>(e));
        private static readonly EventFunction<IInitializePotentialDragHandler> s_InitializePotentialDragHandler = (h, e) => h.OnInitializePotentialDrag(ValidateEventData<PointerEventData>(e));
        private static readonly EventFunction<IBeginDragHandler> s_BeginDragHandler = (h, e) => h.OnBeginDrag(ValidateEventData<PointerEventData>(e));
        private static readonly EventFunction<IDragHandler> s_DragHandler = (h, e) => h.OnDrag(ValidateEventData<PointerEventData>(e));
        private static readonly EventFunction<IEndDragHandler> s_EndDragHandler = (h, e) => h.OnEndDrag(ValidateEventData<PointerEventData>(e));
        private static readonly EventFunction<IDropHandler> s_DropHandler = (h, e) => h.OnDrop(ValidateEventData<PointerEventData>(e));

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler => s_PointerEnterHandler;

        public static EventFunction<IPointerExitHandler> pointerExitHandler => s_PointerExitHandler;

        public static EventFunction<IPointerDownHandler> pointerDownHandler => s_PointerDownHandler;

        public static EventFunction<IPointerUpHandler> pointerUpHandler => s_PointerUpHandler;

        public static EventFunction<IPointerClickHandler> pointerClickHandler => s_PointerClickHandler;

        public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag => s_InitializePotentialDragHandler;

        public static EventFunction<IBeginDragHandler> beginDragHandler => s_BeginDragHandler;

        public static EventFunction<IDragHandler> dragHandler => s_DragHandler;

        public static EventFunction<IEndDragHandler> endDragHandler => s_EndDragHandler;

        public static EventFunction<IDropHandler> dropHandler => s_DropHandler;

        public static T ValidateEventData<T>(BaseEventData data) where T : class
        {
            T result = data as T;
            if (result == null && data != null)
            {
                throw new System.ArgumentException("Invalid type: " + data.GetType() + " passed to event expecting " + typeof(T));
            }
            return result;
        }

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            List<T> handlers = GetHandlers<T>(target);
            for (int i = 0; i < handlers.Count; i++)
            {
                try
                {
                    functor(handlers[i], eventData);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handlers.Count > 0;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            if (root == null)
            {
                return null;
            }
            Transform t = root.transform;
            while (t != null)
            {
                if (Execute(t.gameObject, eventData, callbackFunction))
                {
                    return t.gameObject;
                }
                t = t.parent;
            }
            return null;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler => GetHandlers<T>(go).Count > 0;

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            if (root == null)
            {
                return null;
            }
            Transform t = root.transform;
            while (t != null)
            {
                if (CanHandleEvent<T>(t.gameObject))
                {
                    return t.gameObject;
                }
                t = t.parent;
            }
            return null;
        }

        /// <summary>The enabled handler components of an active object.</summary>
        private static List<T> GetHandlers<T>(GameObject go) where T : IEventSystemHandler
        {
            List<T> result = new List<T>();
            if (go == null || !go.activeInHierarchy)
            {
                return result;
            }
            Component[] components = go.GetComponents<Component>();
            for (int i = 0; i < components.Length; i++)
            {
                Component c = components[i];
                if (c == null || !(c is T))
                {
                    continue;
                }
                Behaviour behaviour = c as Behaviour;
                if (behaviour != null && !behaviour.isActiveAndEnabled)
                {
                    continue;
                }
                result.Add((T)(object)c);
            }
            return result;
        }
    }
}
