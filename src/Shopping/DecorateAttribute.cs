/*
 * Binds one decoration type and a count to one of two DecorateMessages rows, then forwards
 * matching picks to that row. SetUiAttribute must run before any check, because it picks the row
 * and stores it in m_pointer, which DetectImage calls. When the row reports its final tick,
 * m_callBack runs if one is set.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Shopping
{
    public class DecorateAttribute : UiAttribute
    {
        public DecorateType m_currentType;
        public int m_targetNum;
        public int m_target;
        public DecorateMessages m_nodeOne;
        public DecorateMessages m_nodeTwo;
        public DecorateMessages m_pointer;
        public UnityAction m_callBack;
        public override void SetUiAttribute(object m_enum, int targetNum)
        {
            m_currentType = (DecorateType)m_enum;
            m_targetNum = targetNum;
            // A count above 1 selects m_nodeOne and a count of 1 or less selects m_nodeTwo, so 3
            // uses the first row and 1 uses the second.
            if (targetNum > 1)
            {
                m_nodeOne.m_fruitType = m_currentType;
                m_nodeOne.targetNum = targetNum;
                // The type and count are assigned before activation because the row's OnEnable
                // reads them to lay out its pictures.
                m_nodeOne.gameObject.SetActive(true);
                m_pointer = m_nodeOne;
            }
            else
            {
                m_nodeTwo.m_fruitType = m_currentType;
                m_nodeTwo.targetNum = targetNum;
                m_nodeTwo.gameObject.SetActive(true);
                m_pointer = m_nodeTwo;
            }
        }
        public bool CheckUiIsCorrect(DecorateType m_type)
        {
            // A match spends one tick through DetectImage and returns true even if the row had no
            // pictures left to tick.
            if (m_type == m_currentType)
            {
                DetectImage();
                return true;
            }
            return false;
        }
        public void DetectImage()
        {
            if (m_pointer.CheckIsTrue())
            {
                if(m_callBack!=null)
                    m_callBack();
            }
        }
    }
}
