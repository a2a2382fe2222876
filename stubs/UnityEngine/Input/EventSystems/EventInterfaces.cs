// A plain stand-in for part of Unity's engine (UnityEngine.EventSystems handler interfaces), written for this project.
namespace UnityEngine.EventSystems
{
    /// <summary>Base of every event handler interface.</summary>
    public interface IEventSystemHandler
    {
    }

    /// <summary>Receives the pointer entering the object.</summary>
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        /// <summary>The pointer entered the object.</summary>
        void OnPointerEnter(PointerEventData eventData);
    }

    /// <summary>Receives the pointer leaving the object.</summary>
    public interface IPointerExitHandler : IEventSystemHandler
    {
        /// <summary>The pointer left the object.</summary>
        void OnPointerExit(PointerEventData eventData);
    }

    /// <summary>Receives a press on the object.</summary>
    public interface IPointerDownHandler : IEventSystemHandler
    {
        /// <summary>The pointer was pressed on the object.</summary>
        void OnPointerDown(PointerEventData eventData);
    }

    /// <summary>Receives the release of a press that began on the object.</summary>
    public interface IPointerUpHandler : IEventSystemHandler
    {
        /// <summary>The pointer that pressed the object was released.</summary>
        void OnPointerUp(PointerEventData eventData);
    }

    /// <summary>Receives a press and release on the same object.</summary>
    public interface IPointerClickHandler : IEventSystemHandler
    {
        /// <summary>The object was clicked.</summary>
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>Receives the press that may become a drag.</summary>
    public interface IInitializePotentialDragHandler : IEventSystemHandler
    {
        /// <summary>A drag target was found on press.</summary>
        void OnInitializePotentialDrag(PointerEventData eventData);
    }

    /// <summary>Receives the start of a drag.</summary>
    public interface IBeginDragHandler : IEventSystemHandler
    {
        /// <summary>The pointer moved past the drag threshold.</summary>
        void OnBeginDrag(PointerEventData eventData);
    }

    /// <summary>Receives each move of a drag.</summary>
    public interface IDragHandler : IEventSystemHandler
    {
        /// <summary>The dragging pointer moved.</summary>
        void OnDrag(PointerEventData eventData);
    }

    /// <summary>Receives the end of a drag.</summary>
    public interface IEndDragHandler : IEventSystemHandler
    {
        /// <summary>The dragging pointer was released.</summary>
        void OnEndDrag(PointerEventData eventData);
    }

    /// <summary>Receives a drag released over the object.</summary>
    public interface IDropHandler : IEventSystemHandler
    {
        /// <summary>A drag ended over the object.</summary>
        void OnDrop(PointerEventData eventData);
    }
}
