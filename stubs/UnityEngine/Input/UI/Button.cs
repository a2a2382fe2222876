// A plain stand-in for part of Unity's engine (UnityEngine.UI Selectable, Button), written for this project.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Base of the interactive UI controls: whether the control takes input, and the graphic it would tint.</summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        private bool m_Interactable = true;

        public Graphic targetGraphic;

        public bool interactable
        {
            get => m_Interactable;
            set => m_Interactable = value;
        }

        public virtual bool IsInteractable() => m_Interactable;

        protected override void Awake()
        {
            base.Awake();
            if (targetGraphic == null)
            {
                targetGraphic = GetComponent<Graphic>();
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }

    /// <summary>A button: a click on it (press and release over it) invokes onClick while it is active and interactable.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        /// <summary>The event a click invokes.</summary>
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get => m_OnClick;
            set => m_OnClick = value;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            Press();
        }

        private void Press()
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            m_OnClick.Invoke();
        }
    }
}
