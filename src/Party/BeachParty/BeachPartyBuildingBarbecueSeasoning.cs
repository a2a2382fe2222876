/*
 * A seasoning shaker the player drags. Starting a drag turns on the scatter animation, particles
 * and sound. Ending the drag turns them off and glides the shaker back to its rest place. canDrag
 * is held false during the return so the shaker cannot be grabbed mid-flight. The owning building
 * turns dragging on and off with SetFoodCanDrag and snaps the shaker back with ResetSeasoning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Party.BeachParty
{
    public class BeachPartyBuildingBarbecueSeasoning : PartyDragObject
    {
        public Animator SeasoningAnimator;

        public ParticleSystem ScatterEffect;

        public AudioSource ScatterSound;

        /// <summary>
        /// True from drag start until drag end; it decides which return path OnEndDrag takes.
        /// </summary>
        private bool isScatte;

        private int calculateCount;

        protected override void Start()
        {
            base.Start();
            this.onDragEnd = OnEndDrag;
            this.onDraging = OnDraging;
            this.onDragBegin = OnStartDrag;
            originalPosition = this.transform.localPosition;
            originalScale = this.transform.localScale;
        }

        protected override void Update()
        {
            base.Update();
        }

        public void SetFoodCanDrag(bool canDrag)
        {
            this.canDrag = canDrag;
        }

        private void OnDraging(PointerEventData eventData)
        {

        }

        private void OnStartDrag(PointerEventData eventData)
        {
            SeasoningAnimator.SetBool("scatter", true);
            ScatterEffect.gameObject.SetActive(true);
            ScatterEffect.Play();
            isScatte = true;
            ScatterSound.Play();
        }

        private void OnEndDrag(PointerEventData eventData)
        {
            // Without a recorded drag start there was no scatter, so the shaker simply glides back
            // and is reset.
            if (!isScatte)
            {
                canDrag = false;
                this.transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
                {
                    ResetSeasoning();
                    canDrag = true;
                });
            }
            else
            {
                isScatte = false;
                canDrag = false;
                // MoveBack waits 0.2 s before stopping the particles, so the shaker is back and
                // draggable 0.7 s after release.
                StartCoroutine(MoveBack());
            }


            // The animation and sound stop at once on either path; only the particles run on a
            // little longer.
            SeasoningAnimator.SetBool("scatter", false);
            ScatterSound.Stop();
        }

        private IEnumerator MoveBack()
        {
            yield return new WaitForSeconds(0.2f);
            ScatterEffect.Stop();
            this.transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
            {
                canDrag = true;
                ScatterEffect.gameObject.SetActive(false);
            });
        }

        public void ResetSeasoning()
        {
            // Killing a running return tween means its completion never re-enables dragging; the
            // owner sets dragging itself afterward.
            this.transform.DOKill();
            this.transform.localPosition = originalPosition;
            this.transform.localScale = originalScale;
            Utility.ChangeLayer(this.gameObject, LayersName.EventTrigger);
        }
    }
}
