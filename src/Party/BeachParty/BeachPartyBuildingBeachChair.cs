/*
 * Runs the beach-chair attraction. A successful focus collects the hats under HatsParent once,
 * makes hats, foods and the spray draggable, wires their callbacks and starts the sun effect;
 * AllPlayerMoveOut turns these off again. A dropped character takes the lounger nearest to it on
 * screen and evicts whoever was there. Hats and foods each keep a use counter, and once every item
 * in a group has been used the counter resets and the whole group is recreated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartyBuildingBeachChair : PartyBuildingItem
    {
        public Transform HatsParent;
        public BeachPartyCoconutMilk[] Foods;
        public BeachPartySpray Spray;
        public GameObject HideObject;
        public List<BeachPartyUmbrella> umbrellas;
        public ParticleSystem SunEffect;

        /// <summary>
        /// Stays null until the first successful focus calls CreateHat, which is why
        /// AllPlayerMoveOut checks it.
        /// </summary>
        private List<BeachPartyHat> createdHat;
        private int wearedHatCount = 0;
        private int eatedFoodCount = 0;

        protected override void Start()
        {
            base.Start();
        }

        protected override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// Registers each hat's transform as a tip target; FocuesToBuilding calls this only while
        /// createdHat is null, so TipObjects receives the hats once.
        /// </summary>
        private void CreateHat()
        {
            createdHat = new List<BeachPartyHat>();
            createdHat.AddRange(HatsParent.GetComponentsInChildren<BeachPartyHat>());
            for (int i = 0; i < createdHat.Count; i++)
            {
                TipObjects.Add(createdHat[i].transform);
            }
        }

        public override bool FocuesToBuilding()
        {
            // Nothing is enabled or wired unless the base class accepts the focus, in which case
            // false is returned.
            if (base.FocuesToBuilding())
            {
                if (createdHat == null)
                    CreateHat();

                for (int i = 0; i < createdHat.Count; i++)
                {
                    createdHat[i].SetCanDrag(true);
                    // WearHat uses createdHat.Count, which is only valid because this callback is
                    // attached after CreateHat has run.
                    createdHat[i].SetWearHatCallback(WearHat);
                    createdHat[i].SetControlListener(OnFingerDown, OnFingerUp);
                }
                for (int i = 0; i < Foods.Length; i++)
                {
                    Foods[i].SetCanDrag(true);
                    Foods[i].SetEatedCallback(EatFood);
                    Foods[i].SetControlListener(OnFingerDown, OnFingerUp);
                }
                Spray.SetCanDrag(true);
                Spray.SetControlListener(OnFingerDown, OnFingerUp);

                HideObject.gameObject.SetActive(false);
                for (int i = 0; i < umbrellas.Count; i++)
                {
                    // Clicking an umbrella only runs the inherited TipToClick.
                    umbrellas[i].SetClickCallback(TipToClick);
                }

                SunEffect.gameObject.SetActive(true);
                SunEffect.Play();

                BabySystem.HideAdView();
                return true;
            }
            return false;
        }

        /// <summary>
        /// With three foods, the third call resets the count to 0 and recreates all three, so the
        /// tray refills only once it is empty.
        /// </summary>
        private void EatFood()
        {
            eatedFoodCount++;
            if (eatedFoodCount == Foods.Length)
            {
                eatedFoodCount = 0;
                for (int i = 0; i < Foods.Length; i++)
                {
                    Foods[i].Recreate();
                }
            }
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            // A drop onto an empty, unfocused building focuses it first, and if the focus is
            // refused the drop returns null before any character callbacks are attached.
            if (characterInBuilding.Count == 0 && !isFocused)
            {
                if (!FocuesToBuilding())
                {
                    return null;
                }
                DataCollection.SendEnterPartyBuildingByDragCharacter(BuildingType);
            }
            // SelectNearest reads PlayPosition[0], so an empty list must return here.
            if (PlayPosition.Count == 0)
                return null;

            // Only a character whose target is this building has its billboard hidden and gets a
            // heart.
            if (character.TargetType == BuildingType)
            {
                character.HideBillBoard();
                PartyUIManager.Instance.AddHeart(character.transform, 1);
            }
            character.SetCharacterOutBuildingAction(OnCharacterOutBuilding);
            character.SetPickUpAction(OnCharacterPickUp);
            character.SetDestroyAction(OnCharacterOutBuilding);

            Transform lounger = SelectNearest(character);
            // If the chosen lounger is taken, its occupant is removed from both collections and
            // sent back to the terrain; the loop stops after that one removal, since the
            // collection it enumerates has just changed.
            if (characterInBuilding.ContainsValue(lounger))
            {
                foreach (var item in characterInBuilding.Keys)
                {
                    if (characterInBuilding[item] == lounger)
                    {
                        characterInBuilding.Remove(item);
                        characterList.Remove(item);
                        item.PutCharacterToTerrain(false);
                        break;
                    }
                }
            }

            characterInBuilding[character] = lounger;
            character.PutCharacterToBuilding(lounger);
            characterList.Add(character);
            if (characterList.Count == PlayPosition.Count)
            {
                PartyUIManager.Instance.CloseCharacterSelectUI();
            }
            (character as BeachPartyCharacter).PlayBeachChair();
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.躺椅);

            return lounger;
        }

        /// <summary>
        /// Uses the same refill rule as EatFood, counted against the hats gathered by CreateHat;
        /// the hat argument is not used.
        /// </summary>
        private void WearHat(BeachPartyHat hat)
        {
            wearedHatCount++;
            if (wearedHatCount == createdHat.Count)
            {
                wearedHatCount = 0;
                for (int i = 0; i < createdHat.Count; i++)
                {
                    createdHat[i].Recreate();
                }
            }
        }

        /// <summary>
        /// Distances are measured in main-camera screen space, so depth is ignored. A position
        /// replaces the current best only when it is strictly closer: with distances 40, 25, 25 the
        /// second position is kept.
        /// </summary>
        private Transform SelectNearest(PartyCharacter character)
        {
            Transform nearest = PlayPosition[0];
            for (int i = 1; i < PlayPosition.Count; i++)
            {
                Vector2 characterPos = PartyCameraController.Instance.MainCamera.WorldToScreenPoint(character.transform.position);
                Vector2 target1Pos = PartyCameraController.Instance.MainCamera.WorldToScreenPoint(nearest.position);
                Vector2 target2Pos = PartyCameraController.Instance.MainCamera.WorldToScreenPoint(PlayPosition[i].position);
                nearest = Vector3.Distance(characterPos, target1Pos) > Vector3.Distance(characterPos, target2Pos) ? PlayPosition[i] : nearest;
            }
            return nearest;
        }

        public override void OnCharacterOutBuilding(PartyCharacter character)
        {
            base.OnCharacterOutBuilding(character);
        }

        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();
            // createdHat is still null if the building was never focused.
            if (createdHat != null)
            {
                for (int i = 0; i < createdHat.Count; i++)
                {
                    createdHat[i].SetCanDrag(false);
                }
            }
            for (int i = 0; i < Foods.Length; i++)
            {
                Foods[i].SetCanDrag(false);
            }
            Spray.SetCanDrag(false);
            HideObject.gameObject.SetActive(true);
            SunEffect.gameObject.SetActive(false);
            BabySystem.ShowAdView(ADPosition.TOP_CENTER);
        }
    }
}
