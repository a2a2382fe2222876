using UnityEngine;

namespace ShootCanGame
{
    /// <summary>
    /// Removes a thrown ball (its whole object) a while after it first hits something.
    /// </summary>
    public class LifeTime : MonoBehaviour
    {
        /// <summary>
        /// Seconds left.
        /// </summary>
        public float m_lifeTime = 2f;

        private void Update()
        {
            m_lifeTime -= Time.deltaTime;
            if (m_lifeTime <= 0)
            {
                Destroy(transform.root.gameObject);
            }
        }
    }
}
