/*
 * Shows a character's photo as a pop-up that spins in, then shrinks and flies back to that
 * character on screen. ShowPhoto resets and animates the photo, hides the character select UI and
 * starts a three-second timer coroutine. A click cancels that timer and starts the same hide at
 * once. The hide shares isHiding with the click handler, so a click during the fly-back does
 * nothing. When a callback was given, the hide restores the select UI and calls it, and in every
 * case it then deactivates the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Party.Halloween {

    public class HalloweenPartyPhoto : MonoBehaviour {

        public Image CharacterImage;

        /// <summary>
        /// Set only once the fly-back starts, so clicks during the three-second wait still hide the
        /// photo early.
        /// </summary>
        bool isHiding = false;

        PartyCharacter partyCharacter;

        Coroutine hidePhotoCoroutine;

        public Action hidePhotoEndCallback;

        // Use this for initialization
        void Start() {
            EventTriggerListener.Get(gameObject).onClick = PhotoOnClick;
        }

        public void ShowPhoto(Sprite sprite, PartyCharacter character, Action endCallback) {
            isHiding = false;

            partyCharacter = character;
            hidePhotoEndCallback = endCallback;
            transform.localPosition = Vector3.zero;
            transform.localScale = Vector3.zero;
            CharacterImage.sprite = sprite;
            CharacterImage.SetNativeSize();
            gameObject.SetActive(true);


            transform.DOScale(1f, 0.5f);
            // Two full turns, 720 degrees, in the same half second as the grow; FastBeyond360
            // keeps the rotation from being reduced to zero.
            transform.DORotate(new Vector3(0, 0, 720f), 0.5f, RotateMode.FastBeyond360);

            SoundPlayManager.PlayEffectSound(PartyEffectSounds.照片飞出);

            PartyUIManager.Instance.SetCharacterSelectUIVisible(false);

            hidePhotoCoroutine = StartCoroutine(HidePhoto(3));
        }

        IEnumerator HidePhoto(float waitTime = 0) {
            yield return new WaitForSeconds(waitTime);

            isHiding = true;

            transform.DOScale(0, 0.5f);
            // The character's world point, 0.3 above it, goes through the main camera to screen
            // space and then through the UI camera back to a world point, so the photo lands over
            // the character as seen on screen.
            Vector3 _pos = PartyCameraController.Instance.MainCamera.WorldToScreenPoint(partyCharacter.transform.position + Vector3.up * 0.3f);
            _pos = PartyUIManager.Instance.UICamera.ScreenToWorldPoint(_pos);
            transform.DOMove(_pos, 0.5f);

            yield return new WaitForSeconds(0.5f);

            if (hidePhotoEndCallback != null) {
                PartyUIManager.Instance.SetCharacterSelectUIVisible(true);
                hidePhotoEndCallback();
            }

            this.gameObject.SetActive(false);
        }

        void PhotoOnClick(GameObject target) {
            if (isHiding)
                return;

            if (hidePhotoCoroutine != null) {
                StopCoroutine(hidePhotoCoroutine);
            }

            StartCoroutine(HidePhoto(0));
        }
    }
}
