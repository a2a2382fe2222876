using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Party
{
    /// <summary>
    /// The party's UI: the decorations flying in, the character list, the building UI with its
    /// return button, the hearts counter with the hearts flying to and from it, the cheer effect
    /// and gifts. Until the drink guide is done only the guide's parts show.
    /// </summary>
    public class PartyUIManager : Singleton<PartyUIManager>
    {
        public Camera UICamera;
        public PartyUIDecorationManager DecorationManager;
        public PartyUICharacterSelectUI CharacterSelectUI;
        /// <summary>
        /// How many characters of the list come to the party at its start.
        /// </summary>
        public int StartCharacterNumber = 3;
        /// <summary>
        /// The UI hidden during the drink guide: the hearts, the list's switch, the building UI.
        /// </summary>
        public GameObject AllUI;
        public GameObject BuildingUI;
        public GameObject ReturnButton;
        /// <summary>
        /// The hearts counter, one slot a heart, and the heart that flies.
        /// </summary>
        public List<PartyUIHeartItem> HeartItems;
        public PartyUIHeartHeartObject HeartPrefab;
        public GameObject CheerEffect;

        private Action returnAction;

        void Start()
        {
            AllUI.SetActive(PlayerStorageData.HasGuideBeachDrinkBefore);
            EventTriggerListener.Get(ReturnButton).onClick = ReturnButtonOnClick;
            InitUIHeartNumber();
            CharacterSelectUI.CreateItem();
            CharacterSelectUI.SelectRandomCharacter(StartCharacterNumber);
        }

        public void InitDecoration(Action<bool> endCallback)
        {
            DecorationManager.InitAndRun(endCallback);
        }

        public void ShowAllUI()
        {
            AllUI.SetActive(true);
        }

        public void ShowCheerEffect()
        {
            CheerEffect.SetActive(true);
        }

        public void HideCheerEffect()
        {
            CheerEffect.SetActive(false);
        }

        #region Character List

        public void ShowCharacterSelectUI()
        {
            CharacterSelectUI.OpenUI();
        }

        public void CloseCharacterSelectUI()
        {
            CharacterSelectUI.CloseUI();
        }

        /// <summary>
        /// Shows or hides the list and its switch button.
        /// </summary>
        public void SetCharacterSelectUIVisible(bool visible)
        {
            CharacterSelectUI.gameObject.SetActive(visible);
            CharacterSelectUI.SwitchButton.SetActive(visible);
        }

        /// <summary>
        /// Takes the character's card of the list and brings it to the party at once.
        /// </summary>
        public void AddACharacterToSceneByType(CharactersEnum type)
        {
            CharacterSelectUI.SelectCharacterByType(type);
        }

        /// <summary>
        /// A character that left the party gives its card back.
        /// </summary>
        public void ReduceSceneCharacter(CharactersEnum type, CharacterClothesEnum cloth)
        {
            CharacterSelectUI.CharacterReturnToUI(type, cloth);
        }

        public void SetReaminAddCharacterNumber(int number)
        {
            CharacterSelectUI.SetRemainAddNumber(number);
        }

        #endregion

        #region Building UI

        /// <summary>
        /// Shows the building UI; its return button closes it and calls onReturn.
        /// </summary>
        public void ShowPartyBuildingUI(Action onReturn)
        {
            returnAction = onReturn;
            BuildingUI.SetActive(true);
            ReturnButton.SetActive(true);
        }

        private void ReturnButtonOnClick(GameObject target)
        {
            if (returnAction != null)
            {
                Action _action = returnAction;
                returnAction = null;
                BuildingUI.SetActive(false);
                CloseCharacterSelectUI();
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.通用按钮);
                _action();
            }
        }

        public void HideReturnButton()
        {
            ReturnButton.SetActive(false);
        }

        public void ShowReturnButton()
        {
            ReturnButton.SetActive(true);
        }

        #endregion

        #region Heart

        /// <summary>
        /// Fills the counter's slots with the hearts there are.
        /// </summary>
        public void InitUIHeartNumber()
        {
            for (int i = 0; i < HeartItems.Count; i++)
            {
                if (i < CommonData.CurrentHeartNumber)
                {
                    HeartItems[i].Show(0, true);
                }
                else
                {
                    HeartItems[i].Hide(0, true);
                }
            }
        }

        /// <summary>
        /// Earns hearts: they fly from the character to the counter.
        /// </summary>
        public void AddHeart(Transform from, int number)
        {
            CommonData.CurrentHeartNumber += number;
            for (int i = 0; i < number; i++)
            {
                PartyUIHeartItem _slot = HeartItems[Mathf.Clamp(CommonData.CurrentHeartNumber - number + i, 0, HeartItems.Count - 1)];
                FlyHeart(ToUIPosition(from.position), _slot.transform.position, i * 0.2f, () =>
                {
                    _slot.Show();
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.爱心收集);
                });
            }
        }

        /// <summary>
        /// Spends hearts: they leave the counter for the world position; returns how long the
        /// flight takes.
        /// </summary>
        public float ReduceHeartToPosition(int number, Vector3 position)
        {
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.爱心清空);
            for (int i = 0; i < number; i++)
            {
                PartyUIHeartItem _slot = HeartItems[Mathf.Clamp(CommonData.CurrentHeartNumber - 1 - i, 0, HeartItems.Count - 1)];
                _slot.Hide(i * 0.1f);
                FlyHeart(_slot.transform.position, ToUIPosition(position), i * 0.1f, null);
            }
            CommonData.CurrentHeartNumber -= number;
            return number * 0.1f + 0.5f;
        }

        private void FlyHeart(Vector3 from, Vector3 to, float delay, Action landed)
        {
            PartyUIHeartHeartObject _heart = Instantiate(HeartPrefab, AllUI.transform);
            _heart.transform.position = from;
            _heart.transform.DOMove(to, 0.5f).SetDelay(delay).OnComplete(() =>
            {
                _heart.DestroyHeart(0);
                if (landed != null) landed();
            });
        }

        /// <summary>
        /// Where a world position shows on the UI.
        /// </summary>
        private Vector3 ToUIPosition(Vector3 position)
        {
            Vector3 _screen = Singleton<PartyCameraController>.Instance.MainCamera.WorldToScreenPoint(position);
            _screen.z = AllUI.transform.position.z - UICamera.transform.position.z;
            return UICamera.ScreenToWorldPoint(_screen);
        }

        #endregion

        /// <summary>
        /// A gift comes out at from and flies to to, then goes.
        /// </summary>
        public void ShowGiftItem(GameObject gift, Vector3 from, Vector3 to)
        {
            GameObject _gift = Instantiate(gift, from, Quaternion.identity);
            _gift.transform.DOMove(to, 1).OnComplete(() => Destroy(_gift, 1));
        }
    }
}
