/*
 * A stage building that leaves the party scene for the stage scene instead of hosting play. A
 * click, or the first character placed, records which costume the stage scene should use.
 * DelayLoadStageScene then waits 0.5 s, ends the scene-duration event and loads the stage scene.
 * isClicked is set before the coroutine starts and is not cleared in this class, so the load is
 * requested once.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartyBuildingStage : PartyBuildingItem
    {
        public PartyStage Stage;

        private bool isClicked;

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
            // A click while canClick is false is swallowed and re-arms canClick, so the next click
            // goes through.
            if (!canClick)
            {
                canClick = true;
                return;
            }

            // Acts only when the scene allows control and no building is focused. The click path
            // picks the default cloth of CharactersEnum.奇奇.
            if (!isClicked && Singleton<PartySceneManager>.Instance.CanControl && !Singleton<PartySceneManager>.Instance.IsFocus)
            {
                isClicked = true;
                CommonData.CurrentSelectToPlayCharacterCloth = Singleton<PartyCharacterClothManager>.Instance.GetUIClothItem(CharactersEnum.奇奇, CharacterClothesEnum.Default);
                BuildingObject.transform.DOShakeScale(0.5f, 0.3f, 8);
                StartCoroutine(DelayLoadStageScene());

                DataCollection.SendEnterPartyBuildingByClick(BuildingType);
                DataCollection.SendEnterPartyBuilding(BuildingType);
            }
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            Transform _playPosTransform = base.PutCharacterToBuilding(character, isFromUI);

            if (_playPosTransform != null)
            {
                // Placement records the placed character's type and current cloth, and does so
                // even after loading was already requested.
                CommonData.CurrentSelectToPlayCharacterCloth = Singleton<PartyCharacterClothManager>.Instance.GetUIClothItem(character.CharacterType, character.CurrentCloth);
                if (!isClicked)
                {
                    isClicked = true;
                    StartCoroutine(DelayLoadStageScene());
                }
            }

            return _playPosTransform;
        }

        IEnumerator DelayLoadStageScene()
        {
            yield return new WaitForSeconds(0.5f);
            DataCollection.SendEventEnd(DataCollection.DataCollectionConfig.场景时长_沙滩派对大场景页面);
            LoadingScene.Load(ProjectSceneEnum.沙滩舞台);
        }
    }
}
