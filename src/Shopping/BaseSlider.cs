using UnityEngine;
using UnityEngine.Events;

namespace Shopping
{
    /// <summary>
    /// Base of a shopping-list row: entered with the round's lists, ticked by RefreshStage, done
    /// when m_length entries are complete.
    /// </summary>
    public class BaseSlider : MonoBehaviour
    {
        /// <summary>The number of entries the row shows.</summary>
        public int m_length;
        /// <summary>The round's lists.</summary>
        public GDataManager m_baseData;
        /// <summary>Called by Exit when the row is done.</summary>
        public UnityAction m_completeAction;
        /// <summary>Whether the row's intro is over.</summary>
        public bool isGuideOver;
        private int m_completeNum;

        /// <summary>Sets the row up anew.</summary>
        public virtual void EnterState()
        {
            m_completeNum = 0;
            isGuideOver = false;
        }

        /// <summary>Ticks the entries of the picked type.</summary>
        public virtual void RefreshStage(object m_type)
        {
        }

        /// <summary>One entry is complete; the last one leaves the row.</summary>
        public virtual void SliderLine()
        {
            if (++m_completeNum >= m_length)
            {
                Exit();
            }
        }

        /// <summary>Leaves the row.</summary>
        public virtual void Exit()
        {
        }
    }
}
