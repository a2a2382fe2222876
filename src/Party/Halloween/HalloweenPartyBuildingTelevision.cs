/*
 * Runs a television building with draggable food. Focusing it with nobody inside asks
 * HalloweenPartyTV for a program order, arms each food for dragging and eating, and silences the
 * background music; AllPlayerMoveOut undoes these. Each finished or tapped order requests the next
 * one. ShowTVCallback passes the chosen program type to every character inside, and
 * PutCharacterToBuilding does the same for newcomers, with 恐怖 replaced by 普通.
 */
namespace Party.Halloween
{
    using System.Collections.Generic;
    using UnityEngine;

    public class HalloweenPartyBuildingTelevision : PartyBuildingItem
    {
        public HalloweenPartyTV PartyTV;
        public GameObject TVClickObject;
        public List<HalloweenPartyFood> Foods;
        /// <summary>
        /// Last program type reported by PartyTV; it is read when a character is placed.
        /// </summary>
        private PartyTVProgramType currentTVType;
        /// <summary>
        /// Counts eat callbacks since the last refill and is reset to 0 when it reaches
        /// Foods.Count.
        /// </summary>
        private int eatedFoodCount = 0;

        // Use this for initialization
        protected override void Start()
        {
            base.Start();
            PartyTV.SetShowTVCallback(ShowTVCallback);
            EventTriggerListener.Get(TVClickObject).onClick = TVOnClick;
        }

        // Update is called once per frame
        protected override void Update()
        {
            base.Update();
        }

        private void TVOnClick(GameObject target)
        {
            // A tap skips to the next order only while the scene accepts input and this building
            // is focused.
            if (Singleton<PartySceneManager>.Instance.CanControl)
            {
                if (isFocused)
                {
                    WatchTVEnd();
                }
            }
        }

        public override bool FocuesToBuilding()
        {
            if (base.FocuesToBuilding())
            {
                // Setup runs only when nobody is inside yet, so refocusing while characters are
                // present keeps the current order and food callbacks.
                if (characterInBuilding.Count == 0)
                {
                    PartyTV.ShowTVOrder(delegate
                    {
                        WatchTVEnd();
                    });
                    for (int i = 0; i < Foods.Count; i++)
                    {
                        Foods[i].SetCanDrag(true);
                        Foods[i].SetEatedCallback(EatFood);
                        Foods[i].SetControlListener(OnFingerDown, OnFingerUp);
                    }
                }
                // The music stays off until AllPlayerMoveOut plays it again.
                SoundPlayManager.StopBackgroundSound();
                return true;
            }
            return false;
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            Transform t = base.PutCharacterToBuilding(character, isFromUI);
            if (t != null)
            {
                // Characters never receive 恐怖; they are given 普通 instead, matching ShowTVCallback.
                if (currentTVType == PartyTVProgramType.恐怖)
                {
                    ((HalloweenPartyCharacter)character).PlayWatchTV(PartyTVProgramType.普通);
                }
                else
                {
                    ((HalloweenPartyCharacter)character).PlayWatchTV(currentTVType);
                }
            }
            return t;
        }

        private void WatchTVEnd()
        {
            // Requests a new order and passes itself as the completion callback, so each completed
            // order starts another one.
            PartyTV.ShowTVOrder(delegate
            {
                WatchTVEnd();
            });
        }

        private void EatFood(HalloweenPartyFood food)
        {
            eatedFoodCount++;
            // With 3 foods, the third eat brings the count to 3, which resets it to 0 and
            // recreates all three.
            if (eatedFoodCount == Foods.Count)
            {
                eatedFoodCount = 0;
                for (int i = 0; i < Foods.Count; i++)
                {
                    Foods[i].Recreate();
                }
            }
        }

        private void ShowTVCallback(PartyTVProgramType type)
        {
            currentTVType = type;
            for (int i = 0; i < characterList.Count; i++)
            {
                if (currentTVType == PartyTVProgramType.恐怖)
                {
                    ((HalloweenPartyCharacter)characterList[i]).SetTVProgram(PartyTVProgramType.普通);
                }
                else
                {
                    ((HalloweenPartyCharacter)characterList[i]).SetTVProgram(currentTVType);
                }
            }
        }

        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();
            // Food can no longer be dragged once the building is empty; the eat count is left
            // unchanged.
            for (int i = 0; i < Foods.Count; i++)
            {
                Foods[i].SetCanDrag(false);
            }
            PartyTV.CloseTV();
            SoundPlayManager.PlayBackgroundSound();
        }
    }
}
