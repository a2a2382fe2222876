// A plain stand-in for part of Unity's engine (UIBehaviour, BaseRaycaster, PhysicsRaycaster), written for this project.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of the UI and event system components: the lifetime messages as overridable methods.
    /// </summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        /// <summary>Unity's Awake message.</summary>
        protected virtual void Awake()
        {
        }

        /// <summary>Unity's OnEnable message.</summary>
        protected virtual void OnEnable()
        {
        }

        /// <summary>Unity's Start message.</summary>
        protected virtual void Start()
        {
        }

        /// <summary>Unity's OnDisable message.</summary>
        protected virtual void OnDisable()
        {
        }

        /// <summary>Unity's OnDestroy message.</summary>
        protected virtual void OnDestroy()
        {
        }

        /// <summary>Whether the component is enabled on an active object.</summary>
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }

        /// <summary>Whether the component was destroyed.</summary>
        public bool IsDestroyed()
        {
            return this == null;
        }
    }

    /// <summary>
    /// Base of the components that find objects under a pointer. A scene needs none: without
    /// them the event system raycasts every canvas and, through Camera.main, the 3D colliders.
    /// A disabled raycaster turns its part off.
    /// </summary>
    public abstract class BaseRaycaster : UIBehaviour
    {
        /// <summary>The camera the raycaster casts through (null for an overlay canvas).</summary>
        public abstract Camera eventCamera { get; }

        /// <summary>Adds the objects under the pointer to the list.</summary>
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        /// <summary>Priority of the raycaster's results among others.</summary>
        public virtual int sortOrderPriority
        {
            get { return int.MinValue; }
        }

        /// <summary>Render order priority of the raycaster's results among others.</summary>
        public virtual int renderOrderPriority
        {
            get { return int.MinValue; }
        }
    }

    /// <summary>
    /// Raycasts the 3D colliders through the camera on its object, for the event system. When a
    /// scene has any PhysicsRaycaster, 3D hits come only from the enabled ones.
    /// </summary>
    public class PhysicsRaycaster : BaseRaycaster
    {
        /// <summary>Layers that can receive events (combined with the camera's culling mask).</summary>
        public LayerMask eventMask = -1;

        /// <summary>The camera on this object, or Camera.main.</summary>
        public override Camera eventCamera
        {
            get
            {
                Camera camera = GetComponent<Camera>();
                return camera != null ? camera : Camera.main;
            }
        }

        /// <summary>The layers hit: the camera's culling mask and the event mask.</summary>
        public int finalEventMask
        {
            get
            {
                Camera camera = eventCamera;
                return camera != null ? camera.cullingMask & eventMask : eventMask;
            }
        }

        /// <summary>Adds the colliders under the pointer, nearest first.</summary>
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            EventSystem.RaycastThroughCamera(eventCamera, finalEventMask, this, eventData, resultAppendList);
        }
    }
}
