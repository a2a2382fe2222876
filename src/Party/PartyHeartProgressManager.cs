/*
 * Runs the party scene's heart-based unlock progression. Buildings unlock first, in list order,
 * and once none is locked the scene cycles through a ring of reward items. Start matches each
 * building's visibility to the saved unlock state. UpdateLockObjects then checks whether the
 * current heart count reaches the next target; if so, it saves and reports the unlock and starts a
 * coroutine for the camera move, heart flight and reveal. IsUnlocking stays set while that
 * animation runs, which blocks further unlocks. The item position is stored as an index in player
 * storage, wrapped modulo LockedItems.Count.
 */
using LorleVo.BaseDataV2;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Party
{
    /// <summary>
    /// Inspector-configured singleton; the order of LockedBuildings is the unlock order, because
    /// GetCurrentUnlockBuilding returns the first entry that is still locked.
    /// </summary>
    public class PartyHeartProgressManager : Singleton<PartyHeartProgressManager>
    {
        /// <summary>
        /// Buildings in unlock order; the first entry not yet unlocked in storage is the current
        /// target.
        /// </summary>
        public List<PartyHeartProgressUnlockBuildingData> LockedBuildings;
        /// <summary>
        /// Ring of item rewards used once every building is unlocked, indexed by the stored item
        /// index modulo its count, so the sequence repeats.
        /// </summary>
        public List<PartyHeartProgressUnlockItemData> LockedItems;
        public Transform ItemParent;
        public ParticleSystem RewardEffect;
        public Transform ItemCameraPosition;

        public ParticleSystem UnlockBuildingEffectPrefab;
        public AudioClip CheerAudio;

        /// <summary>
        /// Reward item currently shown at ItemParent; UnlockItem destroys it before spawning the
        /// next one, so only one reward is displayed at a time.
        /// </summary>
        private GameObject createdItem;
        /// <summary>
        /// Set when an unlock starts and cleared at the end of its coroutine or tween callback;
        /// UpdateLockObjects does nothing while it is true.
        /// </summary>
        public bool IsUnlocking
        {
            get;
            private set;
        }

        // Use this for initialization
        void Start()
        {
            // Visibility is synced before UpdateLockObjects runs, so a building unlocked on this
            // call is still hidden behind its box and can animate in.
            UpdateBuildingState();
            UpdateLockObjects();
        }

        /// <summary>
        /// Shows every unlocked building and hides the rest behind their boxes, numbering the
        /// hidden ones 1, 2, 3 in list order; for example, with A unlocked and B and C locked, B's
        /// box gets 1 and C's gets 2. An entry with no Building counts as locked.
        /// </summary>
        private void UpdateBuildingState()
        {
            int hideNumber = 0;
            for (int i = 0; i < LockedBuildings.Count; i++)
            {
                if ((LockedBuildings[i].Building != null) && (PlayerStorageData.IsBuildingUnlocked(CommonData.SelectedParty, LockedBuildings[i].BuildingType)))
                {
                    ShowBuilding(LockedBuildings[i]);
                }
                else
                {
                    hideNumber++;
                    HideBuilding(LockedBuildings[i], hideNumber);
                }
            }
        }

        /// <summary>
        /// Renumbers the boxes of still-locked buildings and leaves unlocked ones untouched, so a
        /// building just unlocked in storage stays hidden for its reveal while later boxes shift
        /// down; after B unlocks, C's box goes from 2 to 1.
        /// </summary>
        private void UpdateBuildingNumber()
        {
            int hideNumber = 0;
            for (int i = 0; i < LockedBuildings.Count; i++)
            {
                if ((LockedBuildings[i].Building != null) && (PlayerStorageData.IsBuildingUnlocked(CommonData.SelectedParty, LockedBuildings[i].BuildingType)))
                {
                    continue;
                }

                hideNumber++;
                HideBuilding(LockedBuildings[i], hideNumber);
            }
        }

        /// <summary>
        /// Returns false at the first entry that has no Building or is not unlocked in storage; an
        /// empty list gives true.
        /// </summary>
        public bool IsAllBuildingUnlock()
        {
            for (int i = 0; i < LockedBuildings.Count; i++)
            {
                if ((LockedBuildings[i].Building == null) || (!PlayerStorageData.IsBuildingUnlocked(CommonData.SelectedParty, LockedBuildings[i].BuildingType)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Performs at most one unlock per call: the current locked building if one exists,
        /// otherwise the current ring item, and only when CurrentHeartNumber has reached its
        /// HeartNumber.
        /// </summary>
        public void UpdateLockObjects()
        {
            // Returns early during an unlock animation or while inside a building, so a second
            // unlock cannot start while one is in progress.
            if (IsUnlocking || Singleton<PartySceneManager>.Instance.IsEnterBuildingState)
            {
                return;
            }

            var building = GetCurrentUnlockBuilding();
            if (building != null)
            {
                if (building.HeartNumber <= CommonData.CurrentHeartNumber)
                {
                    DataCollection.SendUnlockBuilding(building.BuildingType);

                    // Storage is updated before the coroutine starts and before
                    // UpdateBuildingNumber, so the renumbering already treats this building as
                    // unlocked and leaves it hidden for the reveal.
                    PlayerStorageData.UnlockPartyBuildings(CommonData.SelectedParty, building.BuildingType);
                    StartCoroutine(UnlockBuilding(building, building.HeartNumber));
                    IsUnlocking = true;
                    UpdateBuildingNumber();
                }
            }
            else
            {
                // Only reached when no building is locked; the stored index is wrapped into the
                // list's range before it is used.
                int index = PlayerStorageData.GetCurrentUnlockItemIndex(CommonData.SelectedParty);
                index = index % LockedItems.Count;
                // The local index keeps pointing at the item being unlocked even after
                // SetIndexToNext advances the stored index below.
                string item = GetItemStringValue(LockedItems[index]);
                if (LockedItems[index].HeartNumber <= CommonData.CurrentHeartNumber)
                {
                    IsUnlocking = true;

                    DataCollection.SendUnlockItem(item);

                    PlayerStorageData.UnlockPartyItem(CommonData.SelectedParty, item);
                    StartCoroutine(UnlockItem(LockedItems[index], LockedItems[index].HeartNumber));
                    // Moves the stored index on, so the next call targets the following item and
                    // wraps to 0 after the last one.
                    SetIndexToNext();

                    // Only the first non-None reward kind is applied, checked in this order: dance
                    // effect, bowling toy, bowling buff. The toy and buff lists are created on
                    // first use.
                    if (LockedItems[index].DanceEffect != PartyDanceEffectEnum.None)
                    {
                        CommonData.CurrentDanceEffect = LockedItems[index].DanceEffect;
                    }
                    else if (LockedItems[index].BowlingToy != BowlingToys.None)
                    {
                        if (CommonData.UnlockedBowlingToys == null)
                        {
                            CommonData.UnlockedBowlingToys = new List<BowlingToys>();
                        }

                        CommonData.UnlockedBowlingToys.Add(LockedItems[index].BowlingToy);
                    }
                    else if (LockedItems[index].BowlingBallBuff != BowlingBUFFType.None)
                    {
                        if (CommonData.UnlockedBowlingBuffs == null)
                        {
                            CommonData.UnlockedBowlingBuffs = new List<BowlingBUFFType>();
                        }

                        CommonData.UnlockedBowlingBuffs.Add(LockedItems[index].BowlingBallBuff);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the heart target of the next unlock (the current locked building, otherwise the
        /// current ring item) and caches it in CommonData.CurrentUnlockNeedHeartNumber.
        /// </summary>
        public int GetCurrentNeedHeart()
        {
            var building = GetCurrentUnlockBuilding();
            if (building != null)
            {
                CommonData.CurrentUnlockNeedHeartNumber = building.HeartNumber;
                return building.HeartNumber;
            }
            CommonData.CurrentUnlockNeedHeartNumber = GetCurrentUnlockItem().HeartNumber;
            return CommonData.CurrentUnlockNeedHeartNumber;
        }

        /// <summary>
        /// With 4 items and a stored index of 3, this stores (3 + 1) % 4 = 0.
        /// </summary>
        public void SetIndexToNext()
        {
            int index = PlayerStorageData.GetCurrentUnlockItemIndex(CommonData.SelectedParty);
            index++;
            index = index % LockedItems.Count;
            PlayerStorageData.UnlockItemUpdateIndex(CommonData.SelectedParty, index);
        }

        /// <summary>
        /// Returns the first entry not unlocked in storage, or null when every building is
        /// unlocked.
        /// </summary>
        private PartyHeartProgressUnlockBuildingData GetCurrentUnlockBuilding()
        {
            for (int i = 0; i < LockedBuildings.Count; i++)
            {
                if (!PlayerStorageData.IsBuildingUnlocked(CommonData.SelectedParty, LockedBuildings[i].BuildingType))
                {
                    return LockedBuildings[i];
                }
            }

            return null;
        }

        private PartyHeartProgressUnlockItemData GetCurrentUnlockItem()
        {
            return LockedItems[PlayerStorageData.GetCurrentUnlockItemIndex(CommonData.SelectedParty) % LockedItems.Count];
        }

        /// <summary>
        /// Builds the key under which an item unlock is saved and reported, from the first non-None
        /// field in the order toy, buff, dance effect; dance-effect keys omit the party name.
        /// Returns an empty string when all three are None.
        /// </summary>
        string GetItemStringValue(PartyHeartProgressUnlockItemData data)
        {
            string item = string.Empty;
            if (data.BowlingToy != BowlingToys.None)
            {
                item = CommonData.SelectedParty.ToString() + "保龄球玩具" + data.BowlingToy.ToString();
            }
            else if (data.BowlingBallBuff != BowlingBUFFType.None)
            {
                item = CommonData.SelectedParty.ToString() + "保龄球增益效果" + data.BowlingBallBuff.ToString();
            }
            else if (data.DanceEffect != PartyDanceEffectEnum.None)
            {
                item = "跳舞特效" + data.DanceEffect.ToString();
            }

            return item;
        }

        /// <summary>
        /// Activates both the building root and its model, and hides the box if there is one.
        /// </summary>
        public void ShowBuilding(PartyHeartProgressUnlockBuildingData building)
        {
            building.Building.gameObject.SetActive(true);
            building.Building.BuildingObject.SetActive(true);
            if (building.Building.BuildingBox != null)
            {
                building.Building.BuildingBox.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// number is passed to the box's Init; both callers pass the 1-based position among hidden
        /// buildings.
        /// </summary>
        public void HideBuilding(PartyHeartProgressUnlockBuildingData building, int number)
        {
            building.Building.gameObject.SetActive(false);
            building.Building.BuildingObject.SetActive(false);
            if (building.Building.BuildingBox != null)
            {
                building.Building.BuildingBox.Init(number);
                building.Building.BuildingBox.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Timed building reveal: 1 s for the camera move, then the heart-flight time returned by
        /// ReduceHeartToPosition, then 1 + 0.5 + 0.5 + 0.5 + 1 = 3.5 s of box opening, scale-in and
        /// effect. In total that is 4.5 s plus the flight time before IsUnlocking is cleared.
        /// </summary>
        IEnumerator UnlockBuilding(PartyHeartProgressUnlockBuildingData unlockBuilding, int heartNumber)
        {
            Singleton<PartyUIManager>.Instance.HideReturnButton();

            StartCoroutine(PlayCheerAudio());
            Singleton<PartySceneManager>.Instance.SetCameraCanDrag(false);

            // Moves the camera to the building's entry view, aimed at the building's position.
            Singleton<PartyCameraController>.Instance.TweenCameraToTargetPosition(unlockBuilding.Building.EnterCameraTransform, unlockBuilding.Building.transform.position);
            Singleton<PartySceneManager>.Instance.StartCheerState();


            yield return new WaitForSeconds(1);
            // CurrentHeartNumber is set to the cost before ReduceHeartToPosition is called with
            // the same count; its return value is the animation duration waited on next.
            CommonData.CurrentHeartNumber = heartNumber;
            // Without a box the hearts fly to the building itself.
            float _time = Singleton<PartyUIManager>.Instance.ReduceHeartToPosition(heartNumber, unlockBuilding.Building.BuildingBox != null ? unlockBuilding.Building.BuildingBox.HeartPosition.position : unlockBuilding.Building.transform.position);
            yield return new WaitForSeconds(_time);
            
            Singleton<PartyUIManager>.Instance.InitUIHeartNumber();

            if (unlockBuilding.Building.BuildingBox != null)
            {
                unlockBuilding.Building.BuildingBox.Open();
            }
            yield return new WaitForSeconds(1);

            unlockBuilding.Building.BuildingObject.SetActive(true);
            // The model starts at zero scale and grows to 1 over 1 s, while bouncing to world y
            // 1.5 and back as two 0.5 s yoyo loops.
            unlockBuilding.Building.BuildingObject.transform.localScale = Vector3.zero;
            unlockBuilding.Building.BuildingObject.transform.DOScale(1, 1);
            unlockBuilding.Building.BuildingObject.transform.DOMoveY(1.5f, 0.5f).SetLoops(2, DG.Tweening.LoopType.Yoyo);
            yield return new WaitForSeconds(0.5f);
            // The box is hidden halfway through the grow, once the model is partly visible.
            if (unlockBuilding.Building.BuildingBox != null)
            {
                unlockBuilding.Building.BuildingBox.gameObject.SetActive(false);
            }
            


            yield return new WaitForSeconds(0.5f);


            // The effect is parented to the model but copies the prefab's local scale and world
            // rotation; it is destroyed 2 s after the building root is activated.
            GameObject _go = Utility.InstantiateGO(UnlockBuildingEffectPrefab.gameObject, unlockBuilding.Building.BuildingObject.transform);
            _go.transform.localScale = UnlockBuildingEffectPrefab.transform.localScale;
            _go.transform.eulerAngles = UnlockBuildingEffectPrefab.transform.eulerAngles;
            yield return new WaitForSeconds(0.5f);

            unlockBuilding.Building.gameObject.SetActive(true);
            Destroy(_go, 2);



            yield return new WaitForSeconds(1);
            Singleton<PartySceneManager>.Instance.StopCheerState();
            unlockBuilding.Building.FocuesToBuilding();
            PlayBuildingGuideSound(unlockBuilding.Building.BuildingType);
            IsUnlocking = false;
        }

        /// <summary>
        /// Unlike UnlockBuilding, this clears IsUnlocking and shows the return button only in the
        /// camera tween callback, which runs after the item's 1 s scale tween completes.
        /// </summary>
        IEnumerator UnlockItem(PartyHeartProgressUnlockItemData unlockItem, int heartNumber)
        {
            Singleton<PartyUIManager>.Instance.HideReturnButton();

            StartCoroutine(PlayCheerAudio());
            // Removes the previously shown reward and switches its effect off before the new one
            // appears.
            if (createdItem != null)
            {
                Destroy(createdItem);
                RewardEffect.gameObject.SetActive(false);
            }
            Singleton<PartySceneManager>.Instance.SetCameraCanDrag(false);
            Singleton<PartyCameraController>.Instance.TweenCameraToTargetPosition(ItemCameraPosition, ItemParent.transform.position);
            Singleton<PartySceneManager>.Instance.StartCheerState();

            yield return new WaitForSeconds(1);
            // Adds 0, 1 or 2 to the enum value, because Random.Range with int arguments excludes
            // the upper bound, so one of three consecutive guide sounds plays.
            SoundPlayManager.PlayGuideSound(PartyGuideSounds.这是送你的新道具跳舞会有神奇的效果哦 + UnityEngine.Random.Range(0, 3));
            CommonData.CurrentHeartNumber = heartNumber;
            float _time = Singleton<PartyUIManager>.Instance.ReduceHeartToPosition(heartNumber, ItemParent.position - Vector3.up * 0.7f);
            yield return new WaitForSeconds(_time);

            Singleton<PartyUIManager>.Instance.InitUIHeartNumber();

            createdItem = Utility.InstantiateGO(unlockItem.RewardItem, ItemParent);
            // The item stays on the DragObject layer while it animates and goes back to Default
            // when the scale tween completes.
            Utility.ChangeLayer(createdItem, LayersName.DragObject);
            // Rises from 2 units below ItemParent to its origin while scaling from 0 to 1, both
            // over 1 s.
            createdItem.transform.localPosition = new Vector3(0, -2, 0);
            createdItem.transform.localScale = Vector3.zero;
            createdItem.transform.DOLocalMove(Vector3.zero, 1);

            createdItem.transform.DOScale(1, 1).OnComplete(() =>
            {
                Utility.ChangeLayer(createdItem, LayersName.Default);

                RewardEffect.gameObject.SetActive(true);
                Singleton<PartyCameraController>.Instance.TweenCameraToNormalFromPartyBuilding(() =>
                {
                                        Singleton<PartySceneManager>.Instance.StopCheerState();
                                        IsUnlocking = false;
                                        Singleton<PartyUIManager>.Instance.ShowReturnButton();
                                    });
            });


        }

        /// <summary>
        /// Plays the guide line that matches the building type; types not listed play nothing.
        /// </summary>
        private void PlayBuildingGuideSound(PartyBuildingEnum buildingType)
        {
            switch (buildingType)
            {
                case PartyBuildingEnum.沙滩烧烤区:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.哇烧烤好香啊谁想吃呢);
                    break;
                case PartyBuildingEnum.沙滩旋转木马:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.哇是旋转木马耶);
                    break;
                case PartyBuildingEnum.沙滩休息区:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.天气好热啊快休息一下吧);
                    break;
                case PartyBuildingEnum.沙滩蹦床:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.是蹦床谁想上去跳一跳呢);
                    break;
                case PartyBuildingEnum.沙滩保龄球馆:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.小房子里面有什么呢快去看看);
                    break;
                case PartyBuildingEnum.沙滩厕所:
                case PartyBuildingEnum.万圣节厕所:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.呀是个厕所谁想上厕所呢);
                    break;
                case PartyBuildingEnum.沙滩游泳池:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.哦好想玩滑滑梯呀);
                    break;
                case PartyBuildingEnum.沙滩礼物树:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.快看又解锁了一个新游戏你想进来玩玩吗);
                    break;
                case PartyBuildingEnum.万圣节榨汁机:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.可口的果汁谁想喝呢);
                    break;
                case PartyBuildingEnum.万圣节小火车:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.开火车喽嘟嘟嘟);
                    break;
                case PartyBuildingEnum.万圣节服装:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.换上漂亮的衣服去参加派对喽);
                    break;
                case PartyBuildingEnum.万圣节拍照:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.来照相喽);
                    break;
                case PartyBuildingEnum.万圣节抽奖盒:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.猜猜看礼物盒里有什么呢);
                    break;
                case PartyBuildingEnum.万圣节糖果机:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.哇好多彩糖啊);
                    break;
                case PartyBuildingEnum.万圣节电视:
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.快看爱心又解锁了一个新地方一起来玩吧);
                    break;
            }
        }

        /// <summary>
        /// Plays CheerAudio as background music for its full length, then calls PlayBackgroundSound
        /// with no argument.
        /// </summary>
        IEnumerator PlayCheerAudio()
        {
            SoundPlayManager.PlayBackgroundSound(CheerAudio);
            yield return new WaitForSeconds(CheerAudio.length);
            SoundPlayManager.PlayBackgroundSound();
        }

        /// <summary>
        /// Re-enables control at once, then after 17 s shows ItemParent, stops the cheer state and
        /// clears IsUnlocking.
        /// </summary>
        IEnumerator DelayStopCheerState()
        {
            Singleton<PartySceneManager>.Instance.SetCanControl(true);
            yield return new WaitForSeconds(17);
            ItemParent.gameObject.SetActive(true);
            Singleton<PartySceneManager>.Instance.StopCheerState();

            IsUnlocking = false;
        }
    }
}
