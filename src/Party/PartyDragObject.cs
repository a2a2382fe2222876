using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party
{
    /// <summary>
    /// A prop the finger drags: while draggable it follows the finger at its own depth, grown by
    /// ScaleSize; subclasses decide on the drop through onDragEnd and move it back to
    /// originalPosition.
    /// </summary>
    public class PartyDragObject : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        protected bool canDrag;
        protected Vector3 originalPosition;
        protected Vector3 originalScale;
        /// <summary>
        /// The size while dragged, relative to originalScale.
        /// </summary>
        protected float ScaleSize = 1;

        protected Action<PointerEventData> onDragBegin;
        protected Action<PointerEventData> onDraging;
        protected Action<PointerEventData> onDragEnd;

        private Action onControlDown;
        private Action onControlUp;
        private bool isDragging;
        private float dragDepth;

        protected virtual void Start()
        {
            Init();
        }

        protected virtual void Update()
        {
        }

        /// <summary>
        /// Takes the present place and size as the ones to return to.
        /// </summary>
        public void Init()
        {
            originalPosition = transform.localPosition;
            originalScale = transform.localScale;
        }

        public void SetCanDrag(bool canDrag)
        {
            this.canDrag = canDrag;
        }

        /// <summary>
        /// Callbacks for a finger pressing and lifting on the prop (the building pauses its tips).
        /// </summary>
        public void SetControlListener(Action down, Action up)
        {
            onControlDown = down;
            onControlUp = up;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (onControlDown != null) onControlDown();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (onControlUp != null) onControlUp();
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            isDragging = canDrag;
            if (isDragging)
            {
                dragDepth = Camera.main.WorldToScreenPoint(transform.position).z;
                transform.localScale = originalScale * ScaleSize;
                Utility.ChangeLayer(gameObject, LayersName.DragObject);
                if (onDragBegin != null) onDragBegin(eventData);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (isDragging)
            {
                transform.position = Camera.main.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, dragDepth));
                if (onDraging != null) onDraging(eventData);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (isDragging)
            {
                isDragging = false;
                if (onDragEnd != null) onDragEnd(eventData);
            }
        }
    }
}
