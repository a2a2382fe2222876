/*
 * A party food dragged onto a beach character. A character that is not eating is stopped if it is
 * outside the building, plays its eat animation, and the food shrinks away. Then either the
 * callback from SetEatedCallback runs or the food resets itself. A busy character, or a drop that
 * hits no character, sends the food gliding back to its rest place. Dragging stays off from the
 * drop until ResetFood or Recreate runs.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party.BeachParty
{
    public class BeachPartyFood : PartyDragObject
    {
        private Action<BeachPartyFood> beEatedAction = null;

        protected override void Start()
        {
            base.Start();
            this.onDragEnd = OnEndDrag;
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
                // Characters are detected by the component on the hit object itself, and the first
                // such hit decides the outcome.
                if (raycast.transform.gameObject.GetComponent<BeachPartyCharacter>() != null)
                {
                    BeachPartyCharacter _player = raycast.transform.gameObject.GetComponent<BeachPartyCharacter>();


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

                        _player.PlayEat();


                        canDrag = false;
                        // Shrinks over 0.5 s after a 0.5 s pause, so the food is gone one second
                        // after the drop.
                        this.transform.DOScale(0, 0.5f).SetDelay(0.5f).OnComplete(() =>
                        {
                            this.gameObject.SetActive(false);
                            // The callback receives this food, so one handler can serve many
                            // foods; without a callback, the food returns at once.
                            if (beEatedAction != null)
                                beEatedAction(this);
                            else
                                ResetFood();
                        });
                    }

                    return;
                }
            }

            canDrag = false;
            this.transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
            {
                ResetFood();

            });

        }

        public void SetEatedCallback(Action<BeachPartyFood> beEated)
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
        /// Brings the food back by growing it from zero to full size over 0.5 s.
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
