/*
 * Runs a dressing building whose cloth items sit under the ClothPosition transforms. The first
 * successful focus collects those items; every successful focus then makes them draggable, routes
 * their finger events to the base building and hides the ad view. When all players move out,
 * dragging is switched off and the ad view returns at the top centre. A character placed here is
 * stopped once the base building accepts it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Party.Halloween
{
    public class HalloweenPartyBuildingDressing : PartyBuildingItem
    {
        public Transform[] ClothPosition;

        /// <summary>
        /// Filled lazily by CreateCloth on the first successful focus and null until then, which is
        /// why AllPlayerMoveOut checks it before use.
        /// </summary>
        private List<HalloweenPartyCloth> createdCloth;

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
                // Items are collected once; later focuses reuse the same list, so cloth added
                // under ClothPosition afterwards is not picked up.
                if (createdCloth == null)
                {
                    CreateCloth();
                }
                for (int index = 0; index < createdCloth.Count; index++)
                {
                    createdCloth[index].SetCanDrag(true);
                    createdCloth[index].SetControlListener(OnFingerDown, OnFingerUp);
                }
                BabySystem.HideAdView();

                return true;
            }
            return false;
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            Transform targetTransform = base.PutCharacterToBuilding(character, isFromUI);
            if (targetTransform != null)
            {
                // The character is stopped only when the base accepted it (non-null slot); a
                // refused character keeps moving.
                character.StopMove();
            }
            return targetTransform;
        }

        private void CreateCloth()
        {
            createdCloth = new List<HalloweenPartyCloth>();

            for (int index = 0; index < ClothPosition.Length; index++)
            {
                // Only the first cloth component under each position is taken, and positions
                // without one are skipped, so the list can be shorter than ClothPosition.
                HalloweenPartyCloth cloth = ClothPosition[index].GetComponentInChildren<HalloweenPartyCloth>();
                if (cloth != null)
                {
                    createdCloth.Add(cloth);
                }
            }
        }

        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();
            if (createdCloth!=null)
            {
                for (int index = 0; index < createdCloth.Count; index++)
                {
                    createdCloth[index].SetCanDrag(false);
                }
            }

            BabySystem.ShowAdView(ADPosition.TOP_CENTER);
        }
    }
}
