/*
 * Runs the grill station of the beach party. When the building gains focus it hooks up the foods
 * and seasonings, and when every player leaves it puts them back. A food dropped on the grill asks
 * for a free slot from FoodPositions, and usedPosition maps each food to the slot it holds. Each
 * eaten food frees its slot and raises eatedCount; once every food has been eaten, all foods are
 * regrown after a short delay. The ad banner is hidden while the building has focus and is shown
 * again on exit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartyBuildingBarbecue : PartyBuildingItem
    {
        public List<BeachPartyBuildingBarbecueFood> FoodList;

        public List<BeachPartyBuildingBarbecueSeasoning> SeasoningList;

        public List<Transform> FoodPositions;

        /// <summary>
        /// Maps each food on the grill to its slot; a slot counts as free when no entry holds it.
        /// </summary>
        private Dictionary<BeachPartyBuildingBarbecueFood, Transform> usedPosition = new Dictionary<BeachPartyBuildingBarbecueFood, Transform>();

        /// <summary>
        /// Counts the foods eaten since the last regrow; reaching FoodList.Count triggers
        /// DelayResetFood.
        /// </summary>
        private int eatedCount;

        protected override void Start ()
        {
            base.Start();
        }

        protected override void Update ()
        {
            base.Update();
        }

        /// <summary>
        /// The callbacks are wired, seasoning dragging is enabled and the ad is hidden only when
        /// the base focus succeeds.
        /// </summary>
        public override bool FocuesToBuilding()
        {
            if (base.FocuesToBuilding())
            {
                for (int i = 0; i < FoodList.Count; i++)
                {
                    FoodList[i].Init(PutFoodToGrill, EatFood);
                    FoodList[i].SetControlListener(OnFingerDown, OnFingerUp);
                }

                for (int i = 0; i < SeasoningList.Count; i++)
                {
                    SeasoningList[i].SetFoodCanDrag(true);
                    SeasoningList[i].SetControlListener(OnFingerDown, OnFingerUp);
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
            // The character is stopped only when the base found it a place in the building.
            if (_playPosTransform != null)
                    character.StopMove();

            return _playPosTransform;
        }

        private void PutFoodToGrill(BeachPartyBuildingBarbecueFood food)
        {
            // Takes the first slot in list order that no food holds; when every slot is taken the
            // method returns without moving the food.
            for (int i = 0; i < FoodPositions.Count; i++)
            {
                if(!usedPosition.ContainsValue(FoodPositions[i]))
                {
                    usedPosition[food] = FoodPositions[i];
                    food.MoveToGrill(FoodPositions[i]);
                    return;
                }
            }
        }

        private void EatFood(BeachPartyBuildingBarbecueFood food)
        {
            usedPosition.Remove(food);

            eatedCount++;

            // For example, with three foods the third eat makes eatedCount 3, which starts the
            // regrow.
            if (eatedCount == FoodList.Count)
            {
                StartCoroutine(DelayResetFood());
            }
        }

        private IEnumerator DelayResetFood()
        {
            // The 0.7 s pause comes before every food pops back at its rest place, and the counter
            // is cleared only after the regrow.
            yield return new WaitForSeconds(0.7f);
            for (int i = 0; i < FoodList.Count; i++)
            {
                FoodList[i].Recreate();
            }
            eatedCount = 0;
        }

        public override void OnCharacterOutBuilding(PartyCharacter character)
        {
            base.OnCharacterOutBuilding(character);
        }

        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();

            for (int i = 0; i < FoodList.Count; i++)
            {
                FoodList[i].ResetFood();
                FoodList[i].SetCanDrag(false);
            }

            for (int i = 0; i < SeasoningList.Count; i++)
            {
                SeasoningList[i].ResetSeasoning();
                SeasoningList[i].SetFoodCanDrag(false);
            }

            // Slots and the eaten count are cleared because the foods were all sent back to
            // their rest places.
            usedPosition = new Dictionary<BeachPartyBuildingBarbecueFood, Transform>();
            eatedCount = 0;

            BabySystem.ShowAdView(ADPosition.TOP_CENTER);
        }
    }
}
