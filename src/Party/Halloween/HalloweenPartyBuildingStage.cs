/*
 * Moves the player from the party scene to the stage scene, either by clicking the building or by
 * placing a character in it. A click selects a fixed default costume, shakes the building and
 * reports the entry; a placement selects the placed character's default costume. Both start
 * DelayLoadStageScene, which waits half a second, reports the end of the party scene's timing and
 * loads the stage scene.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace Party.Halloween
{
    public class HalloweenPartyBuildingStage : PartyBuildingItem
    {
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
            // A click while canClick is false is swallowed and only re-arms clicking, so the
            // following click goes through.
            if (!canClick)
            {
                canClick = true;
                return;
            }

            // isClicked is never reset, so a click or a placement loads the scene only once per
            // instance.
            if (!isClicked && Singleton<PartySceneManager>.Instance.CanControl && !Singleton<PartySceneManager>.Instance.IsFocus)
            {
                isClicked = true;
                CommonData.CurrentSelectToPlayCharacterCloth = Singleton<PartyCharacterClothManager>.Instance.GetUIClothItem(CharactersEnum.奇奇, CharacterClothesEnum.Default);
                BuildingObject.transform.DOShakeScale(0.5f, 0.3f, 8, 90f, true);
                StartCoroutine(DelayLoadStageScene());
                //狗派对数据上传
                DataCollection.SendEnterPartyBuildingByClick(BuildingType);
                DataCollection.SendEnterPartyBuilding(BuildingType);
            }
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            Transform targetTransform = base.PutCharacterToBuilding(character, isFromUI);
            if (targetTransform != null)
            {
                // Set on every accepted placement, so the last character placed during the
                // half-second wait decides the costume used.
                CommonData.CurrentSelectToPlayCharacterCloth = Singleton<PartyCharacterClothManager>.Instance.GetUIClothItem(character.CharacterType, character.DefaultCloth);
                // A placement after a click or another placement only changes the dancer; the
                // scene is loaded once.
                if (!isClicked)
                {
                    isClicked = true;
                    StartCoroutine(DelayLoadStageScene());
                }
            }
            return targetTransform;
        }

        private IEnumerator DelayLoadStageScene()
        {
            // The wait matches the 0.5 s shake started on click.
            yield return new WaitForSeconds(0.5f);

            //狗派对数据上传,计算主场景时间
            DataCollection.SendEventEnd(DataCollection.DataCollectionConfig.场景时长_万圣节派对大场景页面);
            LoadingScene.Load(ProjectSceneEnum.万圣节舞台);
        }
    }
}
