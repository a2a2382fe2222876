/*
 * Runs a trampoline building in which each play position has a matching
 * BeachPartyBuildingTrampolineItem at the same index. Placing a character hands it to that item
 * and moves it to the Default layer. Removing it tells the item to release it, stops any sound
 * coroutine recorded for it, stops its loop sound and restores the Player layer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartyBuildingTrampoline : PartyBuildingItem
    {
        /// <summary>
        /// Must line up with PlayPosition: the item for PlayPosition[i] is TrampolineItem[i].
        /// </summary>
        public List<BeachPartyBuildingTrampolineItem> TrampolineItem;

        /// <summary>
        /// Public map of sound coroutines per character. OnCharacterOutBuilding stops any entry it
        /// finds here.
        /// </summary>
        public Dictionary<PartyCharacter, Coroutine> soundPlayCoroutines = new Dictionary<PartyCharacter, Coroutine>();
        protected override void Start()
        {
            base.Start();
        }

        protected override void Update()
        {
            base.Update();
        }

        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            Transform result = base.PutCharacterToBuilding(character,isFromUI);
            if (result != null)
            {
                TrampolineItem[PlayPosition.IndexOf(result)].SetCharacter((BeachPartyCharacter)character);
                // Sets only the root object's layer, not its children's.
                character.gameObject.layer = LayerMask.NameToLayer(LayersName.Default);
            }
            return result;
        }
        public override void OnCharacterOutBuilding(PartyCharacter character)
        {
            // The occupied position is read from characterInBuilding before
            // base.OnCharacterOutBuilding is called.
            if (characterInBuilding.ContainsKey(character))
            {
                Transform playerPosition = characterInBuilding[character];
                TrampolineItem[PlayPosition.IndexOf(playerPosition)].SetOutOfBuilding((BeachPartyCharacter)character);
            }
            if (soundPlayCoroutines.ContainsKey(character))
            {
                StopCoroutine(soundPlayCoroutines[character]);
            }
            ((BeachPartyCharacter)character).StopLoopSound();
            character.gameObject.layer = LayerMask.NameToLayer(LayersName.Player);
            base.OnCharacterOutBuilding(character);
        }
        public override void OnCharacterPickUp(PartyCharacter character)
        {
            base.OnCharacterPickUp(character);
        }
    }
}
