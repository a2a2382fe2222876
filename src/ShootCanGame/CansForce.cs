using UnityEngine;

namespace ShootCanGame
{
    /// <summary>
    /// A can's root: plays its hit effect.
    /// </summary>
    public class CansForce : MonoBehaviour
    {
        public ParticleSystem m_effect;

        /// <summary>
        /// Plays the hit effect.
        /// </summary>
        public void PlayEffect()
        {
            m_effect.Play();
        }
    }
}
