// A plain stand-in for part of Unity's engine (UnityEngine.UI Selectable, Button), written for this project.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the interactive UI controls: whether the control takes input, and the graphic it
    /// would tint. It handles pointer down/up/enter/exit, as Unity's does, so those events stop here.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        private bool m_Interactable = true;

        /// <summary>The graphic the control would tint.</summary>
        public Graphic targetGraphic;

        /// <summary>Whether the control takes input.</summary>
        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>The target graphic as an Image.</summary>
        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        /// <summary>Whether the control takes input now.</summary>
        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }

        /// <summary>Finds the target graphic on the object if none was set.</summary>
        protected override void Awake()
        {
            base.Awake();
            if (targetGraphic == null)
            {
                targetGraphic = GetComponent<Graphic>();
            }
        }

        /// <summary>The pointer was pressed on the control.</summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        /// <summary>The pointer that pressed the control was released.</summary>
        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        /// <summary>The pointer entered the control.</summary>
        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        /// <summary>The pointer left the control.</summary>
        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }

    /// <summary>
    /// A button: a click on it (press and release over it) invokes onClick while it is active
    /// and interactable.
    /// </summary>
    public class Button : Selectable, IPointerClickHandler
    {
        /// <summary>The event a click invokes.</summary>
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        /// <summary>The event a click invokes.</summary>
        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>Invokes onClick for a left click.</summary>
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
