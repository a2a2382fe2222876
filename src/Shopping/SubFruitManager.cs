using UnityEngine;
using UnityEngine.EventSystems;

namespace Shopping
{
    /// <summary>
    /// The fruit area: one fruit at a time is dragged to its bag.
    /// </summary>
    public class SubFruitManager : BaseSubSceneManager
    {
        /// <summary>Set while a fruit is dragged or moving; no other drag starts.</summary>
        public bool m_hasDrag;
        /// <summary>The 3D input, off while a dropped fruit moves.</summary>
        public PhysicsRaycaster m_system;
        /// <summary>Where an accepted fruit flies: the bags' mouth, then one slot per fruit.</summary>
        public Transform[] m_targetPoint;
        /// <summary>The list row the fruit tick.</summary>
        public BaseSlider m_baseSlider;
        /// <summary>The bags.</summary>
        public BagsManager m_bagsManager;
    }
}
