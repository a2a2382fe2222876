/*
 * Runs one snack round. EnterState binds each snack in m_baseData to an entry, then briefly pulses
 * the entries. RefreshStage sends each pick to every bound entry. Each entry calls SliderLine when
 * its single picture is ticked, and Exit runs the completion action.
 */
using UnityEngine;
using DG.Tweening;

namespace Shopping
{
    public class SnackSlider : BaseSlider
    {
        private SnackType m_type;
        public SnackAttribute[] m_fruitAttributeList;
       
        public override void EnterState()
        {
            base.EnterState();

            // m_length bounds every later loop; m_fruitAttributeList must hold at least this many
            // entries, or indexing fails.
            m_length = m_baseData.m_snackType.Count;
            for (int i = 0; i < m_baseData.m_snackType.Count; i++)
            {
                m_type = m_baseData.m_snackType[i];
                // SliderLine is assigned as the callback, so an entry's completion runs this
                // slider's SliderLine.
                m_fruitAttributeList[i].m_callBack = SliderLine;
                // A count of 1 makes every snack use its entry's single-picture m_nodeTwo row.
                m_fruitAttributeList[i].SetUiAttribute(m_type, 1);
            }
            
            // After one second, each row's first child scales to 0.8, 1.1, 0.8 and then 1, which
            // takes 0.9 seconds.
            DOVirtual.DelayedCall(1, () =>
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
        }
        public void Update()
        {

        }
        /// <summary>
        /// Every entry set up this round is checked against the picked snack, and only those of
        /// the same type tick.
        /// </summary>
        public override void RefreshStage(object m_type)
        {
            this.m_type = (SnackType)m_type;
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
            if(m_completeAction!=null)
                m_completeAction();
        }
    }
}
