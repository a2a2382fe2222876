/*
 * Copies the visit's lists to buy from the SubSceneManager into lists of its own on wake, so
 * changing these lists leaves the visit's arrays as they were.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Shopping
{
    /// <summary>
    /// The round's lists the rows show, taken from the visit's lists to buy.
    /// </summary>
    public class GDataManager : MonoBehaviour
    {
        public List<FruitType> m_fruitType;
        public List<SnackType> m_snackType;
        public List<ToyType> m_toyType;
        public List<DecorateType> m_decorateType;

        private void Awake()
        {
            // The copies are empty if this runs before SubSceneManager.Awake has taken the party's
            // lists, because those arrays start with no items.
            m_fruitType = new List<FruitType>(SubSceneManager.Instance.m_fruitTypeArray);
            m_snackType = new List<SnackType>(SubSceneManager.Instance.m_snackTypeArray);
            m_toyType = new List<ToyType>(SubSceneManager.Instance.m_toyTypeArray);
            m_decorateType = new List<DecorateType>(SubSceneManager.Instance.m_decorateTypeArray);
        }
    }
}
