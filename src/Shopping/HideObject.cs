using UnityEngine;

namespace Shopping
{
    /// <summary>
    /// Hides the aisle's sections the character is not in.
    /// </summary>
    public class HideObject : Singleton<HideObject>
    {
        public GameObject m_downObject;
        public GameObject m_upObject;
        public GameObject m_middleObject;

        /// <summary>Hides (true) or shows the lower section.</summary>
        public void HideDownObject(bool isHide)
        {
            m_downObject.SetActive(!isHide);
        }

        /// <summary>Hides (true) or shows the upper section.</summary>
        public void HideUpObject(bool isHide)
        {
            m_upObject.SetActive(!isHide);
        }

        /// <summary>Hides (true) or shows the middle section.</summary>
        public void HideMiddleObject(bool isHide)
        {
            m_middleObject.SetActive(!isHide);
        }
    }
}
