/*
 * Makes a fruit that can be dragged into the juicer or onto a character. On drop, a ray through
 * the pointer is checked hit by hit: a juicer receives the fruit's prefab and colour, a character
 * eats the fruit unless it is already eating. Every path ends in ResetFruit, which snaps the fruit
 * back to its starting pose and re-enables dragging, so one fruit can be used any number of times.
 */
using DG.Tweening;
using Party.Halloween.Data;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party.Halloween
{
    public class HalloweenPartyBuildingDrinksFruits : PartyDragObject
    {
        public GameObject FruitPrefab;
        public Color FruitColor;

        private Vector3 originalRotation;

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
            RaycastHit[] hits = Physics.RaycastAll(ray);


            foreach (var hit in hits)
            {
                if (hit.transform.GetComponent<HalloweenPartyBuildingDrinksJuicer>() != null)
                {
                    // The juicer makes its own copy at the hit transform; after break the fruit
                    // itself is reset below, so the original never leaves its spot.
                    hit.transform.GetComponent<HalloweenPartyBuildingDrinksJuicer>().PutFruitIntoJuicer(FruitPrefab, FruitColor, hit.transform);
                    break;
                }
                else if (hit.transform.GetComponent<HalloweenPartyCharacter>() !=null)
                {
                    HalloweenPartyCharacter character = hit.transform.GetComponent<HalloweenPartyCharacter>();
                    if (character.IsEating)
                    {
                        canDrag = false;
                        ResetFruit();
                    }
                    else
                    {
                        if (!character.IsInBuilding)
                        {
                            character.StopMove();
                        }
                        character.PlayEat();
                        canDrag = false;
                        
                        // The fruit waits 0.5 s, shrinks over 0.5 s, then ResetFruit restores it;
                        // canDrag stays false until then.
                        transform.DOScale(0f, 0.5f).SetDelay(0.5f).OnComplete(ResetFruit);
                        
                    }
                    return;
                }
            }

            ResetFruit();
        }

        private void ResetFruit()
        {
            // Killing the tweens first keeps a pending shrink from overriding the restored scale.
            transform.DOKill();
            transform.localPosition = originalPosition;
            transform.localScale = originalScale;
            Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
            // Dragging is re-enabled on every reset, including the busy-character case.
            canDrag = true;
        }
    }
}
