using UnityEngine;

namespace ShootCanGame
{
    /// <summary>
    /// The aiming arrow at the aim origin: turns and stretches with the finger, hidden when it lifts.
    /// </summary>
    public class RotateArrow : Singleton<RotateArrow>
    {
        /// <summary>
        /// Added to the camera's z, the depth of the aiming plane.
        /// </summary>
        public float x1;
        public GameObject m_arrow;

        /// <summary>
        /// Turns the arrow by the angle in degrees from straight ahead.
        /// </summary>
        public void SetRotate(float angle)
        {
            transform.localEulerAngles = new Vector3(0f, 0f, angle);
        }

        /// <summary>
        /// Shows the arrow as long as the drag, wider for the big ball.
        /// </summary>
        public void ShowArrow(float length, bool isBig)
        {
            m_arrow.SetActive(true);
            m_arrow.transform.localScale = new Vector3(isBig ? 1.5f : 1f, length, 1f);
        }

        private void Update()
        {
            if (!Input.GetMouseButton(0))
            {
                m_arrow.SetActive(false);
            }
        }
    }
}
