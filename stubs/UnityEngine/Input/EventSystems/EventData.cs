// A plain stand-in for part of Unity's engine (UnityEngine.EventSystems event data), written for this project.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of the data passed with an event: whether a handler used it.
    /// </summary>
    public abstract class AbstractEventData
    {
        /// <summary>Whether a handler marked the event used.</summary>
        protected bool m_Used;

        /// <summary>Whether a handler marked the event used.</summary>
        public virtual bool used
        {
            get { return m_Used; }
        }

        /// <summary>Clears the used flag.</summary>
        public virtual void Reset()
        {
            m_Used = false;
        }

        /// <summary>Marks the event used.</summary>
        public virtual void Use()
        {
            m_Used = true;
        }
    }

    /// <summary>
    /// Event data tied to an event system.
    /// </summary>
    public class BaseEventData : AbstractEventData
    {
        private readonly EventSystem m_EventSystem;

        /// <summary>Creates data for the given event system.</summary>
        public BaseEventData(EventSystem eventSystem)
        {
            m_EventSystem = eventSystem;
        }

        /// <summary>The selected object of the event system.</summary>
        public GameObject selectedObject
        {
            get { return m_EventSystem != null ? m_EventSystem.currentSelectedGameObject : null; }
            set
            {
                if (m_EventSystem != null)
                {
                    m_EventSystem.SetSelectedGameObject(value);
                }
            }
        }
    }

    /// <summary>
    /// One pointer (a finger) and what the event system found for it.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        /// <summary>Mouse buttons; every finger is the left button.</summary>
        public enum InputButton
        {
            /// <summary>Left button (every finger).</summary>
            Left = 0,
            /// <summary>Right button.</summary>
            Right = 1,
            /// <summary>Middle button.</summary>
            Middle = 2
        }

        /// <summary>Creates pointer data for the given event system.</summary>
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

        /// <summary>The object the pointer is over (that got OnPointerEnter).</summary>
        public GameObject pointerEnter { get; set; }

        /// <summary>The object that received OnPointerDown (or would take the click).</summary>
        public GameObject pointerPress { get; set; }

        /// <summary>The object pressed last time.</summary>
        public GameObject lastPress { get; set; }

        /// <summary>The object under the pointer on press, whether it handles the press or not.</summary>
        public GameObject rawPointerPress { get; set; }

        /// <summary>The object being dragged (a drag handler found on press).</summary>
        public GameObject pointerDrag { get; set; }

        /// <summary>The click handler found on press.</summary>
        public GameObject pointerClick { get; set; }

        /// <summary>The raycast result under the pointer this frame.</summary>
        public RaycastResult pointerCurrentRaycast { get; set; }

        /// <summary>The raycast result under the pointer on press.</summary>
        public RaycastResult pointerPressRaycast { get; set; }

        /// <summary>Objects the pointer is over, from the entered object up its parents.</summary>
        public List<GameObject> hovered;

        /// <summary>Whether releasing now would click.</summary>
        public bool eligibleForClick { get; set; }

        /// <summary>The finger id.</summary>
        public int pointerId { get; set; }

        /// <summary>Position in screen pixels.</summary>
        public Vector2 position { get; set; }

        /// <summary>Movement since the previous frame, in pixels.</summary>
        public Vector2 delta { get; set; }

        /// <summary>Position where the pointer was pressed.</summary>
        public Vector2 pressPosition { get; set; }

        /// <summary>Time of the last click.</summary>
        public float clickTime { get; set; }

        /// <summary>Number of clicks in a row.</summary>
        public int clickCount { get; set; }

        /// <summary>Scroll wheel movement (always zero).</summary>
        public Vector2 scrollDelta { get; set; }

        /// <summary>Whether a drag waits for the event system's drag threshold.</summary>
        public bool useDragThreshold { get; set; }

        /// <summary>Whether a drag is under way.</summary>
        public bool dragging { get; set; }

        /// <summary>The button (every finger is Left).</summary>
        public InputButton button { get; set; }

        /// <summary>The camera of the raycast that found the object under the pointer.</summary>
        public Camera enterEventCamera
        {
            get { return pointerCurrentRaycast.eventCamera; }
        }

        /// <summary>The camera of the raycast that found the pressed object (null for an overlay canvas).</summary>
        public Camera pressEventCamera
        {
            get { return pointerPressRaycast.eventCamera; }
        }

        /// <summary>Whether the pointer moved this frame.</summary>
        public bool IsPointerMoving()
        {
            return delta.sqrMagnitude > 0f;
        }

        /// <summary>Whether the scroll wheel moved this frame (never).</summary>
        public bool IsScrolling()
        {
            return scrollDelta.sqrMagnitude > 0f;
        }

        /// <summary>A readable dump of the pointer.</summary>
        public override string ToString()
        {
            return "Position: " + position + "\nDelta: " + delta + "\npointerEnter: " + pointerEnter
                + "\npointerPress: " + pointerPress + "\npointerDrag: " + pointerDrag
                + "\ndragging: " + dragging + "\npointerId: " + pointerId;
        }
    }

    /// <summary>
    /// One object found under a pointer.
    /// </summary>
    public struct RaycastResult
    {
        private GameObject m_GameObject;

        /// <summary>The object hit (the Graphic's or the collider's object).</summary>
        public GameObject gameObject
        {
            get { return m_GameObject; }
            set { m_GameObject = value; }
        }

        /// <summary>The raycaster component that found the hit, when the scene has one.</summary>
        public BaseRaycaster module;

        /// <summary>Distance from the camera (or zero for an overlay canvas).</summary>
        public float distance;

        /// <summary>Order of the hit in the list.</summary>
        public float index;

        /// <summary>Draw order of a UI hit inside its canvas (higher is on top).</summary>
        public int depth;

        /// <summary>Sorting layer of the hit's canvas.</summary>
        public int sortingLayer;

        /// <summary>Sorting order of the hit's canvas.</summary>
        public int sortingOrder;

        /// <summary>World position of the hit.</summary>
        public Vector3 worldPosition;

        /// <summary>World normal of the hit.</summary>
        public Vector3 worldNormal;

        /// <summary>Screen position of the pointer.</summary>
        public Vector2 screenPosition;

        /// <summary>The camera the raycast went through (null for an overlay canvas).</summary>
        internal Camera eventCamera;

        /// <summary>Whether an object was hit.</summary>
        public bool isValid
        {
            get { return m_GameObject != null; }
        }

        /// <summary>Empties the result.</summary>
        public void Clear()
        {
            m_GameObject = null;
            module = null;
            distance = 0f;
            index = 0f;
            depth = 0;
            sortingLayer = 0;
            sortingOrder = 0;
            worldNormal = Vector3.up;
            worldPosition = Vector3.zero;
            screenPosition = Vector2.zero;
            eventCamera = null;
        }

        /// <summary>A readable dump of the result.</summary>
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
