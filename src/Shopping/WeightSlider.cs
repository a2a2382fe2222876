/*
 * Runs one weighing round. EnterState binds each fruit in m_baseData to an entry with a count of
 * 1. RefreshStage checks a picked fruit against every bound entry, and each completed entry calls
 * SliderLine. Exit runs the completion action if one is set.
 */
using UnityEngine;
using DG.Tweening;

namespace Shopping
{
    public class WeightSlider : BaseSlider
    {
        private FruitType m_fruitType;
        private SnackType m_snacktype;
        public WeighAttribute[] m_fruitAttributeList;

        public override void EnterState()
        {
            base.EnterState();
            m_length = m_baseData.m_fruitType.Count;
            for (int i = 0; i < m_baseData.m_fruitType.Count; i++)
            {
                m_fruitType = m_baseData.m_fruitType[i];
                m_fruitAttributeList[i].m_callBack = SliderLine;
                m_fruitAttributeList[i].SetUiAttribute(m_fruitType, 1);
            }
        }
        public override void RefreshStage(object m_type)
        {
            this.m_fruitType = (FruitType)m_type;
            // The loop bound is re-read from m_baseData, so the list must still hold this round's
            // fruits when a pick arrives.
            for (int i = 0; i < m_baseData.m_fruitType.Count; i++)
            {
                m_fruitAttributeList[i].CheckUiIsCorrect(m_fruitType);

            }
        }
        public override void SliderLine()
        {
            base.SliderLine();
        }
        public override void Exit()
        {
            if (m_completeAction!=null)
                m_completeAction();
        }
    }
}
