/*
 * Lets players send characters into a building and play there. A click or the first character
 * dropped in focuses the building. The scene manager then moves and locks the camera with
 * AllPlayerMoveOut as its exit step, looping audio starts, a repeating tip is scheduled and
 * analytics are sent. PutCharacterToBuilding gives each character one of the PlayPosition slots,
 * evicting the longest-present character when all are taken, and registers the out, pick-up and
 * destroy actions that free the slot again. AllPlayerMoveOut sends everyone back to the terrain
 * and resets focus, layer, audio, tips and the finger count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Party {
    public class PartyBuildingItem : MonoBehaviour {
        public PartyBuildingEnum BuildingType;
        public GameObject BuildingObject;
        public PartyBuildingBox BuildingBox;
        public List<Transform> PlayPosition;
        public Transform EnterCameraTransform;
        public AudioSource BuildingLoopAudio;
        public ParticleSystem[] PositionEffects;
        public List<Transform> TipObjects;

        protected bool isFocused = false;
        /// <summary>
        /// Which slot each character holds; characterList below keeps the same characters in
        /// arrival order, oldest first, for eviction.
        /// </summary>
        protected Dictionary<PartyCharacter, Transform> characterInBuilding = new Dictionary<PartyCharacter, Transform>();
        protected List<PartyCharacter> characterList = new List<PartyCharacter>();

        /// <summary>
        /// Fingers currently down as reported by OnFingerDown and OnFingerUp; the tip only restarts
        /// when it drops to 0.
        /// </summary>
        private int controlObjectCount = 0;
        /// <summary>
        /// Cleared when a drag starts, so the click that may follow a drag is swallowed, and that
        /// swallowed click sets it back to true.
        /// </summary>
        protected bool canClick = true;

        // Use this for initialization
        protected virtual void Start() {
            EventTriggerListener.Get(gameObject).onClick = BuildingOnClick;
            EventTriggerListener.Get(gameObject).onBeginDrag = BuildingOnDrag;
        }

        // Update is called once per frame
        protected virtual void Update() {

        }

        private void BuildingOnDrag(GameObject target) {
            canClick = false;
        }

        public virtual bool FocuesToBuilding() {
            // Returns false without side effects when control is off or a building is already
            // being entered.
            if (PartySceneManager.Instance.CanControl == false || PartySceneManager.Instance.IsEnterBuildingState) {
                return false;
            }

            if (EnterCameraTransform != null) {
                PartySceneManager.Instance.EnterPartyBuildingMoveCameraAndLock(EnterCameraTransform, transform.position, this, AllPlayerMoveOut);
            }

            // Taken off the EventTrigger layer while focused; AllPlayerMoveOut puts it back.
            gameObject.layer = LayerMask.NameToLayer(LayersName.Default);

            if (BuildingObject != null) {
                BuildingObject.transform.DOShakeScale(0.5f, 0.3f, 8, 90, true);
            }

            isFocused = true;

            if (BuildingLoopAudio != null && BuildingLoopAudio.clip != null) {
                BuildingLoopAudio.Play();
            }

            //提示玩家可以操控你
            TipToClick();

            DataCollection.SendEnterPartyBuilding(BuildingType);
            DataCollection.BeginPartyBuilding(BuildingType);

            return true;
        }

        protected virtual void BuildingOnClick(GameObject target) {
            if (canClick && isFocused == false) {
                if (FocuesToBuilding()) {
                    DataCollection.SendEnterPartyBuildingByClick(BuildingType);
                }
            }
            else {
                canClick = true;
            }
        }

        public virtual Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false) {
            // The first character dropped on an unfocused building focuses it; if focusing is
            // refused the character is not placed.
            if (characterInBuilding.Count == 0 && isFocused == false) {
                if (FocuesToBuilding() == false) {
                    return null;
                }

                DataCollection.SendEnterPartyBuildingByDragCharacter(BuildingType);
            }

            // The heart is given before the slot check, so it is awarded even when the building
            // has no play positions.
            if (character.TargetType == BuildingType) {
                character.HideBillBoard();
                PartyUIManager.Instance.AddHeart(character.transform, 1);
            }

            if (PlayPosition.Count == 0) {
                return null;
            }

            SoundPlayManager.PlayEffectSound(PartyEffectSounds.进入旋转木桶);

            character.SetCharacterOutBuildingAction(OnCharacterOutBuilding);
            character.SetPickUpAction(OnCharacterPickUp);
            character.SetDestroyAction(OnCharacterOutBuilding);

            if (characterInBuilding.ContainsKey(character) == false) {
                Transform playTransform = null;

                // Full: the oldest character is sent back to the terrain and the newcomer takes
                // its slot. With 3 slots holding A, B and C, adding D sends A out, gives D A's
                // slot and leaves the order B, C, D.
                if (characterList.Count == PlayPosition.Count) {
                    PartyCharacter beGoneCharacter = characterList[0];

                    characterList.Remove(beGoneCharacter);

                    playTransform = characterInBuilding[beGoneCharacter];

                    beGoneCharacter.PutCharacterToTerrain(true);
                    characterInBuilding.Remove(beGoneCharacter);
                    characterInBuilding[character] = playTransform;

                    character.PutCharacterToBuilding(playTransform);
                }
                else {
                    // Otherwise the first slot not held by anyone is used.
                    for (int i = 0; i < PlayPosition.Count; i++) {
                        if (characterInBuilding.ContainsValue(PlayPosition[i]) == false) {
                            characterInBuilding[character] = PlayPosition[i];

                            character.PutCharacterToBuilding(PlayPosition[i]);

                            playTransform = PlayPosition[i];

                            break;
                        }
                    }
                }

                characterList.Add(character);

                // Closes the character select UI once every slot is taken.
                if (characterList.Count == PlayPosition.Count) {
                    PartyUIManager.Instance.CloseCharacterSelectUI();
                }

                return playTransform;
            }
            else {
                // A character already inside is put back into its own slot.
                character.PutCharacterToBuilding(characterInBuilding[character]);
                return characterInBuilding[character];
            }
        }

        public virtual void OnCharacterOutBuilding(PartyCharacter character) {
            // A character not in the building only has its destroy action cleared.
            character.SetDestroyAction(null);

            if (characterList.Contains(character)) {
                characterList.Remove(character);
            }

            if (characterInBuilding.ContainsKey(character)) {
                characterInBuilding.Remove(character);
            }
        }

        public virtual void OnCharacterPickUp(PartyCharacter character) {
            character.StopPlay();
            OnCharacterOutBuilding(character);
        }

        protected virtual void AllPlayerMoveOut() {
            isFocused = false;

            gameObject.layer = LayerMask.NameToLayer(LayersName.EventTrigger);

            // Nothing in this loop shrinks characterList, so it ends only if PutCharacterToTerrain
            // leads to OnCharacterOutBuilding, registered as the out-of-building action, removing
            // the character.
            while (characterList.Count > 0) {
                PartyUIManager.Instance.AddHeart(characterList[0].transform, 1);
                characterList[0].PutCharacterToTerrain(true);
            }

            if (BuildingLoopAudio != null) {
                BuildingLoopAudio.Stop();
            }

            // With no arguments this cancels every pending Invoke on this component, including a
            // scheduled tip.
            CancelInvoke();
            controlObjectCount = 0;

            DataCollection.CompletePartyBuilding(BuildingType);
            DataCollection.EndPartyBuilding(BuildingType);
        }

        public void ShowPositionEffect() {
            for (int i = 0; i < PositionEffects.Length; i++) {
                PositionEffects[i].gameObject.SetActive(true);
            }
        }

        public void HidePositionEffect() {
            for (int i = 0; i < PositionEffects.Length; i++) {
                PositionEffects[i].gameObject.SetActive(false);
            }
        }

        protected void TipToClick() {
            // Cancelling first keeps only one tip pending; TipObject calls back here, so tips
            // repeat every 5 s while focused.
            CancelInvoke("TipObject");

            if (isFocused) {
                Invoke("TipObject", 5);
            }
        }

        protected void CancelTip() {
            CancelInvoke("TipObject");
        }

        protected virtual void TipObject() {
            // With no tip objects nothing is shaken and the repeat stops.
            if (TipObjects.Count > 0) {
                Transform tipObject = TipObjects[UnityEngine.Random.Range(0, TipObjects.Count)];
                tipObject.DOShakeScale(0.5f, 0.5f, 10, 90, true);

                TipToClick();
            }
        }

        protected void OnFingerDown() {
            controlObjectCount += 1;
            CancelTip();
        }

        protected void OnFingerUp() {
            controlObjectCount -= 1;

            // The tip restarts only after the last finger is lifted.
            if (controlObjectCount == 0) {
                TipToClick();
            }
        }
    }
}
