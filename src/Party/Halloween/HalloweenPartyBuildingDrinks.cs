/*
 * Runs the drinks building: a juicer, a cup, fruit items under FruitPosition and drink items found
 * anywhere under this object. On focus it lazily collects fruit and drinks, makes them all
 * draggable, routes their finger events to the base building and hides HideObject. A guide sound
 * plays on the first entry ever, tracked in PlayerStorageData. Each drink reports being eaten
 * through EatFood, which refills the whole set once every drink is gone. Moving all players out
 * disables dragging and shows HideObject again.
 */
using DG.Tweening;
using Party.Halloween;
using Party.Halloween.Data;
using System.Collections.Generic;
using UnityEngine;

namespace Party.Halloween
{
    public class HalloweenPartyBuildingDrinks : PartyBuildingItem
    {
        public HalloweenPartyBuildingDrinksJuicer Juicer;
        public HalloweenPartyBuildingDrinksCup Cup;
        public Transform[] FruitPosition;
        public Transform DrinkParent;

        public GameObject HideObject;

        private List<HalloweenPartyBuildingDrinksFruits> createdFruit;
        private HalloweenPartyDrink[] createdDrink;
        /// <summary>
        /// Drinks eaten since the last refill; EatFood compares it with createdDrink.Length and
        /// resets it to 0.
        /// </summary>
        private int eatCount = 0;

        protected override void Start()
        {
            base.Start();
        }

        protected override void Update()
        {
            base.Update();
        }

        public override bool FocuesToBuilding()
        {
            if (base.FocuesToBuilding())
            {
                if (createdFruit == null)
                {
                    CreateFruit();
                }

                // Drinks are gathered only once, so each drink transform is added to TipObjects a
                // single time even across repeated focuses.
                if (createdDrink == null)
                {
                    createdDrink = GetComponentsInChildren<HalloweenPartyDrink>();
                    if (createdDrink != null)
                    {
                        for (int index = 0; index < createdDrink.Length; index++)
                        {
                            TipObjects.Add(createdDrink[index].transform);
                        }
                    }
                }

                for (int index = 0; index < createdFruit.Count; index++)
                {
                    createdFruit[index].SetCanDrag(true);
                    createdFruit[index].SetControlListener(OnFingerDown, OnFingerUp);
                }

                if (createdDrink != null)
                {
                    for (int index = 0; index < createdDrink.Length; index++)
                    {
                        createdDrink[index].SetCanDrag(true);
                        createdDrink[index].SetEatedCallback(EatFood);
                        createdDrink[index].SetControlListener(OnFingerDown, OnFingerUp);
                    }
                }
                this.HideObject.SetActive(false);

                // The flag is stored before the sound plays, so the guide sound is heard only on
                // the first entry.
                if (!PlayerStorageData.HasEnterHalloweenDrinkBefore)
                {
                    PlayerStorageData.HasEnterHalloweenDrinkBefore = true;
                    SoundPlayManager.PlayGuideSound(PartyGuideSounds.可口的果汁谁想喝呢);
                }

                return true;

            }

            return false;
        }

        /// <summary>
        /// Refill rule: with 3 drinks, the third call makes eatCount 3, every drink is recreated
        /// and the count returns to 0; after only 2 calls nothing happens and the count carries
        /// over.
        /// </summary>
        private void EatFood()
        {
            eatCount++;
            if (eatCount == createdDrink.Length)
            {
                for (int index = 0; index < createdDrink.Length; index++)
                {
                    createdDrink[index].Recreate();
                }
                eatCount = 0;
            }
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            Transform targetTransform = base.PutCharacterToBuilding(character, isFromUI);
            if (targetTransform != null)
            {
                character.StopMove();
            }
            return targetTransform;
        }

        public void CreateFruit()
        {
            createdFruit = new List<HalloweenPartyBuildingDrinksFruits>();
            for (int index = 0; index < FruitPosition.Length; index++)
            {
                // Every fruit component under each position is added, nested ones included, so one
                // position may add several fruits or none.
                createdFruit.AddRange(FruitPosition[index].GetComponentsInChildren<HalloweenPartyBuildingDrinksFruits>());
            }
        }

        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();
            // Expects a prior successful focus to have created createdFruit; unlike createdDrink
            // it is not checked for null.
            for (int index = 0; index < createdFruit.Count; index++)
            {
                createdFruit[index].SetCanDrag(false);
            }
            if (createdDrink != null)
            {
                for (int index = 0; index < createdDrink.Length; index++)
                {
                    createdDrink[index].SetCanDrag(false);
                }
            }
            // Restores the object hidden during focus.
            this.HideObject.SetActive(true);
        }
    }
}
