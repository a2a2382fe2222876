/*
 * A coconut drink dragged onto an object whose name contains 沙滩椅, which must have a
 * BeachPartyCharacter among its children. The character drinks it only if it is in the building
 * and not already eating. After being drunk, the drink hides and either runs the callback from
 * SetEatedCallback or resets itself. Every other drop sends it back to its rest place.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party.BeachParty
{
    public class BeachPartyCoconutMilk : PartyDragObject
    {
        /// <summary>
        /// Optional; when it is null, a drunk drink comes straight back through ResetFood.
        /// </summary>
        private Action beEatedAction = null;

        protected override void Start()
        {
            base.Start();
            this.onDragEnd = OnEndDrag;

            originalPosition = this.transform.localPosition;
            originalScale = this.transform.localScale;
        }

        protected override void Update()
        {
            base.Update();
        }

        private void OnEndDrag(PointerEventData eventData)
        {
            Ray ray = Camera.main.ScreenPointToRay(eventData.position);
            RaycastHit[] raycasthits = Physics.RaycastAll(ray);

            foreach (RaycastHit raycast in raycasthits)
            {
                // Only the first hit whose name contains this text is checked, and its outcome
                // ends the method.
                if (raycast.transform.name.Contains("沙滩椅"))
                {
                    BeachPartyCharacter _player = raycast.transform.GetComponentInChildren<BeachPartyCharacter>();
                    if (_player != null && _player.IsInBuilding)
                    {
                        // A character that is already eating leaves the drink, which glides back
                        // before being reset.
                        if (_player.isEating)
                        {
                            canDrag = false;
                            this.transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
                            {
                                ResetFood();
                            });
                        }
                        else
                        {
                            if (!_player.IsInBuilding)
                            {
                                _player.StopMove();
                            }
                            else
                            {
                                _player.PlayEat();
                            }

                            canDrag = false;
                            // The drink shrinks for 0.5 s after a 0.5 s pause, so it is gone one
                            // second after the drop.
                            this.transform.DOScale(0, 0.5f).SetDelay(0.5f).OnComplete(() =>
                            {
                                this.gameObject.SetActive(false);
                                if (beEatedAction != null)
                                    beEatedAction();
                                else
                                    ResetFood();
                            });
                        }
                    }
                    else
                    {
                        // A matching object with no character, or with one outside the building,
                        // snaps the drink home at once with no glide.
                        ResetFood();
                    }
                    return;
                }
            }

            // When no matching object was hit, dragging stays off while the drink glides back, and
            // ResetFood turns it on again.
            canDrag = false;
            this.transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
            {
                ResetFood();
            });
        }

        public void SetEatedCallback(Action beEated)
        {
            this.beEatedAction = beEated;
        }

        public void ResetFood()
        {
            this.gameObject.SetActive(true);
            this.transform.DOKill();
            this.transform.localPosition = originalPosition;
            this.transform.localScale = originalScale;

            Utility.ChangeLayer(this.gameObject, LayersName.EventTrigger);
            canDrag = true;
        }

        /// <summary>
        /// Brings the drink back by growing it from zero to full size over 0.5 s, instead of an
        /// instant reset.
        /// </summary>
        public void Recreate()
        {
            this.gameObject.SetActive(true);
            this.transform.DOKill();
            this.transform.localPosition = originalPosition;
            this.transform.localScale = Vector3.zero;
            this.transform.DOScale(originalScale, 0.5f);

            Utility.ChangeLayer(this.gameObject, LayersName.EventTrigger);
            canDrag = true;
        }
    }
}
