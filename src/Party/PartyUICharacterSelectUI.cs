/*
 * Runs the sliding row of characters shown while a building is focused. CreateItem builds one item
 * per entry of the player order, reusing ItemPrefab as the first item and cloning the rest. Items
 * pass their drags to the scroll view and report selection back, and a selected item moves to the
 * end of the row. The switch button toggles the row only when the scene manager allows control and
 * has a focused building, and never in the two stage scenes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Party
{
    public class PartyUICharacterSelectUI : MonoBehaviour
    {
        public GameObject SwitchButton;
        public RectTransform ListTransform;
        public Text CharacterNumber;
        public ScrollRect ItemScrollRect;
        public RectTransform ItemScrollRectTransform;

        public PartyUICharacterSelectUIItem ItemPrefab;
        public RectTransform ContentTransform;

        public PartyPlayerOrderData PlayerOrderData;
        public List<PartyUICharacterSelectUICharacter> Characters;

        private Vector2 cellSize = new Vector2(128, 128);
        /// <summary>
        /// How far the row slides left to open, also used as the visible scroll width. With a 16:9
        /// aspect it is 768 × 1.78 − 200, about 1165.
        /// </summary>
        private float listOpenPosition;
        private bool isOpen = false;
        /// <summary>
        /// Converts screen pixels to UI units. With Screen.height 1524 it is 0.5.
        /// </summary>
        private float dragScale;
        /// <summary>
        /// Row order of the items; each item's index is its slot in the layout.
        /// </summary>
        private List<PartyUICharacterSelectUIItem> createdItems;

        // Use this for initialization
        void Start()
        {
            if (SwitchButton != null)
            {
                EventTriggerListener.Get(SwitchButton).onClick = SwitchButtonOnClick;
            }

            listOpenPosition = Camera.main.aspect * 768 - 200;
            ItemScrollRectTransform.sizeDelta = new Vector2(listOpenPosition, 100f);
        }

        // Update is called once per frame
        void Update()
        {
        }

        private void SwitchButtonOnClick(GameObject target)
        {
            if (SceneManager.GetActiveScene().name == ProjectSceneEnum.万圣节舞台.ToString() || SceneManager.GetActiveScene().name == ProjectSceneEnum.沙滩舞台.ToString())
            {
                return;
            }

            if (Singleton<PartySceneManager>.Instance.CanControl && Singleton<PartySceneManager>.Instance.IsFocus)
            {
                isOpen = !isOpen;

                if (isOpen)
                {
                    OpenUI();
                    DataCollection.SendClickCharacterUI();
                }
                else
                {
                    CloseUI();
                }

                SoundPlayManager.PlayEffectSound(PartyEffectSounds.通用按钮);
            }
        }

        #region OpenUI

        public void OpenUI()
        {
            isOpen = true;

            StartCoroutine(DelayOpenUI());
        }

        private IEnumerator DelayOpenUI()
        {
            yield return null;

            ListTransform.gameObject.SetActive(true);

            yield return null;

            // Closed again before the slide began.
            if (!isOpen)
            {
                yield break;
            }

            float _tweenTime = 0;
            // Kills any running slide first, so an open and a close never fight.
            ListTransform.DOKill();
            // Time scales with the distance left to travel. From closed (0) it takes 0.5 s; from
            // halfway (−listOpenPosition/2) it takes 0.25 s.
            _tweenTime = ((listOpenPosition + ListTransform.anchoredPosition.x) / listOpenPosition) * 0.5f;
            ListTransform.DOAnchorPosX(-listOpenPosition, _tweenTime).SetDelay(0.01f);
        }

        #endregion OpenUI

        #region CloseUI

        public void CloseUI()
        {
            isOpen = false;

            float _tweenTime = 0;
            ListTransform.DOKill();
            // From fully open (−listOpenPosition) the close takes 0.5 s; from halfway it takes
            // 0.25 s.
            _tweenTime = ((0 - ListTransform.anchoredPosition.x) / listOpenPosition) * 0.5f;
            ListTransform.DOAnchorPosX(0f, _tweenTime).OnComplete(() =>
            {
                // Stays active after closing while a building is focused, so it can reopen; the
                // stages have no party manager.
                if (Singleton<PartySceneManager>.Instance == null || !Singleton<PartySceneManager>.Instance.IsFocus)
                {
                    ListTransform.gameObject.SetActive(false);
                }
            });
        }

        #endregion CloseUI

        #region Character Item

        public void CreateItem()
        {
            dragScale = 762f / Screen.height;

            int _characterNumber = PlayerOrderData.PlayerOrder.Length;

            // Example with 4 characters: the content is 512 wide, and the items sit at −192, −64,
            // 64 and 192, centred on the content.
            ContentTransform.sizeDelta = new Vector2(_characterNumber * cellSize.x, cellSize.y);

            float firstItemX = ContentTransform.sizeDelta.x * 0.5f - cellSize.x * 0.5f;
            firstItemX = -firstItemX;
            ItemPrefab.transform.localPosition = new Vector3(firstItemX, 0, 0);

            createdItems = new List<PartyUICharacterSelectUIItem>();
            createdItems.Add(ItemPrefab);
            PartyUICharacterSelectUIItem _createdItem = null;
            // Clones start at order index 1, because ItemPrefab itself stands for index 0 and is
            // set up after the loop. Each order entry needs a matching entry in Characters by
            // type.
            for (int i = 0; i < _characterNumber - 1; i++)
            {
                GameObject _item = Utility.InstantiateGO(ItemPrefab.gameObject, ItemPrefab.transform.parent, new Vector3(cellSize.x * (i + 1) + firstItemX, 0, 0));
                _createdItem = _item.GetComponent<PartyUICharacterSelectUIItem>();
                _createdItem.Init(Characters.Find(x => x.CharacterType == PlayerOrderData.PlayerOrder[i + 1].CharacterType).gameObject,
                    PlayerOrderData.PlayerOrder[i + 1], SwitchButton.transform, SelectCharacterEnd);
                // Items forward their drags to the scroll view, so dragging across an item still
                // scrolls the row.
                _createdItem.SetDragCallback(ScrollDragStart, ScrollDraging, ScrollDragEnd);
                _createdItem.SetDragScale(dragScale);

                createdItems.Add(_createdItem);
            }

            ItemPrefab.Init(Characters.Find(x => x.CharacterType == PlayerOrderData.PlayerOrder[0].CharacterType).gameObject,
                    PlayerOrderData.PlayerOrder[0], SwitchButton.transform, SelectCharacterEnd);
            ItemPrefab.SetDragCallback(ScrollDragStart, ScrollDraging, ScrollDragEnd);
            ItemPrefab.SetDragScale(dragScale);

            // Starts the row scrolled to its left end.
            ItemScrollRect.horizontalNormalizedPosition = 0;
        }

        private void ScrollDragStart(PointerEventData eventData)
        {
            ItemScrollRect.OnBeginDrag(eventData);
        }

        private void ScrollDraging(PointerEventData eventData)
        {
            ItemScrollRect.OnDrag(eventData);
        }

        private void ScrollDragEnd(PointerEventData eventData)
        {
            ItemScrollRect.OnEndDrag(eventData);
        }

        public void SelectRandomCharacter(int number)
        {
            List<PartyUICharacterSelectUIItem> _items = Utility.MultiRange(createdItems, number);
            for (int i = 0; i < _items.Count; i++)
            {
                _items[i].SelectCharacter(false);
            }
        }

        public void SelectCharacterByType(CharactersEnum characterType)
        {
            // Picks the first item of that type that is not yet selected.
            createdItems.Find(x => x.CharacterType == characterType && !x.IsSelected).SelectCharacter();
        }

        public void SetRemainAddNumber(int number)
        {
            if (CharacterNumber.text != number.ToString())
            {
                // The shake runs only when the number changes. Killing the tween and resetting the
                // scale first stops one shake from building on another.
                CharacterNumber.transform.DOKill();
                CharacterNumber.transform.localScale = Vector3.one;
                CharacterNumber.transform.DOShakeScale(0.3f, 1f, 10, 90, true);
            }

            CharacterNumber.text = number.ToString();
        }

        #endregion Character Item

        public void SetSelectedState(CharactersEnum character, CharacterClothesEnum cloth)
        {
            createdItems.Find(x => x.PlayerClothData.CharacterType == character && x.PlayerClothData.CharacterCloth == cloth).SelectCharacter(false);
        }

        public void CharacterReturnToUI(CharactersEnum characterType, CharacterClothesEnum cloth)
        {
            createdItems.Find(x => x.PlayerClothData.CharacterType == characterType && x.PlayerClothData.CharacterCloth == cloth).CharacterReturnToUI();
        }

        private void SelectCharacterEnd(PartyUICharacterSelectUIItem item)
        {
            // Moving the item to the end and laying out every slot again slides the others left.
            // Example: A, B, C, D sit at −192, −64, 64, 192. Selecting B gives A, C, D, B, so C
            // moves to −64, D to 64 and B to 192.
            createdItems.Remove(item);
            createdItems.Add(item);

            float firstItemX = ContentTransform.sizeDelta.x * 0.5f - cellSize.x * 0.5f;
            firstItemX = -firstItemX;
            for (int i = 0; i < createdItems.Count; i++)
            {
                createdItems[i].transform.DOLocalMove(new Vector3(cellSize.x * i + firstItemX, 0, 0), 0.3f);
            }
        }
    }
}
