/*
 * Runs the reveal of bought party goods. InitAndRun activates the bar icon for each bought
 * decoration, snack, fruit, toy and drink and lays the icons in a row. A coroutine then has each
 * icon spawn its prefab at scene slots taken from PartyItemPositionManager. The first party visit
 * plays this slowly with pauses and sounds; later visits have no yields, so everything is built
 * within the StartCoroutine call. At the end it calls the supplied callback with the wait flag and
 * destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace Party
{
    public class PartyUIDecorationManager : MonoBehaviour
    {

        #region Public Field
        public List<PartyUIDecorationItem> DecorationList;
        public List<PartyUIDecorationItem> FoodList;
        public List<PartyUIDecorationItem> ItemList;
        public List<PartyUIDecorationItem> FruitList;
        public List<PartyUIDecorationItem> DrinkList;
        public RectTransform DecorationContents;
        #endregion

        #region Private Field
        /// <summary>
        /// Called with needWait at the end of the coroutine, just before the manager destroys
        /// itself.
        /// </summary>
        private Action<bool> runEndAction;

        /// <summary>
        /// Horizontal distance between icons in the bar, and the amount the bar scrolls per
        /// processed icon.
        /// </summary>
        private float cellSpan = 114;
        /// <summary>
        /// Icons in layout order (decorations, snacks, fruits, toys, drinks); the coroutine walks
        /// them in this order.
        /// </summary>
        private List<PartyUIDecorationItem> enableItemList;
        #endregion

        #region Mono


        // Use this for initialization
        void Start()
        {



        }

        #endregion

        #region Public Method
        public void InitAndRun(Action<bool> endCallback)
        {
            runEndAction = endCallback;
            // Running slot index shared by all five categories, so icons pack left to right with
            // no gaps. E.g. two decorations and one snack sit at x = 0, 114 and 228.
            int i = 0;

            enableItemList = new List<PartyUIDecorationItem>();
            //Setup active items
            if (CommonData.BoughtDecoration != null)
            {
                for (int j = 0; j < DecorationList.Count; j++)
                {
                    if (CommonData.BoughtDecoration.Contains(DecorationList[j].DecorationType))
                    {
                        DecorationList[j].gameObject.SetActive(true);
                        DecorationList[j].transform.localPosition = new Vector3(cellSpan * i, 0, 0);
                        enableItemList.Add(DecorationList[j]);
                        i++;
                    }
                }
            }
            if (CommonData.BoughtSnack != null)
            {
                // The bought list is replaced in CommonData itself, so the coroutine's slot split
                // divides by the count of the replaced list.
                CommonData.BoughtSnack = Utility.MultiRange(CommonData.BoughtSnack, 2);
                for (int j = 0; j < FoodList.Count; j++)
                {
                    if (CommonData.BoughtSnack.Contains(FoodList[j].FoodType))
                    {
                        FoodList[j].gameObject.SetActive(true);
                        FoodList[j].transform.localPosition = new Vector3(cellSpan * i, 0, 0);
                        enableItemList.Add(FoodList[j]);
                        i++;
                    }
                }

            }
            if (CommonData.BoughtFruit != null)
            {
                CommonData.BoughtFruit = Utility.MultiRange(CommonData.BoughtFruit, 2);
                for (int j = 0; j < FruitList.Count; j++)
                {
                    if (CommonData.BoughtFruit.Contains(FruitList[j].Fruit))
                    {
                        FruitList[j].gameObject.SetActive(true);
                        FruitList[j].transform.localPosition = new Vector3(cellSpan * i, 0, 0);
                        enableItemList.Add(FruitList[j]);
                        i++;
                    }
                }
            }
            if (CommonData.BoughtItem != null)
            {
                // Toys go through MultiRange only in this one scene; elsewhere the bought toy list
                // is used as stored.
                if (SceneManager.GetActiveScene().name == ProjectSceneEnum.沙滩派对.ToString())
                {
                    CommonData.BoughtItem = Utility.MultiRange(CommonData.BoughtItem, 2);
                }
                for (int j = 0; j < ItemList.Count; j++)
                {
                    if (CommonData.BoughtItem.Contains(ItemList[j].ItemType))
                    {
                        ItemList[j].gameObject.SetActive(true);
                        ItemList[j].transform.localPosition = new Vector3(cellSpan * i, 0, 0);
                        enableItemList.Add(ItemList[j]);
                        i++;
                    }
                }
            }
            if (CommonData.BoughtBeverage != null)
            {
                CommonData.BoughtBeverage = Utility.MultiRange(CommonData.BoughtBeverage, 1);
                for (int j = 0; j < DrinkList.Count; j++)
                {
                    if (CommonData.BoughtBeverage.Contains(DrinkList[j].DrinkType))
                    {
                        DrinkList[j].gameObject.SetActive(true);
                        DrinkList[j].transform.localPosition = new Vector3(cellSpan * i, 0, 0);
                        enableItemList.Add(DrinkList[j]);
                        i++;
                    }
                }
            }
            // The flag is set before the coroutine starts, so only the first entry gets the slow
            // animated reveal.
            if (!CommonData.HasEnterPartyBefore)
            {
                CommonData.HasEnterPartyBefore = true;
                StartCoroutine(InitSceneObjectProgress(true));
            }
            else
            {
                StartCoroutine(InitSceneObjectProgress(false));
            }
        }

        #region Coroutine
        /// <summary>
        /// Splits the scene slots evenly per bought type. E.g. 6 food slots and 2 snacks give 3
        /// slots each; with 7 slots the seventh is never used. A list InitAndRun found null gives no
        /// slots.
        /// </summary>
        private IEnumerator InitSceneObjectProgress(bool needWait)
        {
            List<GameObject> _foodPosition = Singleton<PartyItemPositionManager>.Instance.GetFoodPosition();
            // Slots per bought snack, by integer division. Fewer slots than snacks gives 0: 1 slot
            // and 2 snacks place no snack.
            int _halfFoodCount = CommonData.BoughtSnack != null && CommonData.BoughtSnack.Count > 0 ? _foodPosition.Count / CommonData.BoughtSnack.Count : 0;
            List<GameObject> _itemPosition = Singleton<PartyItemPositionManager>.Instance.GetItemPosition();
            int _halfItemCount = CommonData.BoughtItem != null && CommonData.BoughtItem.Count > 0 ? _itemPosition.Count / CommonData.BoughtItem.Count : 0;
            List<GameObject> _fruitPosition = Singleton<PartyItemPositionManager>.Instance.GetFruitPosition();
            int _halfFruitCount = CommonData.BoughtFruit != null && CommonData.BoughtFruit.Count > 0 ? _fruitPosition.Count / CommonData.BoughtFruit.Count : 0;
            // Drinks are not split: every enabled drink icon receives this whole list.
            List<GameObject> _drinkPosition = Singleton<PartyItemPositionManager>.Instance.GetDrinkPosition();

            // With no enabled icons there is no wait, and the callback runs and the manager is
            // destroyed straight away.
            if (enableItemList.Count > 0)
            {
                if (needWait)
                {
                    yield return new WaitForSeconds(1f);
                }
                for (int j = 0; j < enableItemList.Count; j++)
                {
                    // An icon is classed by its first type field that is not None, in the order
                    // decoration, snack, toy, fruit, drink. An icon with all of them None still
                    // scrolls the bar but spawns nothing.
                    if (enableItemList[j].DecorationType != DecorateType.None)
                    {
                        // Decorations take their slots straight from PartyItemPositionManager by
                        // type, with no split.
                        enableItemList[j].CreateItemAndMoveToPosition(Singleton<PartyItemPositionManager>.Instance.GetDecorationPosition(enableItemList[j].DecorationType), needWait);
                    }
                    else if (enableItemList[j].FoodType != SnackType.None)
                    {
                        List<GameObject> _food = new List<GameObject>();
                        for (int k = 0; k < _halfFoodCount; k++)
                        {
                            _food.Add(_foodPosition[k]);
                        }
                        // Removing the taken slots makes the next snack icon start at the
                        // following block.
                        _foodPosition.RemoveRange(0, _halfFoodCount);
                        enableItemList[j].CreateItemAndMoveToPosition(_food, needWait);
                    }
                    else if (enableItemList[j].ItemType != ToyType.None)
                    {
                        List<GameObject> _item = new List<GameObject>();
                        for (int k = 0; k < _halfItemCount; k++)
                        {
                            _item.Add(_itemPosition[k]);
                        }
                        _itemPosition.RemoveRange(0, _halfItemCount);
                        enableItemList[j].CreateItemAndMoveToPosition(_item, needWait);
                    }
                    else if (enableItemList[j].Fruit != FruitType.None)
                    {
                        List<GameObject> _item = new List<GameObject>();
                        for (int k = 0; k < _halfFruitCount; k++)
                        {
                            _item.Add(_fruitPosition[k]);
                        }
                        _fruitPosition.RemoveRange(0, _halfFruitCount);
                        enableItemList[j].CreateItemAndMoveToPosition(_item, needWait);
                    }
                    else if (enableItemList[j].DrinkType != Beverage.None)
                    {
                        enableItemList[j].CreateItemAndMoveToPosition(_drinkPosition, needWait);
                    }
                    //update ui
                    DecorationContents.DOAnchorPosX(DecorationContents.anchoredPosition.x - cellSpan, 0.4f);
                    if (needWait)
                    {
                        yield return new WaitForSeconds(0.5f);
                    }
                }
            }

            if (runEndAction != null) runEndAction(needWait);

            // The manager destroys its own GameObject once the reveal is done, so a new run needs
            // a new instance.
            Destroy(gameObject);
        }
        #endregion

        #endregion
    }
}
