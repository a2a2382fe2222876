/*
 * A single TV programme. ShowTV activates the object, keeps the caller's end callback and returns
 * this item's programme type. CloseTV stops any running coroutine, runs that callback and
 * deactivates the object.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Party.Halloween {
    public class HalloweenPartyTVItem : MonoBehaviour {

        /// <summary>
        /// Programme length in seconds; HalloweenPartyTV.ShowTV returns it to its caller, and
        /// DelayClose waits this long.
        /// </summary>
        public float TVTime;
        public PartyTVProgramType TVType;

        private Coroutine tvCoroutine;
        Action endAction;

        // Use this for initialization
        void Start() {

        }

        // Update is called once per frame
        void Update() {

        }

        public PartyTVProgramType ShowTV(Action endCallback) {
            this.gameObject.SetActive(true);
            endAction = endCallback;

            return TVType;
        }

        IEnumerator DelayClose(Action endCallback) {
            yield return new WaitForSeconds(TVTime);
            this.gameObject.SetActive(false);

            if (endCallback != null)
                endCallback();
        }

        public void CloseTV() {
            if (tvCoroutine != null) {
                StopCoroutine(tvCoroutine);
            }
            if (endAction != null)
                endAction();

            this.gameObject.SetActive(false);
        }
    }
}
