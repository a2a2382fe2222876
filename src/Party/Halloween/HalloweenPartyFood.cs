/*
 * Provides food that a character can eat. Dropped on a character that is not eating, it plays the
 * eating animation, shrinks the food after a 0.5 s delay and hides it. It then passes the food to
 * the eaten callback, or puts it straight back if no callback is set. Drops on an eating character
 * or on nothing slide it back over 0.5 s and then reset it. The callback receives the food itself,
 * so one handler can manage several pieces.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party.Halloween
{
    public class HalloweenPartyFood : PartyDragObject
    {
        /// <summary>
        /// Takes the eaten piece as its argument; the owner decides when to call ResetFood or
        /// Recreate on it.
        /// </summary>
        private Action<HalloweenPartyFood> beEatedAction;

        protected override void Start()
        {
            base.Start();
            onDragEnd = OnEndDrag;
        }

        protected override void Update()
        {
            base.Update();
        }

        private void OnEndDrag(PointerEventData eventData)
        {
            Ray ray = Camera.main.ScreenPointToRay(eventData.position);
            RaycastHit[] hitInfos = Physics.RaycastAll(ray);
            foreach (var hitInfo in hitInfos)
            {
                if (hitInfo.transform.GetComponent<HalloweenPartyCharacter>() != null)
                {
                    HalloweenPartyCharacter character = hitInfo.transform.GetComponent<HalloweenPartyCharacter>();
                    // While a character's eating animation is running, a second piece is refused
                    // and sent back instead of restarting the eating.
                    if (character.IsEating)
                    {
                        canDrag = false;
                        transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
                        {
                            ResetFood();
                        });
                    }
                    else
                    {
                        if (!character.IsInBuilding)
                        {
                            character.StopMove();
                        }
                        character.PlayEat();
                        canDrag = false;
                        // The whole removal takes 1 s: a 0.5 s delay, then a 0.5 s shrink, after
                        // which the food is hidden.
                        transform.DOScale(0, 0.5f).SetDelay(0.5f).OnComplete(() =>
                        {
                            gameObject.SetActive(false);
                            if (beEatedAction != null)
                            {
                                beEatedAction(this);
                            }
                            else
                            {
                                // Without a callback, the food returns at once, so it serves as an
                                // endless supply like the coconut milk.
                                ResetFood();
                            }
                        });
                    }
                    return;
                }
            }
            canDrag = false;
            transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
            {
                ResetFood();
            });
        }

        public void SetEatedCallback(Action<HalloweenPartyFood> beEated)
        {
            beEatedAction = beEated;
        }

        /// <summary>
        /// Puts the food back in place at once, shown again; Recreate instead grows it back.
        /// </summary>
        public void ResetFood()
        {
            gameObject.SetActive(true);
            transform.DOKill();
            transform.localPosition = originalPosition;
            transform.localScale = originalScale;
            Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
            canDrag = true;
        }

        /// <summary>
        /// Grows the food back from zero scale over 0.5 s; dragging is enabled at once, not when
        /// the growth finishes.
        /// </summary>
        public void Recreate()
        {
            gameObject.SetActive(true);
            transform.DOKill();
            transform.localPosition = originalPosition;
            transform.localScale = Vector3.zero;
            transform.DOScale(originalScale, 0.5f);
            Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
            canDrag = true;
        }
    }
}
