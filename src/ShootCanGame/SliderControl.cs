using UnityEngine;
using UnityEngine.UI;

namespace ShootCanGame
{
    /// <summary>
    /// The progress slider: fallen cans of the level against its target.
    /// </summary>
    public class SliderControl : MonoBehaviour
    {
        public Image m_fill;

        /// <summary>
        /// Shows the current level's progress.
        /// </summary>
        public void SetCurrentProcess()
        {
            BaseBolwingMode _mode = CanSpawnManager.Instance.m_point;
            m_fill.fillAmount = Mathf.Clamp01((float)_mode.m_currentCount / _mode.m_targetNum);
        }
    }
}
