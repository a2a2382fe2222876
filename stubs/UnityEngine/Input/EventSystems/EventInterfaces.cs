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
        void OnPointerEnter(PointerEventData eventData);
    }

    /// <summary>Receives the pointer leaving the object.</summary>
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    /// <summary>Receives a press on the object.</summary>
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    /// <summary>Receives the release of a press that began on the object.</summary>
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    /// <summary>Receives a press and release on the same object.</summary>
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>Receives the press that may become a drag.</summary>
    public interface IInitializePotentialDragHandler : IEventSystemHandler
    {
        void OnInitializePotentialDrag(PointerEventData eventData);
    }

    /// <summary>Receives the start of a drag.</summary>
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    /// <summary>Receives each move of a drag.</summary>
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    /// <summary>Receives the end of a drag.</summary>
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    /// <summary>Receives a drag released over the object.</summary>
    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
