using UnityEngine;

namespace ShootCanGame
{
    /// <summary>
    /// Marks a ball and its buff.
    /// </summary>
    public class BallTag : MonoBehaviour
    {
        /// <summary>
        /// The ball's buff.
        /// </summary>
        public BowlingBUFFType m_buffType = BowlingBUFFType.普通;
    }
}
