/*
 * Runs one tool round. Awake records each entry's home position. EnterState binds each tool in
 * m_baseData to an entry, pulses the entries after 0.5 seconds and sets isGuideOver after 1.5
 * seconds. Once isGuideOver is set, Update scrolls the entries in a loop when there are more than
 * three. RefreshStage forwards picks to the entries. Exit puts the entries back at their home
 * positions and then runs the completion action.
 */
using UnityEngine;
using DG.Tweening;

namespace Shopping
{
    public class ToolSlider : BaseSlider
    {

        private ToyType m_type;
        public ToolAttribute[] m_fruitAttributeList;

        private Vector2[] m_defaultPosition;

        private RectTransform[] m_defaultItem;

        public void Awake()
        {
            // Home positions are taken once, before any scrolling moves the entries, so Exit can
            // restore them.
            m_defaultPosition = new Vector2[m_fruitAttributeList.Length];
            for (int i = 0; i < m_defaultPosition.Length; i++)
            {
                m_defaultPosition[i] = m_fruitAttributeList[i].GetComponent<RectTransform>().anchoredPosition;
            }
        }

        public override void EnterState()
        {
            base.EnterState();
            m_length = m_baseData.m_toyType.Count;

            // Only the entries bound this round are cached, and only those scroll.
            m_defaultItem = new RectTransform[m_length];
            for (int i = 0; i < m_baseData.m_toyType.Count; i++)
            {
                m_type = m_baseData.m_toyType[i];
                m_fruitAttributeList[i].m_callBack = SliderLine;
                // A count of 1 makes each tool use its single-picture m_nodeTwo row.
                m_fruitAttributeList[i].SetUiAttribute(m_type, 1);
                m_defaultItem[i] = m_fruitAttributeList[i].GetComponent<RectTransform>();
            }
            DOVirtual.DelayedCall(0.5f, () =>
            {
                for (int i = 0; i < m_length; i++)
                {
                    Sequence sequence = DOTween.Sequence();
                    sequence.Append(m_fruitAttributeList[i].m_pointer.transform.GetChild(0).DOScale(0.8f, 0.2f).SetEase(Ease.Linear));
                    sequence.Append(m_fruitAttributeList[i].m_pointer.transform.GetChild(0).DOScale(1.1f, 0.3f).SetEase(Ease.Linear));
                    sequence.Append(m_fruitAttributeList[i].m_pointer.transform.GetChild(0).DOScale(0.8f, 0.2f).SetEase(Ease.Linear));
                    sequence.Append(m_fruitAttributeList[i].m_pointer.transform.GetChild(0).DOScale(1f, 0.2f).SetEase(Ease.OutBack));
                }
            });
            // Scrolling in Update waits for this flag, so the entries stay still during the pulse.
            DOVirtual.DelayedCall(1.5f, () =>
            {
                isGuideOver = true;
            });
        }
        public void Update()
        {
            // Three or fewer entries never scroll.
            if (isGuideOver && m_length > 3)
            {
                for (int i = 0; i < m_length; i++)
                {
                    // Each entry moves left at 40 units per second, independent of frame rate.
                    m_defaultItem[i].anchoredPosition += new Vector2(Time.deltaTime * -40, 0);
                    if (m_defaultItem[i].anchoredPosition.x < -64.5f)
                    {
                        // An entry that passes x = -64.5 jumps to the right end; with 5 entries it
                        // lands at 4 * 131 + 64.5 = 588.5.
                        m_defaultItem[i].anchoredPosition = new Vector2((m_length - 1) * 131 + 64.5f, m_defaultItem[i].anchoredPosition.y);
                    }
                }
            }
        }
        public override void RefreshStage(object m_type)
        {
            this.m_type = (ToyType)m_type;
            // Only the entries set up this round are checked.
            for (int i = 0; i < m_length; i++)
            {
                m_fruitAttributeList[i].CheckUiIsCorrect(this.m_type);
            }
        }
        public override void SliderLine()
        {
           base.SliderLine();
        }
        public override void Exit()
        {
            for (int i = 0; i < m_defaultItem.Length; i++)
            {
                // The restore runs before the completion action, so the next round starts from the
                // home layout.
                m_defaultItem[i].anchoredPosition = m_defaultPosition[i];
            }
            if (m_completeAction!=null)
                m_completeAction();
        }
    }
}
