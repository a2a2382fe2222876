using UnityEngine;

namespace Shopping
{
    /// <summary>
    /// The fruit bags, its children.
    /// </summary>
    public class BagsManager : MonoBehaviour
    {
        /// <summary>
        /// Shows the mark (child 0) of the bag for the fruit in hand and hides the others.
        /// </summary>
        public void ChooseTagsPlastic(FruitType m_type)
        {
            foreach (FruitTag _bag in GetComponentsInChildren<FruitTag>())
            {
                _bag.transform.GetChild(0).gameObject.SetActive(_bag.m_fruitTag == m_type);
            }
        }
    }
}
