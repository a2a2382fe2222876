namespace Shopping
{
    /// <summary>
    /// One shopping-list row of decorations; each entry in m_fruitAttributeList shows one
    /// decoration type from m_baseData and reports back through SliderLine when it is complete.
    /// </summary>
    public class DecorateSlider : BaseSlider
    {
        public DecorateAttribute[] m_fruitAttributeList;

        public override void EnterState()
        {
            base.EnterState();
            m_length = m_baseData.m_decorateType.Count;
            for (int i = 0; i < m_length; i++)
            {
                m_fruitAttributeList[i].m_callBack = SliderLine;
                m_fruitAttributeList[i].SetUiAttribute(m_baseData.m_decorateType[i], 1);
            }
        }

        /// <summary>
        /// Every entry set up is checked against the picked decoration; those of its type tick.
        /// </summary>
        public override void RefreshStage(object m_type)
        {
            for (int i = 0; i < m_length; i++)
            {
                m_fruitAttributeList[i].CheckUiIsCorrect((DecorateType)m_type);
            }
        }

        public override void Exit()
        {
            if (m_completeAction != null)
                m_completeAction();
        }
    }
}
