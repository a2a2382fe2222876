/*
 * Sends the player from the beach party to the bowling scene, either by a click on the building or
 * by a character dropped into it. Both paths first set
 * CommonData.CurrentSelectToPlayCharacterCloth and share isClicked, so only the first of them
 * starts the delayed load.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartyBuildingBowlingAlley : PartyBuildingItem
    {
        /// <summary>
        /// Once this is true, later clicks and drops no longer start another scene load.
        /// </summary>
        private bool isClicked = false;

        protected override void Start()
        {
            base.Start();
        }

        protected override void Update()
        {
            base.Update();
        }


        protected override void BuildingOnClick(GameObject target)
        {
            // While canClick is false, a click only re-arms it and does nothing else.
            if (!canClick)
            {
                canClick = true;
                return;
            }
            if (!isClicked && PartySceneManager.Instance.CanControl && !PartySceneManager.Instance.IsFocus)
            {
                isClicked = true;
                // A click has no dropped character, so a fixed character in default clothing is
                // used.
                CommonData.CurrentSelectToPlayCharacterCloth = Singleton<PartyCharacterClothManager>.Instance.GetUIClothItem(CharactersEnum.奇奇, CharacterClothesEnum.Default);
                BuildingObject.transform.DOShakeScale(0.5f, 0.3f, 8, 90, true);
                StartCoroutine(DelayLoadBowlingScene());
                DataCollection.SendEnterPartyBuildingByClick(BuildingType);
                DataCollection.SendEvent(DataCollection.DataCollectionConfig.进入沙滩派对_保龄球馆);
            }
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            Transform _playPosTransform = base.PutCharacterToBuilding(character, isFromUI);
            if (_playPosTransform != null)
            {
                CommonData.CurrentSelectToPlayCharacterCloth = Singleton<PartyCharacterClothManager>.Instance.GetUIClothItem(character.CharacterType, character.CurrentCloth);
                DataCollection.SendEvent(DataCollection.DataCollectionConfig.进入沙滩派对_保龄球馆);
                if (!isClicked)
                {
                    isClicked = true;
                    StartCoroutine(DelayLoadBowlingScene());
                }
            }

            return _playPosTransform;
        }

        /// <summary>
        /// Waits 0.5 s, the same length as the shake tween, then loads the scene and closes the
        /// party-scene timing event.
        /// </summary>
        private IEnumerator DelayLoadBowlingScene()
        {
            yield return new WaitForSeconds(0.5f);
            LoadingScene.Load(ProjectSceneEnum.保龄球场景);

            DataCollection.SendEventEnd(DataCollection.DataCollectionConfig.场景时长_沙滩派对大场景页面);
        }
    }
}
