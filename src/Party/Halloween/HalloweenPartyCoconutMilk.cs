/*
 * Provides a coconut milk item that is never used up. Dropped on a character that is not eating,
 * it starts the eating animation, shrinks away, and then reappears at its start at full size.
 * Dropped on an eating character or on nothing, it slides back over 0.5 s and is then reset.
 * Dragging stays off until the reset completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party.Halloween
{
    public class HalloweenPartyCoconutMilk : PartyDragObject
    {
        protected override void Start()
        {
            base.Start();
            onDragEnd = OnEndDrag;
            // Unlike the other items here, dragging is switched on explicitly in Start.
            SetCanDrag(true);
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
                            ResetCoconutMilk();
                        });
                    }
                    else
                    {
                        // Only characters outside a building have their movement stopped before
                        // eating.
                        if (!character.IsInBuilding)
                        {
                            character.StopMove();
                        }
                        character.PlayEat();
                        canDrag = false;
                        // The shrink waits 0.5 s and then lasts 0.5 s, so the item is back about 1
                        // s after the drop; ResetCoconutMilk kills the finished tween and restores
                        // the scale.
                        transform.DOScale(0, 0.5f).SetDelay(0.5f).OnComplete(ResetCoconutMilk);
                    }
                    return;
                }
            }
            canDrag = false;
            transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
            {
                ResetCoconutMilk();
            });
        }

        private void ResetCoconutMilk()
        {
            transform.DOKill();
            transform.localPosition = originalPosition;
            transform.localScale = originalScale;
            Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
            canDrag = true;
        }
    }
}
