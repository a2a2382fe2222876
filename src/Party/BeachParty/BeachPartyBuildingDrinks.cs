/*
 * Runs the beach drink stand, where characters sit at chairs, eat food dragged to them and drink
 * from cups filled by buttons. Start links each button's pointer-down to DrinkButtonOnClick. Each
 * focus enables food dragging and hooks EatFood as the eat callback. While the drink guide is
 * unfinished, focusing also places the guide character and shows a drag hint toward the chair.
 * PutCharacterToBuilding moves the guide forward and switches between two self-repeating Invoke
 * reminders. EatFood finishes the guide and refills all food once every piece is eaten. The steps
 * share the PlayerStorageData guide flags, guideCoroutine and eatedFoodCount, and AllPlayerMoveOut
 * resets the cups and disables food dragging.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PartyAudioEnum;
using PartyGuideAudioEnum;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Party.BeachParty
{
    public class BeachPartyBuildingDrinks : PartyBuildingItem
    {
        /// <summary>
        /// 按钮
        /// </summary>
        public List<GameObject> ButtonList;

        /// <summary>
        /// 按钮模型
        /// </summary>
        public List<GameObject> ButtonModelList;

        /// <summary>
        /// 饮料杯
        /// </summary>
        public List<BeachPartyBuildingDrinksCup> CupList;

        /// <summary>
        /// 食物质心
        /// </summary>
        public List<Transform> FoodPosition;

        /// <summary>
        /// 食物预设
        /// </summary>
        public List<GameObject> FoodPrefab;

        /// <summary>
        /// 引导奇奇位置
        /// </summary>
        public Transform GuidePlayerPosition;

        /// <summary>
        /// 创建好的食物
        /// </summary>
        private List<BeachPartyFood> createdFood;

        /// <summary>
        /// 已经吃的食物数量
        /// </summary>
        private int eatedFoodCount;

        /// <summary>
        /// 引导角色
        /// </summary>
        private BeachPartyCharacter guideCharacter;

        /// <summary>
        /// Handle of the running drag-hint coroutine. UpdateGuide uses it to stop the old hint
        /// before starting a new one, so two hints never overlap.
        /// </summary>
        private Coroutine guideCoroutine;

        /// <summary>
        /// 按钮原始位置
        /// </summary>
        private float buttonOriginalPosition = 1.877607f;

        protected override void Start()
        {
            base.Start();

            // Button i is paired with CupList[i] and ButtonModelList[i] in DrinkButtonOnClick, so
            // the three lists must be in the same order. The handler fires on press, not on
            // release.
            for (int _index = 0; _index < ButtonList.Count; _index++)
            {
                EventTriggerListener.Get(ButtonList[_index]).onDown = DrinkButtonOnClick;
            }
        }

        protected override void Update()
        {
            base.Update();
        }

        public void UpdateGuide()
        {
            // Restarts the hint at once, but only while neither guide step is done. It uses
            // guideCharacter, which FocuesToBuilding assigns when the drink guide is unfinished.
            if (!PlayerStorageData.HasGuideBeachDrinkBefore && !PlayerStorageData.HasGuideBeachPutQiqiToChairBefore)
            {
                if (guideCoroutine != null)
                {
                    StopCoroutine(guideCoroutine);
                }
                guideCoroutine = StartCoroutine(DelayGuideDragCharacterToChair(0f));
                guideCharacter.StopMove();
            }
        }

        IEnumerator DelayGuideDragCharacterToChair(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            // Maps the character from world to screen with the main camera, then from screen into
            // the UI camera's space, so the hint lines up with the 3D character on screen.
            Vector3 _qiqiPos = Singleton<PartyCameraController>.Instance.MainCamera.WorldToScreenPoint(guideCharacter.transform.position);
            _qiqiPos = Singleton<PartyUIManager>.Instance.UICamera.ScreenToWorldPoint(_qiqiPos);
            // Depth is overwritten after the conversion so both hint endpoints sit on the same UI
            // plane.
            _qiqiPos.z = -100;

            // The end of the hint is the first play position.
            Vector3 _chairPos = Singleton<PartyCameraController>.Instance.MainCamera.WorldToScreenPoint(PlayPosition[0].position);
            _chairPos = Singleton<PartyUIManager>.Instance.UICamera.ScreenToWorldPoint(_chairPos);
            _chairPos.z = -100;

            Singleton<PartyGuideManager>.Instance.ShowDragGuide(_qiqiPos, _chairPos);
            SoundPlayManager.PlayGuideSound(PartyGuideSounds.奇奇想坐在凳子上把他拖上去吧);
        }

        /// <summary>
        /// 创建零食
        /// </summary>
        void CreateFood()
        {
            // Filled only here, from the active BeachPartyFood components under every
            // FoodPosition, because GetComponentsInChildren without arguments skips inactive
            // objects. FocuesToBuilding calls this only while the list is null, so the first
            // result is kept.
            createdFood = new List<BeachPartyFood>();

            for (int _index = 0; _index < FoodPosition.Count; _index++)
            {
                createdFood.AddRange(FoodPosition[_index].GetComponentsInChildren<BeachPartyFood>());
            }

        }

        /// <summary>
        /// 聚焦建筑
        /// </summary>
        public override bool FocuesToBuilding()
        {
            if (base.FocuesToBuilding())
            {
                if (createdFood == null)
                {
                    CreateFood();
                }

                // Drag, eat callback and finger listeners are set again on every focus, because
                // AllPlayerMoveOut turns dragging off.
                for (int i = 0; i < createdFood.Count; i++)
                {
                    createdFood[i].SetCanDrag(true);
                    createdFood[i].SetEatedCallback(EatFood);
                    createdFood[i].SetControlListener(OnFingerDown, OnFingerUp);
                }

                if (!PlayerStorageData.HasGuideBeachDrinkBefore)
                {
                    // Clears the seating step, so an unfinished drink guide restarts from dragging
                    // the guide character to the chair.
                    PlayerStorageData.HasGuideBeachPutQiqiToChairBefore = false;
                    guideCharacter = Singleton<PartySceneManager>.Instance.GetAPartyCharacterByType(CharactersEnum.奇奇) as BeachPartyCharacter;

                    // If the character is not in the scene yet, it is added through the UI manager
                    // and looked up again.
                    if (guideCharacter == null)
                    {
                        Singleton<PartyUIManager>.Instance.AddACharacterToSceneByType(CharactersEnum.奇奇);
                        guideCharacter = Singleton<PartySceneManager>.Instance.GetAPartyCharacterByType(CharactersEnum.奇奇) as BeachPartyCharacter;
                    }


                    guideCharacter.StopMove();
                    // The agent is disabled before the position and rotation are set directly from
                    // GuidePlayerPosition.
                    guideCharacter.CharacterAgent.enabled = false;
                    guideCharacter.transform.position = GuidePlayerPosition.position;
                    guideCharacter.transform.rotation = GuidePlayerPosition.rotation;
                    guideCharacter.PlayWaveHand();
                    // On focus the hint appears after one second. UpdateGuide restarts it with no
                    // delay.
                    guideCoroutine = StartCoroutine(DelayGuideDragCharacterToChair(1f));
                }

                BabySystem.HideAdView();

                return true;
            }
            else
            {
                return false;
            }
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {

            Transform _playPosTransform = base.PutCharacterToBuilding(character, isFromUI);

            if (_playPosTransform != null)
            {
                if (!PlayerStorageData.HasGuideBeachDrinkBefore)
                {
                    // The first seated character, while the chair step is still open, completes
                    // that step. The hint is hidden, character selection opens, and a reminder
                    // asking for more characters repeats every 8 seconds. Once the flag is set, a
                    // later placement with one occupant takes neither branch.
                    if (characterInBuilding.Count == 1 && !PlayerStorageData.HasGuideBeachPutQiqiToChairBefore)
                    {
                        PlayerStorageData.HasGuideBeachPutQiqiToChairBefore = true;
                        SoundPlayManager.PlayGuideSound(PartyGuideSounds.还有空位子呢再拖2个小伙伴上去吧);
                        Singleton<PartyGuideManager>.Instance.HideGuide();
                        Singleton<PartyUIManager>.Instance.ShowCharacterSelectUI();

                        // Both reminders are cancelled by method name before one is scheduled, so
                        // only one reminder loop runs. These string calls must match the method
                        // names exactly.
                        CancelInvoke("GuidePutMorePlayerToChair");
                        CancelInvoke("GuideEatFood");
                        Invoke("GuidePutMorePlayerToChair", 8);
                    }

                    else if (characterInBuilding.Count > 1)
                    {
                        // With two or more characters seated, the reminder switches to the food
                        // prompt. It repeats every 5 seconds until EatFood cancels it.
                        Singleton<PartySceneManager>.Instance.StartShowCharacterBillboard();

                        CancelInvoke("GuidePutMorePlayerToChair");
                        CancelInvoke("GuideEatFood");
                        SoundPlayManager.PlayGuideSound(PartyGuideSounds.好多小零食呀快拖给他们吃);
                        Invoke("GuideEatFood", 5f);
                    }
                }

                ((BeachPartyCharacter)character).PlaySit();
            }

            return _playPosTransform;
        }

        /// <summary>
        /// 引导再拖
        /// </summary>
        private void GuidePutMorePlayerToChair()
        {
            // Schedules itself again, so the prompt repeats every 8 seconds until a CancelInvoke
            // with this name stops it.
            SoundPlayManager.PlayGuideSound(PartyGuideSounds.还有空位子呢再拖2个小伙伴上去吧);
            Invoke("GuidePutMorePlayerToChair", 8);
        }

        private void GuideEatFood()
        {
            // Same self-repeating pattern, on a 5-second cycle.
            SoundPlayManager.PlayGuideSound(PartyGuideSounds.好多小零食呀快拖给他们吃);
            Invoke("GuideEatFood", 5f);
        }

        /// <summary>
        /// 吃掉食物
        /// </summary>
        void EatFood(BeachPartyFood food)
        {
            // The first food eaten completes the drink guide: the full UI returns, the flag is
            // saved and both reminder loops stop.
            if (!PlayerStorageData.HasGuideBeachDrinkBefore)
            {
                Singleton<PartyUIManager>.Instance.ShowAllUI();
                PlayerStorageData.HasGuideBeachDrinkBefore = true;
                SoundPlayManager.PlayGuideSound(PartyGuideSounds.再倒点饮料给他们吧);

                CancelInvoke("GuideEatFood");
                CancelInvoke("GuidePutMorePlayerToChair");
            }
            eatedFoodCount++;

            // Refill happens only when the counter equals the food count. For example, with 4
            // foods the fourth EatFood resets the counter to 0 and recreates all 4. The counter is
            // kept across focuses.
            if (eatedFoodCount == createdFood.Count)
            {
                eatedFoodCount = 0;
                for (int i = 0; i < createdFood.Count; i++)
                {
                    createdFood[i].Recreate();
                }
            }
        }


        public override void OnCharacterOutBuilding(PartyCharacter character)
        {
            base.OnCharacterOutBuilding(character);
        }

        /// <summary>
        /// 饮料按钮点击时
        /// </summary>
        void DrinkButtonOnClick(GameObject target)
        {
            // Presses are ignored unless the building is focused, and a cup that already holds
            // liquid is not refilled.
            if (isFocused)
            {
                if (CupList[ButtonList.IndexOf(target)].IsEmpty)
                {
                    // The button model dips to local Y 1.78 over 0.2 s, waits 0.5 s, then returns
                    // to buttonOriginalPosition over 0.2 s.
                    ButtonModelList[ButtonList.IndexOf(target)].transform.DOLocalMoveY(1.78f, 0.2f).OnComplete(() => ButtonModelList[ButtonList.IndexOf(target)].transform.DOLocalMoveY(buttonOriginalPosition, 0.2f).SetDelay(0.5f));
                    CupList[ButtonList.IndexOf(target)].PourLiquid();
                    Singleton<PartyUIManager>.Instance.CloseCharacterSelectUI();
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.倒饮料);

                    TipToClick();
                }
            }
        }

        private void CharacterEat(BeachPartyCharacter character)
        {
            character.PlaySitAndEat();
        }

        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();


            // When the last character leaves, cups return to empty and food stops being draggable
            // until the next focus turns dragging back on.
            for (int i = 0; i < CupList.Count; i++)
            {
                CupList[i].ResetCup();
            }

            for (int i = 0; i < createdFood.Count; i++)
            {
                createdFood[i].SetCanDrag(false);
            }
            BabySystem.ShowAdView(ADPosition.TOP_CENTER);
        }
    }
}
