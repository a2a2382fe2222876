using UnityEngine;

namespace Shopping
{
    /// <summary>
    /// A bag for one kind of fruit.
    /// </summary>
    public class FruitTag : MonoBehaviour
    {
        /// <summary>The kind of fruit the bag takes.</summary>
        public FruitType m_fruitTag;
        /// <summary>The last target point filled; 0 is the bags' mouth.</summary>
        public int m_positionId;
        /// <summary>满 once every slot is taken.</summary>
        public BagState m_state;

        /// <summary>Whether the bag takes no more fruit.</summary>
        public bool IsFull()
        {
            return m_state == BagState.满;
        }

        /// <summary>Marks the bag full once its last slot is taken.</summary>
        public void JudgeIsFull()
        {
            if (m_positionId >= (HelperSingleton<BaseSubSceneManager>.Instance as SubFruitManager).m_targetPoint.Length - 1)
            {
                m_state = BagState.满;
            }
        }
    }
}
