using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Shopping
{
    /// <summary>
    /// A shelf item the child taps to pick: it leaves the shelf and tells its list row.
    /// </summary>
    public class ItemCallBack : MonoBehaviour, ICallBack, IPointerClickHandler
    {
        /// <summary>The index of the item's list row.</summary>
        public int m_row;
        /// <summary>The item's type, as its number in the row's enum.</summary>
        public int m_type;
        private UnityAction<int, object> m_callBack;

        /// <summary>Sets what a pick calls with the row and the type.</summary>
        public void Register(UnityAction<int, object> m_callBack)
        {
            this.m_callBack = m_callBack;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            gameObject.SetActive(false);
            m_callBack(m_row, m_type);
        }
    }
}
