/*
 * Runs the main scene's party map. Each party place gets a click callback and an unlock callback.
 * Clicking an unlocked place zooms in, plays the cheer and voice line, and hands the car that
 * place's supermarket path; from Car.Init's callback it zooms to the supermarket and loads its
 * scene. On return from the supermarket, Start instead hands the car the chosen party's return
 * path and then loads that party's scene. isSelectParty and isUnlocking block clicks while either
 * sequence runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MainScene
{
    /// <summary>
    /// 主场景控制
    /// </summary>
    public class MainSceneManager : MonoBehaviour
    {
        /// <summary>
        /// 派对所在地
        /// </summary>
        public List<MainScenePartyPlace> PartyPlaces;

        /// <summary>
        /// 相机控制器
        /// </summary>
        public MainSceneCameraController CameraController;

        /// <summary>
        /// 车
        /// </summary>
        public MainSceneCar Car;

        public MainSceneSupermarketCloud SupermarketCloud;

        /// <summary>
        /// 超市的位置
        /// </summary>
        public Transform SupermarketPosition;

        //是否已经选择了派对
        private bool isSelectParty;

        //是否正在解锁
        private bool isUnlocking;

        //是否第一次进入本场景
        public static bool isFirstWelcome = true;

        void Start()
        {
            for (int i = 0; i < PartyPlaces.Count; i++)
            {
                // The unlock callback sets isUnlocking before starting the coroutine, so clicks
                // are ignored from the very start of the sequence.
                PartyPlaces[i].Init(PartyPlaceOnClick, (party) =>
                {
                    isUnlocking = true;
                    StartCoroutine(UnlockParty(party));
                });
            }

            // The flag is cleared at once so a later entry is not taken as another return;
            // isSelectParty keeps clicks locked during the return drive.
            if (CommonData.IsBackFromSuperMarket)
            {
                isSelectParty = true;

                CommonData.IsBackFromSuperMarket = false;
                SupermarketCloud.SetCloudMoveAway();

                SupermarketBackToParty(CommonData.SelectedParty);
            }
            else if (!isUnlocking)
            {
                // Plays only if no Init call above started an unlock synchronously.
                SoundPlayManager.PlayGuideSound(PartyGuideSounds.我们再到其他派对上玩玩吧);
            }


            SoundPlayManager.PlayBackgroundSound();

            DataCollection.SendEventBegin(DataCollection.DataCollectionConfig.场景时长_主场景页面);
            BabySystem.ShowAdView(ADPosition.TOP_CENTER);

            // isFirstWelcome is cleared by LoadingScene.Load for targets other than the main,
            // loading and welcome scenes. This branch therefore needs a trip through such a scene,
            // the "A005" channel and no ad shown yet in a game scene.
            if (!isFirstWelcome && BabySystem.GetUmengChanel() == "A005" && !ShowNativeAD.isAlreadyShowADinGameScene)
            {
                //广告强制点击
                ShowNativeAD.Instance.DelayInvokeAppodeal();
                isFirstWelcome = false;
            }
        }

        /// <summary>
        /// 派对地点点击
        /// </summary>
        /// <param name="party"></param>
        private void PartyPlaceOnClick(MainScenePartyPlace party)
        {
            // Ignored while a party is already chosen or an unlock is running; the click sound
            // plays for locked and unlocked places alike.
            if (!isSelectParty && !isUnlocking)
            {
                //如果还是上锁的，播放提示语；否则播放下面的动画和音效
                if (party.IsLock)
                {
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.这里的派对还没开始哦);
                }
                else
                {
                    isSelectParty = true;
                    // Stored so that Start can find the same party on the way back from the
                    // supermarket.
                    CommonData.SelectedParty = party.PartyType;
                    StartCoroutine(PartyGotoSupermarket(party));
                }


                SoundPlayManager.PlayEffectSound(PartyEffectSounds.点击道具);
            }
        }

        private IEnumerator UnlockParty(MainScenePartyPlace party)
        {
            //相机拉近
            CameraController.ZoomInCameraToTarget(party.transform.position);

            // Matches the 2 s zoom-in, so unlocking starts once the camera arrives.
            yield return new WaitForSeconds(2);

            //开始解锁
            float _delayTime = party.UnlockPlace();

            // Waits the time UnlockPlace returned before zooming back out.
            yield return new WaitForSeconds(_delayTime);

            CameraController.ZoomOutCameraToNormal(() =>
            {
                //解锁完成
                if (party.PartyType == PartyTypeEnum.沙滩派对)
                {
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.一起去奇奇的沙滩派对玩玩吧);
                }
                else
                {
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.你想参加哪个派对呢快出发吧);
                }

                party.ShowGuideEffect();
                // Cleared only after the zoom-out finishes, so clicks stay blocked through the
                // whole unlock.
                isUnlocking = false;
            });
        }

        private IEnumerator PartyGotoSupermarket(MainScenePartyPlace party)
        {
            //隐藏引导图标特效
            party.HideGuideEffect();

            //建筑物晃动
            party.ShakePartyBuilding();

            //相机拉过去
            CameraController.ZoomInCameraToTarget(party.transform.position);

            yield return new WaitForSeconds(2);

            //开心
            party.CharacterPlayCheer();

            //播放配音
            float _guideSoundTime=0;
            switch (party.PartyType)
            {
                case PartyTypeEnum.沙滩派对:
                    _guideSoundTime = SoundPlayManager.PlayGuideSound(PartyGuideSounds.哦沙滩派对要开始啦我们去超市买东西);
                    break;
                case PartyTypeEnum.万圣节派对:
                    _guideSoundTime = SoundPlayManager.PlayGuideSound(PartyGuideSounds.欢迎参加万圣节派对跟我去买点东西吧);
                    break;
            }
            // Other party types leave this at 0, so there is no wait.
            yield return new WaitForSeconds(_guideSoundTime);

            //启动车
            Car.Init(party.SupermarketPath.PathPoints, party.SceneCharacter.transform, () =>
            {
                party.CharacterStopDrive();
                SupermarketCloud.MoveAway();


                // Zooming in also stops the camera following the car, which is started below.
                CameraController.ZoomInCameraToTarget(SupermarketPosition.position, () =>
                {
                    // SceneManager.LoadScene inside Load finishes on the next frame, so the line
                    // after it still runs.
                    LoadingScene.Load(ProjectSceneEnum.超市室内场景);

                    DataCollection.SendEventEnd(DataCollection.DataCollectionConfig.场景时长_主场景页面);
                });
            });

            switch (party.PartyType)
            {
                case PartyTypeEnum.沙滩派对:
                    _guideSoundTime = SoundPlayManager.PlayGuideSound(PartyGuideSounds.我们先去买点东西);
                    break;
                case PartyTypeEnum.万圣节派对:
                    _guideSoundTime = SoundPlayManager.PlayGuideSound(PartyGuideSounds.先去买些派对需要的东西吧);
                    break;
            }


            party.CharacterPlayDrive();

            //相机跟踪
            CameraController.CameraFollowTarget(Car.transform);
        }

        /// <summary>
        /// 从超市回到派对
        /// </summary>
        private void SupermarketBackToParty(PartyTypeEnum party)
        {
            // Find returns null if no place has this type, and the next line would then throw, so
            // PartyPlaces must contain it.
            MainScenePartyPlace _backParty = PartyPlaces.Find((x) => x.PartyType == party);
            Car.Init(_backParty.ReturnPath.PathPoints, _backParty.SceneCharacter.transform, () =>
            {
                SupermarketCloud.MoveBack();
                CameraController.ZoomInCameraToTarget(_backParty.transform.position, () =>
                    {
                        DataCollection.SendEventEnd(DataCollection.DataCollectionConfig.场景时长_主场景页面);

                        switch (CommonData.SelectedParty)
                        {
                            case PartyTypeEnum.沙滩派对:
                                LoadingScene.Load(ProjectSceneEnum.沙滩派对);
                                // Heading back to the 沙滩派对 party also unlocks the 万圣节派对 party
                                // through PlayerStorageData.
                                PlayerStorageData.UnlockParty(PartyTypeEnum.万圣节派对);
                                break;
                            case PartyTypeEnum.万圣节派对:
                                LoadingScene.Load(ProjectSceneEnum.万圣节派对);
                                break;
                        }

                    });
            });

            //相机跟踪
            CameraController.CameraFollowTarget(Car.transform);
        }
    }
}
