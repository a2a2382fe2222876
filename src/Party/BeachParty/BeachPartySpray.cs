/*
 * Makes the sunscreen spray a draggable tool. Starting a drag turns on the spray effect and sound.
 * During the drag the pointer is raycast into the scene, and a BeachPartyCharacter that is in its
 * building and sits under a hit whose name contains the given text plays the sunscreen animation,
 * while the previous target is stopped. Releasing stops everything, tweens the spray back to its
 * original position and only then lets it be dragged again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party.BeachParty
{
    public class BeachPartySpray : PartyDragObject
    {
        public ParticleSystem SprayEffect;

        public AudioSource SpraySound;

        /// <summary>
        /// Holds the character last given sunscreen, so it can be stopped when the target changes
        /// or the drag ends; ResetSpray clears it.
        /// </summary>
        private BeachPartyCharacter lastSelectCharacter = null;

        /// <summary>
        /// Throttle counter cycling from 0 to 29, and the raycast runs only at 0. A chair hit
        /// returns before the increment, so every drag event raycasts while over a chair and only
        /// every 30th does elsewhere.
        /// </summary>
        private int calculateCount = 0;

        protected override void Start()
        {
            base.Start();

            onDragBegin = OnDragBegin;
            onDragEnd = OnEndDrag;
            onDraging = OnDraging;
        }

        protected override void Update()
        {
            base.Update();
        }

        private void OnDragBegin(PointerEventData eventData)
        {
            SprayEffect.gameObject.SetActive(true);
            SpraySound.Play();
        }

        private void OnDraging(PointerEventData eventData)
        {
            if (calculateCount == 0)
            {
                Ray ray = Camera.main.ScreenPointToRay(eventData.position);
                RaycastHit[] hits = Physics.RaycastAll(ray);
                foreach (var item in hits)
                {
                    if (item.transform.name.Contains("沙滩椅"))
                    {
                        BeachPartyCharacter character = item.transform.GetComponentInChildren<BeachPartyCharacter>();
                        if (character != null && character.IsInBuilding)
                        {
                            if (lastSelectCharacter != null && lastSelectCharacter != character)
                            {
                                lastSelectCharacter.StopSunscreenCream();
                            }
                            lastSelectCharacter = character;
                            character.PlaySunscreenCream();
                        }
                        else if (lastSelectCharacter != null)
                        {
                            lastSelectCharacter.StopSunscreenCream();
                        }
                        // Only the first matching hit is handled, and returning here keeps
                        // calculateCount at 0.
                        return;
                    }
                }
                //没有任何选中的，就停止
                if (lastSelectCharacter != null)
                {
                    lastSelectCharacter.StopSunscreenCream();
                }
            }
            calculateCount = (calculateCount + 1) % 30;
        }

        private void OnEndDrag(PointerEventData eventData)
        {
            SprayEffect.gameObject.SetActive(false);
            // Dragging stays off until the return tween in MoveBack completes.
            canDrag = false;
            if (lastSelectCharacter != null)
            {
                lastSelectCharacter.StopSunscreenCream();
            }
            MoveBack();
            SpraySound.Stop();
        }

        private void MoveBack()
        {
            this.transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
            {
                canDrag = true;
                ResetSpray();
            });
        }

        /// <summary>
        /// Kills any tween on the transform, snaps back to the original local position and scale,
        /// and returns the object to the EventTrigger layer; canDrag is restored by MoveBack's
        /// completion callback, not here.
        /// </summary>
        public void ResetSpray()
        {
            this.transform.DOKill();
            this.transform.localPosition = originalPosition;
            this.transform.localScale = originalScale;
            Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
            lastSelectCharacter = null;
        }
    }
}
