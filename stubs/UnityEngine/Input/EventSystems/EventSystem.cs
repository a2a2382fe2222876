// A plain stand-in for part of Unity's engine (UnityEngine.EventSystems.EventSystem), written for this project.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    /// <summary>Turns the fingers into pointer events, as Unity's event system with its touch input module does.</summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        private readonly Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();
        private readonly List<RaycastResult> m_RaycastResultCache = new List<RaycastResult>();
        private GameObject m_CurrentSelected;

        public int pixelDragThreshold = 10;

        /// <summary>
        /// Nothing in this stub reads this flag; in Unity it lets the input module send move,
        /// submit and cancel events to the selected object.
        /// </summary>
        public bool sendNavigationEvents = true;

        public GameObject firstSelectedGameObject;

        static EventSystem() => Host.Resetting += () => s_EventSystems.Clear();

        public static EventSystem current
        {
            get
            {
                s_EventSystems.RemoveAll(x => x == null);
                return s_EventSystems.Count > 0 ? s_EventSystems[0] : null;
            }
            set
            {
                int index = s_EventSystems.IndexOf(value);
                if (index > 0)
                {
                    s_EventSystems.RemoveAt(index);
                    s_EventSystems.Insert(0, value);
                }
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!s_EventSystems.Contains(this))
            {
                s_EventSystems.Add(this);
            }
        }

        protected override void OnDisable()
        {
            s_EventSystems.Remove(this);
            base.OnDisable();
        }

        protected override void Start()
        {
            base.Start();
            if (firstSelectedGameObject != null && m_CurrentSelected == null)
            {
                // The object is only stored, and no select event is sent; in Unity the input
                // module selects it through SetSelectedGameObject when it activates, which sends
                // deselect and select events.
                m_CurrentSelected = firstSelectedGameObject;
            }
        }

        /// <summary>Processes the fingers (only the current event system does).</summary>
        protected virtual void Update()
        {
            if (current != this)
            {
                return;
            }
            // Fingers are handled here directly; Unity instead ticks its input modules and lets
            // the active one process touches, or the mouse.
            ProcessTouches();
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            GraphicRaycaster.RaycastCanvases(eventData, raycastResults);
            PhysicsRaycaster[] raycasters = FindObjectsOfType<PhysicsRaycaster>();
            // With no physics raycaster in the scene, colliders are still hit through the main
            // camera; in Unity, only raycaster components find objects, so no collider would be
            // hit here.
            if (raycasters.Length == 0)
            {
                Camera camera = Camera.main;
                if (camera != null)
                {
                    RaycastThroughCamera(camera, camera.cullingMask, null, eventData, raycastResults);
                }
            }
            else
            {
                foreach (PhysicsRaycaster raycaster in raycasters)
                {
                    if (raycaster.isActiveAndEnabled)
                    {
                        raycaster.Raycast(eventData, raycastResults);
                    }
                }
            }
            // Indices follow the order results were added, canvases first, then colliders; Unity
            // first sorts all results by camera depth, sorting layer and order, depth and
            // distance.
            for (int i = 0; i < raycastResults.Count; i++)
            {
                RaycastResult result = raycastResults[i];
                result.index = i;
                raycastResults[i] = result;
            }
        }

        /// <summary>Adds the colliders under the pointer as seen through a camera, nearest first.</summary>
        internal static void RaycastThroughCamera(Camera camera, int mask, BaseRaycaster module, PointerEventData eventData, List<RaycastResult> results)
        {
            if (camera == null)
            {
                return;
            }
            Rect pixels = camera.pixelRect;
            Vector2 position = eventData.position;
            if (!pixels.Contains(position))
            {
                return;
            }
            Ray ray = camera.ScreenPointToRay(position);
            float along = Vector3.Dot(ray.direction, camera.transform.forward);
            float distance = along > 1e-6f ? (camera.farClipPlane - camera.nearClipPlane) / along : Mathf.Infinity;
            RaycastHit[] hits = Physics.RaycastAll(ray, distance, mask);
            for (int i = 0; i < hits.Length; i++)
            {
                RaycastResult result = new RaycastResult();
                result.gameObject = hits[i].collider.gameObject;
                result.module = module;
                result.distance = hits[i].distance;
                result.worldPosition = hits[i].point;
                result.worldNormal = hits[i].normal;
                result.screenPosition = position;
                result.eventCamera = camera;
                results.Add(result);
            }
        }

        #region Pointer processing

        private PointerEventData GetPointerData(int id)
        {
            PointerEventData data;
            if (!m_PointerData.TryGetValue(id, out data))
            {
                data = new PointerEventData(this);
                data.pointerId = id;
                m_PointerData[id] = data;
            }
            return data;
        }

        private void ProcessTouches()
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < touches.Length; i++)
            {
                Touch touch = touches[i];
                bool pressed = touch.phase == TouchPhase.Began;
                bool released = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
                PointerEventData data = GetPointerData(touch.fingerId);
                data.Reset();
                if (pressed)
                {
                    data.position = touch.position;
                    data.delta = Vector2.zero;
                }
                else
                {
                    data.delta = touch.position - data.position;
                    data.position = touch.position;
                }
                data.button = PointerEventData.InputButton.Left;
                RaycastAll(data, m_RaycastResultCache);
                data.pointerCurrentRaycast = FindFirstRaycast(m_RaycastResultCache);
                m_RaycastResultCache.Clear();

                // A finger that moves and lifts in the same frame still drags to where it lifts.
                if (released && !pressed && data.delta != Vector2.zero)
                {
                    // Unity's touch module has no such step: a finger released in a frame gets
                    // only the press and release handling, so its last move sends no drag event.
                    ProcessMove(data);
                    ProcessDrag(data);
                }
                ProcessTouchPress(data, pressed, released);
                if (!released)
                {
                    ProcessMove(data);
                    ProcessDrag(data);
                }
                else
                {
                    m_PointerData.Remove(touch.fingerId);
                }
            }
        }

        private static RaycastResult FindFirstRaycast(List<RaycastResult> candidates)
        {
            for (int i = 0; i < candidates.Count; i++)
            {
                if (candidates[i].gameObject != null)
                {
                    return candidates[i];
                }
            }
            return new RaycastResult();
        }

        private void ProcessTouchPress(PointerEventData pointerEvent, bool pressed, bool released)
        {
            GameObject currentOverGo = pointerEvent.pointerCurrentRaycast.gameObject;
            if (pressed)
            {
                pointerEvent.eligibleForClick = true;
                pointerEvent.delta = Vector2.zero;
                pointerEvent.dragging = false;
                pointerEvent.useDragThreshold = true;
                pointerEvent.pressPosition = pointerEvent.position;
                pointerEvent.pointerPressRaycast = pointerEvent.pointerCurrentRaycast;

                // The press leaves the selected object as it is; Unity's module deselects it here
                // when the pressed object's select handler is a different object.
                if (pointerEvent.pointerEnter != currentOverGo)
                {
                    HandlePointerExitAndEnter(pointerEvent, currentOverGo);
                    pointerEvent.pointerEnter = currentOverGo;
                }

                GameObject newPressed = ExecuteEvents.ExecuteHierarchy(currentOverGo, pointerEvent, ExecuteEvents.pointerDownHandler);
                GameObject newClick = ExecuteEvents.GetEventHandler<IPointerClickHandler>(currentOverGo);
                if (newPressed == null)
                {
                    newPressed = newClick;
                }

                float time = Time.unscaledTime;
                if (newPressed == pointerEvent.lastPress)
                {
                    float diff = time - pointerEvent.clickTime;
                    pointerEvent.clickCount = diff < 0.3f ? pointerEvent.clickCount + 1 : 1;
                }
                else
                {
                    pointerEvent.clickCount = 1;
                }
                pointerEvent.clickTime = time;

                SetPointerPress(pointerEvent, newPressed);
                pointerEvent.rawPointerPress = currentOverGo;
                pointerEvent.pointerClick = newClick;

                pointerEvent.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(currentOverGo);
                if (pointerEvent.pointerDrag != null)
                {
                    ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.initializePotentialDrag);
                }
            }

            if (released)
            {
                ExecuteEvents.Execute(pointerEvent.pointerPress, pointerEvent, ExecuteEvents.pointerUpHandler);

                GameObject pointerClickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(currentOverGo);
                if (pointerEvent.pointerClick != null && pointerEvent.pointerClick == pointerClickHandler && pointerEvent.eligibleForClick)
                {
                    ExecuteEvents.Execute(pointerEvent.pointerClick, pointerEvent, ExecuteEvents.pointerClickHandler);
                }
                if (pointerEvent.pointerDrag != null && pointerEvent.dragging)
                {
                    ExecuteEvents.ExecuteHierarchy(currentOverGo, pointerEvent, ExecuteEvents.dropHandler);
                }

                pointerEvent.eligibleForClick = false;
                SetPointerPress(pointerEvent, null);
                pointerEvent.rawPointerPress = null;
                pointerEvent.pointerClick = null;

                if (pointerEvent.pointerDrag != null && pointerEvent.dragging)
                {
                    ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.endDragHandler);
                }
                pointerEvent.dragging = false;
                pointerEvent.pointerDrag = null;

                HandlePointerExitAndEnter(pointerEvent, null);
                pointerEvent.pointerEnter = null;
            }
        }

        private static void SetPointerPress(PointerEventData pointerEvent, GameObject value)
        {
            if (pointerEvent.pointerPress != value)
            {
                pointerEvent.lastPress = pointerEvent.pointerPress;
                pointerEvent.pointerPress = value;
            }
        }

        private void ProcessMove(PointerEventData pointerEvent)
        {
            HandlePointerExitAndEnter(pointerEvent, pointerEvent.pointerCurrentRaycast.gameObject);
        }

        private void ProcessDrag(PointerEventData pointerEvent)
        {
            if (!pointerEvent.IsPointerMoving() || pointerEvent.pointerDrag == null)
            {
                return;
            }
            if (!pointerEvent.dragging && ShouldStartDrag(pointerEvent.pressPosition, pointerEvent.position, pixelDragThreshold, pointerEvent.useDragThreshold))
            {
                ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.beginDragHandler);
                pointerEvent.dragging = true;
            }
            if (pointerEvent.dragging)
            {
                if (pointerEvent.pointerPress != pointerEvent.pointerDrag)
                {
                    ExecuteEvents.Execute(pointerEvent.pointerPress, pointerEvent, ExecuteEvents.pointerUpHandler);
                    pointerEvent.eligibleForClick = false;
                    SetPointerPress(pointerEvent, null);
                    pointerEvent.rawPointerPress = null;
                }
                if (pointerEvent.pointerDrag != null)
                {
                    ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.dragHandler);
                }
            }
        }

        private static bool ShouldStartDrag(Vector2 pressPos, Vector2 currentPos, float threshold, bool useDragThreshold)
        {
            if (!useDragThreshold)
            {
                return true;
            }
            return (pressPos - currentPos).sqrMagnitude >= threshold * threshold;
        }

        private static GameObject FindCommonRoot(GameObject g1, GameObject g2)
        {
            if (g1 == null || g2 == null)
            {
                return null;
            }
            Transform t1 = g1.transform;
            while (t1 != null)
            {
                Transform t2 = g2.transform;
                while (t2 != null)
                {
                    if (t1 == t2)
                    {
                        return t1.gameObject;
                    }
                    t2 = t2.parent;
                }
                t1 = t1.parent;
            }
            return null;
        }

        private static void HandlePointerExitAndEnter(PointerEventData currentPointerData, GameObject newEnterTarget)
        {
            if (newEnterTarget == null || currentPointerData.pointerEnter == null)
            {
                for (int i = 0; i < currentPointerData.hovered.Count; i++)
                {
                    ExecuteEvents.Execute(currentPointerData.hovered[i], currentPointerData, ExecuteEvents.pointerExitHandler);
                }
                currentPointerData.hovered.Clear();
                if (newEnterTarget == null)
                {
                    currentPointerData.pointerEnter = null;
                    return;
                }
            }
            if (currentPointerData.pointerEnter == newEnterTarget)
            {
                return;
            }
            GameObject commonRoot = FindCommonRoot(currentPointerData.pointerEnter, newEnterTarget);
            if (currentPointerData.pointerEnter != null)
            {
                Transform t = currentPointerData.pointerEnter.transform;
                while (t != null)
                {
                    if (commonRoot != null && commonRoot.transform == t)
                    {
                        break;
                    }
                    ExecuteEvents.Execute(t.gameObject, currentPointerData, ExecuteEvents.pointerExitHandler);
                    currentPointerData.hovered.Remove(t.gameObject);
                    t = t.parent;
                }
            }
            currentPointerData.pointerEnter = newEnterTarget;
            Transform enter = newEnterTarget.transform;
            while (enter != null && enter.gameObject != commonRoot)
            {
                ExecuteEvents.Execute(enter.gameObject, currentPointerData, ExecuteEvents.pointerEnterHandler);
                currentPointerData.hovered.Add(enter.gameObject);
                enter = enter.parent;
            }
        }

        #endregion
    }
}
