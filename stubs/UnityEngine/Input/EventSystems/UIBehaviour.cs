// A plain stand-in for part of Unity's engine (UIBehaviour, BaseRaycaster, PhysicsRaycaster), written for this project.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI and event system components: the lifetime messages as overridable methods.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual bool IsActive() => isActiveAndEnabled;
    }

    /// <summary>Base of the components that find objects under a pointer.</summary>
    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract Camera eventCamera { get; }

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        public virtual int sortOrderPriority => int.MinValue;
    }

    /// <summary>Raycasts the 3D colliders through the camera on its object, for the event system.</summary>
    public class PhysicsRaycaster : BaseRaycaster
    {
        public LayerMask eventMask = -1;

        public override Camera eventCamera
        {
            get
            {
                Camera camera = GetComponent<Camera>();
                return camera != null ? camera : Camera.main;
            }
        }

        public int finalEventMask
        {
            get
            {
                Camera camera = eventCamera;
                return camera != null ? camera.cullingMask & eventMask : eventMask;
            }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            EventSystem.RaycastThroughCamera(eventCamera, finalEventMask, this, eventData, resultAppendList);
        }
    }
}
