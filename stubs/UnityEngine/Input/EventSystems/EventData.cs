// A plain stand-in for part of Unity's engine (UnityEngine.EventSystems event data), written for this project.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the data passed with an event: whether a handler used it.</summary>
    public abstract class AbstractEventData
    {
        /// <summary>Whether a handler marked the event used.</summary>
        protected bool m_Used;

        public virtual void Reset() => m_Used = false;
    }

    /// <summary>Event data tied to an event system.</summary>
    public class BaseEventData : AbstractEventData
    {
        private readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem) => m_EventSystem = eventSystem;
    }

    /// <summary>One pointer (a finger) and what the event system found for it.</summary>
    public class PointerEventData : BaseEventData
    {
        /// <summary>Mouse buttons; every finger is the left button.</summary>
        public enum InputButton
        {
            Left = 0,
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            eligibleForClick = false;
            pointerId = -1;
            position = Vector2.zero;
            delta = Vector2.zero;
            pressPosition = Vector2.zero;
            clickTime = 0f;
            clickCount = 0;
            useDragThreshold = true;
            dragging = false;
            button = InputButton.Left;
            hovered = new List<GameObject>();
        }

        public GameObject pointerEnter { get; set; }

        public GameObject pointerPress { get; set; }

        public GameObject lastPress { get; set; }

        public GameObject rawPointerPress { get; set; }

        public GameObject pointerDrag { get; set; }

        public GameObject pointerClick { get; set; }

        public RaycastResult pointerCurrentRaycast { get; set; }

        public RaycastResult pointerPressRaycast { get; set; }

        public List<GameObject> hovered;

        public bool eligibleForClick { get; set; }

        public int pointerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }

        public Vector2 pressPosition { get; set; }

        public float clickTime { get; set; }

        public int clickCount { get; set; }

        public bool useDragThreshold { get; set; }

        public bool dragging { get; set; }

        public InputButton button { get; set; }

        public Camera pressEventCamera => pointerPressRaycast.eventCamera;

        public bool IsPointerMoving() => delta.sqrMagnitude > 0f;

        public override string ToString()
        {
            return "Position: " + position + "\nDelta: " + delta + "\npointerEnter: " + pointerEnter
                + "\npointerPress: " + pointerPress + "\npointerDrag: " + pointerDrag
                + "\ndragging: " + dragging + "\npointerId: " + pointerId;
        }
    }

    /// <summary>One object found under a pointer.</summary>
    public struct RaycastResult
    {
        private GameObject m_GameObject;

        public GameObject gameObject
        {
            get => m_GameObject;
            set => m_GameObject = value;
        }

        public BaseRaycaster module;

        public float distance;

        public float index;

        public int depth;

        public int sortingLayer;

        public int sortingOrder;

        public Vector3 worldPosition;

        public Vector3 worldNormal;

        public Vector2 screenPosition;

        /// <summary>The camera the raycast went through (null for an overlay canvas).</summary>
        internal Camera eventCamera;

        public bool isValid => m_GameObject != null;

        public override string ToString()
        {
            if (!isValid)
            {
                return "";
            }
            return "Name: " + m_GameObject + "\ndistance: " + distance + "\ndepth: " + depth
                + "\nworldPosition: " + worldPosition + "\nscreenPosition: " + screenPosition;
        }
    }
}
