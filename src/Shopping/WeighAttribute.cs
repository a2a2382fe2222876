/*
 * Binds one fruit type and a count to one of two WeightMessage rows, then forwards matching picks
 * to that row. SetUiAttribute must run before any check, because it stores the chosen row in
 * m_pointer, which DetectImage calls. When the row reports its final tick, m_callBack runs if one
 * is set.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Shopping
{
    public class WeighAttribute : UiAttribute
    {
        public FruitType m_currentType;
        public int m_targetNum;
        public int m_target;
        public WeightMessage m_nodeOne;
        public WeightMessage m_nodeTwo;
        public WeightMessage m_pointer;
        public UnityAction m_callBack;
        public override void SetUiAttribute(object m_enum, int targetNum)
        {
            m_currentType = (FruitType)m_enum;
            m_targetNum = targetNum;
            // A count above 1 selects m_nodeOne and a count of 1 or less selects m_nodeTwo; the
            // weight round passes 1.
            if (targetNum > 1)
            {
                m_nodeOne.m_fruitType = m_currentType;
                m_nodeOne.targetNum = targetNum;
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
        public bool CheckUiIsCorrect(FruitType m_type)
        {
            // A match returns true even if nothing is left to tick.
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
