/*
 * Provides a drink bottle that a character can use once. Dropped on a character that is not
 * eating, it plays the drink animation, shrinks and hides the bottle, and then calls the eaten
 * callback. The bottle stays hidden until ResetDrink or Recreate is called. A drop on an eating
 * character slides it back and then resets it with ResetDrink, and a drop elsewhere slides it back
 * and re-enables dragging.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party.Halloween
{
    public class HalloweenPartyDrink : PartyDragObject
    {
        public MaterialColor DrinkColor;
        public Renderer DrinkRenderer;

        /// <summary>
        /// Single callback slot set by SetEatedCallback; when it is null, nothing is notified that
        /// the drink is used up.
        /// </summary>
        private Action beEatedAction;

        protected override void Start()
        {
            base.Start();
            onDragEnd = OnEndDrag;
            // The enum value is used directly as an index into CommonData.BottlesMaterial, so each
            // MaterialColor needs a material at that position.
            DrinkRenderer.material = CommonData.BottlesMaterial[(int)DrinkColor];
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
                    if (character.IsEating)
                    {
                        canDrag = false;
                        transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
                        {
                            ResetDrink();
                        });
                    }
                    else
                    {
                        if (!character.IsInBuilding)
                        {
                            character.StopMove();
                        }
                        character.PlayDrink();
                        canDrag = false;
                        transform.DOScale(0, 0.5f).SetDelay(0.5f).OnComplete(() =>
                        {
                            // The bottle is hidden rather than reset, so it comes back only when
                            // something calls ResetDrink or Recreate.
                            gameObject.SetActive(false);
                            if (beEatedAction != null)
                            {
                                beEatedAction();
                            }
                        });
                    }
                    return;
                }
            }
            canDrag = false;
            // On a miss, the end of the slide only restores dragging and the layer; it does not
            // kill tweens or reset the scale as ResetDrink does.
            transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
            {
                canDrag = true;
                Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
            });
        }

        public void SetEatedCallback(Action beEated)
        {
            beEatedAction = beEated;
        }

        public void ResetDrink()
        {
            gameObject.SetActive(true);
            transform.DOKill();
            transform.localPosition = originalPosition;
            transform.localScale = originalScale;
            Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
            canDrag = true;
        }

        /// <summary>
        /// Brings the bottle back from zero scale, growing it to full size over 0.5 s; it can be
        /// dragged while it grows.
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
