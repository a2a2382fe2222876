/*
 * Gives a component Unity's pointer and drag events as empty virtual methods, so a subclass
 * overrides only the ones it needs. The EventSystem raises these events, and only for objects its
 * raycasters can hit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Shopping
{
    /// <summary>
    /// Base of an item the finger presses and drags.
    /// </summary>
    public class BaseClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Does nothing here; override it to react.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
