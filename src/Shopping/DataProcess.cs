/*
 * Copies the current shopping selection from SubSceneManager's type arrays into CommonData's
 * bought lists for each category.
 */
using UnityEngine;
namespace Shopping
{
    public class DataProcess : MonoBehaviour
    {
        /// <summary>
        /// 购买完成数据的同意处理
        /// </summary>
        public void PurchaseMessageProcess()
        {
            // New lists replace any earlier ones, so each call keeps only the current selection,
            // and anyone holding the old list objects still sees the old contents. AddRange throws
            // if a source array is null.
            CommonData.BoughtDecoration = new System.Collections.Generic.List<DecorateType>();
            CommonData.BoughtSnack = new System.Collections.Generic.List<SnackType>();
            CommonData.BoughtFruit = new System.Collections.Generic.List<FruitType>();
            CommonData.BoughtItem = new System.Collections.Generic.List<ToyType>();
            CommonData.BoughtBeverage = new System.Collections.Generic.List<Beverage>();
            CommonData.BoughtFruit.AddRange(SubSceneManager.Instance.m_fruitTypeArray);
            CommonData.BoughtSnack.AddRange(SubSceneManager.Instance.m_snackTypeArray);
            CommonData.BoughtItem.AddRange(SubSceneManager.Instance.m_toyTypeArray);
            CommonData.BoughtDecoration.AddRange(SubSceneManager.Instance.m_decorateTypeArray);
            CommonData.BoughtBeverage.AddRange(SubSceneManager.Instance.m_beverageArray);
        }
    }

}
