/*
 * Runs a set of TV programme items on a dedicated camera and screen object. ShowRandomTV picks any
 * item and is ignored while one is showing. ShowTV and PlayTVOrder switch to a given or next item
 * regardless, closing the current one first. They also play a one-second switch effect and report
 * the new programme type through the callback set by SetShowTVCallback. Each item's end callback
 * turns the camera and screen off again and clears isShowing.
 */
using DG.Tweening;
using Party.Halloween;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Party.Halloween {
    public class HalloweenPartyTV : MonoBehaviour {

        public List<HalloweenPartyTVItem> TVItems;
        public Camera TVCamera;
        public GameObject TVScreen;
        public ParticleSystem TVEffect;

        private bool isShowing = false;
        private Coroutine tvShowCoroutine;
        /// <summary>
        /// Index of the item last shown by ShowTV; PlayTVOrder advances from it and ShowTV closes
        /// it before switching.
        /// </summary>
        private int TVIndex = 0;

        private Action<PartyTVProgramType> showTVAction;

        // Use this for initialization
        void Start() {

        }

        // Update is called once per frame
        void Update() {

        }

        public void ShowRandomTV() {
            if (isShowing)
                return;

            isShowing = true;

            TVCamera.gameObject.SetActive(true);
            TVScreen.SetActive(true);
            // Random.Range with int bounds excludes the upper bound, so any item from 0 to Count -
            // 1 can be picked.
            TVItems[UnityEngine.Random.Range(0, TVItems.Count)].ShowTV(() => {
                isShowing = false;
                TVCamera.gameObject.SetActive(false);
                TVScreen.SetActive(false);
            });
        }

        /// <summary>
        /// Unlike ShowRandomTV this does not check isShowing, so it can cut over a running
        /// programme, which is closed first. Returns the item's TVTime so the caller can time the
        /// next step.
        /// </summary>
        public float ShowTV(int index, Action endAction) {
            // Closing first matters: the old item's CloseTV runs its end callback, which turns
            // camera and screen off, and only after that are they turned on again for the new
            // item.
            TVItems[TVIndex].CloseTV();
            TVIndex = index;

            isShowing = true;

            TVCamera.gameObject.SetActive(true);
            TVScreen.SetActive(true);
            var type = TVItems[index].ShowTV(() => {
                isShowing = false;
                TVCamera.gameObject.SetActive(false);
                TVScreen.SetActive(false);
                if (endAction != null)
                    endAction();
            });

            // Reported after the switch, with the type the new item returns from its ShowTV.
            if (showTVAction != null) {
                showTVAction(type);
            }

            StartCoroutine(ShowTVEffect());

            return TVItems[index].TVTime;
        }

        IEnumerator ShowTVEffect() {
            TVEffect.gameObject.SetActive(true);
            TVEffect.Play();
            SoundPlayManager.PlayEffectSound(PartyEffectSounds.电视切换);

            yield return new WaitForSeconds(1);

            TVEffect.gameObject.SetActive(false);
        }

        public void CloseTV() {
            if (tvShowCoroutine != null) {
                StopCoroutine(tvShowCoroutine);
            }

            // Each item's CloseTV runs its stored end callback, so an item that had been shown
            // also turns the camera and screen off here.
            foreach (var tvItem in TVItems) {
                tvItem.CloseTV();
            }
        }

        public void ShowTVOrder(Action endAction) {
            foreach (var tvItem in TVItems) {
                tvItem.CloseTV();
            }

            PlayTVOrder();
        }

        void PlayTVOrder() {
            // Since TVIndex starts at 0, the first call shows item 1.
            TVIndex += 1;

            // With 3 items and TVIndex 2, the step gives 3 % 3 = 0, so the order wraps back to the
            // first item.
            TVIndex %= (TVItems.Count);
            ShowTV(TVIndex, null);
        }

        public void SetShowTVCallback(Action<PartyTVProgramType> callback) {
            showTVAction = callback;
        }
    }
}
