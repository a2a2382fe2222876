using UnityEngine;

namespace ShootCanGame
{
    /// <summary>
    /// The bowling scene's UI: the aiming guide and the progress slider.
    /// </summary>
    public class CanvaManager : Singleton<CanvaManager>
    {
        /// <summary>
        /// The finger hint, hidden at the first press on a ball.
        /// </summary>
        public GameObject m_guide;
        public SliderControl m_sliderControl;
    }
}
