/*
 * Places characters at gift box slots, pairing each slot in PlayPosition with the GiftBox at the
 * same index. A placement focuses the building if it is empty and unfocused, takes the slot
 * nearest on screen, sends any previous occupant of that slot back to the terrain and starts that
 * box's strike. The box reports gift or spoof through CharacterStartCheer, which plays a happy or
 * scared reaction; when the reaction ends, the box is unlocked for clicks. A leaving character has
 * its box reset before the base building removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Party.Halloween
{
    public class HalloweenPartyBuildingGifts : PartyBuildingItem
    {
        public List<HalloweenPartyBuildingGiftItem> GiftBox;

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
            // The first character dropped onto an idle building focuses it; if focusing fails the
            // placement is refused.
            if (characterInBuilding.Count == 0 && !isFocused)
            {
                if (!FocuesToBuilding())
                {
                    return null;
                }
                else
                {
                    //狗派对数据上传
                    DataCollection.SendEnterPartyBuildingByDragCharacter(BuildingType);
                }
            }

            if (PlayPosition.Count == 0)
            {
                return null;
            }

            // A character sent to this building as its target loses its billboard and shows a
            // heart.
            if (character.TargetType == BuildingType)
            {
                character.HideBillBoard();
                Singleton<PartyUIManager>.Instance.AddHeart(character.transform, 1);
            }

            character.SetCharacterOutBuildingAction(OnCharacterOutBuilding);
            character.SetPickUpAction(OnCharacterPickUp);
            character.SetDestroyAction(OnCharacterOutBuilding);

            Transform target = SelectNearest(character);
            // One character per slot: the previous occupant leaves both collections and returns to
            // the terrain. Breaking right after Remove stops the loop before it enumerates the
            // changed dictionary.
            if (characterInBuilding.ContainsValue(target))
            {
                foreach (PartyCharacter key in characterInBuilding.Keys)
                {
                    if (characterInBuilding[key] == target)
                    {
                        characterInBuilding.Remove(key);
                        characterList.Remove(key);
                        key.PutCharacterToTerrain(true);
                        break;
                    }
                }
            }
            characterInBuilding[character] = target;
            character.PutCharacterToBuilding(target);
            characterList.Add(character);
            // Once every slot is taken, the character selection UI is closed.
            if (characterList.Count == PlayPosition.Count)
            {
                Singleton<PartyUIManager>.Instance.CloseCharacterSelectUI();
            }
            // GiftBox must follow PlayPosition's order and be at least as long, since the slot
            // index picks the box.
            GiftBox[PlayPosition.IndexOf(target)].HitAndOpenBox(character, CharacterStartCheer, isFromUI);
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.进入旋转木桶);
            // The character stays off the Player layer while in the box; the reaction callbacks
            // and OnCharacterOutBuilding restore it.
            Utility.ChangeLayer(character.gameObject, LayersName.Default);
            return target;
        }

        private Transform SelectNearest(PartyCharacter character)
        {
            // Nearest is measured in screen space: a character at (100,100) with slots at (0,100)
            // and (150,100) gives distances 100 and 50, so the second slot wins; ties keep the
            // earlier slot.
            Transform target = PlayPosition[0];
            for (int i = 1; i < PlayPosition.Count; i++)
            {
                Vector2 character_position = Singleton<PartyCameraController>.Instance.MainCamera.WorldToScreenPoint(character.transform.position);
                Vector2 target_position = Singleton<PartyCameraController>.Instance.MainCamera.WorldToScreenPoint(target.position);
                Vector2 candidate_position = Singleton<PartyCameraController>.Instance.MainCamera.WorldToScreenPoint(PlayPosition[i].position);
                target = Vector3.Distance(character_position, target_position) > Vector3.Distance(character_position, candidate_position) ? PlayPosition[i] : target;
            }
            return target;
        }

        public override void OnCharacterOutBuilding(PartyCharacter character)
        {
            if (characterInBuilding.ContainsKey(character))
            {
                // The box is reset only if the character still holds a slot; the layer is restored
                // either way.
                GiftBox[PlayPosition.IndexOf(characterInBuilding[character])].ResetBox();
            }
            Utility.ChangeLayer(character.gameObject, LayersName.Player);
            base.OnCharacterOutBuilding(character);
        }

        private void CharacterStartCheer(PartyCharacter character, bool isCheer)
        {
            if (isCheer)
            {
                StartCoroutine(CharacterCheer(character));
            }
            else
            {
                CharacterScare(character);
            }
        }

        private IEnumerator CharacterCheer(PartyCharacter character)
        {
            character.StopPlay();
            // The happy animation starts one frame after StopPlay instead of in the same frame.
            yield return null;
            ((HalloweenPartyCharacter)character).PlayHappy();
            ((HalloweenPartyCharacter)character).SetHappyEndCallback(()=> 
            {
                character.StopPlay();
                // A character evicted or moved out before its reaction ends no longer unlocks any
                // box.
                if (characterInBuilding.ContainsKey(character))
                {
                    Utility.ChangeLayer(character.gameObject, LayersName.Player);
                    GiftBox[PlayPosition.IndexOf(characterInBuilding[character])].CharacterCheerEnd();
                }
            });
        }

        private void CharacterScare(PartyCharacter character)
        {
            ((HalloweenPartyCharacter)character).PlayScare();
            ((HalloweenPartyCharacter)character).SetScareCallback(()=> 
            {
                character.StopPlay();
                if (characterInBuilding.ContainsKey(character))
                {
                    // Unlocks the box before the layer is restored, unlike the happy path which
                    // restores the layer only while the character is still seated.
                    GiftBox[PlayPosition.IndexOf(characterInBuilding[character])].CharacterCheerEnd();
                }
                Utility.ChangeLayer(character.gameObject, LayersName.Player);
            });
        }
    }
}
