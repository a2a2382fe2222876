/*
 * Acts as a draggable cup that the juicer fills and that can be dropped on a character to make it
 * drink. PullJuice tints the liquid, tweens it full, then enlarges the cup, moves it to CanDragPos
 * and enables dragging. On drop, the first raycast hit carrying a character decides: a busy
 * character sends the cup back to CanDragPos, an idle one drinks while the cup shrinks and resets
 * through RecreatCup. RecreatCup returns the cup to its start pose, empty and not draggable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party.Halloween
{
    public class HalloweenPartyBuildingDrinksCup : PartyDragObject
    {
        public Renderer Liquid;
        public float FullValue;
        public Vector3 CanDragPos;

        protected override void Start()
        {
            base.Start();
            onDragEnd = OnEndDrag;
            // The start pose captured here is the reset target in RecreatCup; scale 1 is the empty
            // size, 1.5 the filled size.
            originalPosition = transform.localPosition;
            originalScale = Vector3.one;
        }

        public void PullJuice(Color color)
        {
            Liquid.gameObject.layer = LayerMask.NameToLayer(LayersName.EventTrigger);
            Liquid.material.SetColor("_MainColor", color);

            Liquid.gameObject.SetActive(true);

            // _Cut restarts at 0 and tweens to FullValue over one second; the cup only becomes
            // draggable in the completion, so a drag cannot start on a half-filled cup.
            Liquid.material.SetFloat("_Cut", 0);
            Liquid.material.DOFloat(FullValue, "_Cut", 1).OnComplete(() =>
            {
                SetCanDrag(true);
                // Records the filled size; RecreatCup sets it back to 1.
                originalScale = Vector3.one * 1.5f;
                transform.DOScale(1.5f, 0.5f);
                transform.DOLocalMove(CanDragPos, 0.5f);
            });
        }

        protected override void Update()
        {
            base.Update();
        }

        private void OnEndDrag(PointerEventData eventData)
        {
            Ray ray = Camera.main.ScreenPointToRay(eventData.position);
            RaycastHit[] hits = Physics.RaycastAll(ray);


            // RaycastAll returns hits in no set order, so with several characters under the
            // pointer any of them may receive the cup.
            foreach (var hit in hits)
            {
                if (hit.transform.GetComponent<HalloweenPartyCharacter>() != null)
                {
                    HalloweenPartyCharacter character = hit.transform.GetComponent<HalloweenPartyCharacter>();
                    if (character.IsEating)
                    {
                        // Dragging stays locked until the return tween ends; then the layer is
                        // restored and dragging re-enabled.
                        canDrag = false;
                        transform.DOLocalMove(CanDragPos, 0.5f).OnComplete(() =>
                        {
                            Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
                            canDrag = true;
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
                        // After a 0.5 s delay the cup shrinks to zero over 0.5 s, then RecreatCup
                        // brings it back empty at the start position.
                        transform.DOScale(0f, 0.5f).SetDelay(0.5f).OnComplete(() =>
                        {
                            RecreatCup();
                        });
                    }
                    return;
                }
            }
            // Dropped on no character: the cup returns to the filled pose at CanDragPos and
            // becomes draggable again.
            canDrag = false;

            transform.DOScale(1.5f, 0.5f);
            transform.DOLocalMove(CanDragPos, 0.5f).OnComplete(() =>
            {
                Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
                canDrag = true;
            });
        }

        public void RecreatCup()
        {
            gameObject.SetActive(true);
            originalScale = Vector3.one;
            // Killing the tweens first means a pending fill or shrink completion does not fire and
            // re-enable dragging after this reset.
            Liquid.material.DOKill();
            transform.DOKill();
            // The cup pops back by growing from zero only when it is away from its start pose;
            // otherwise it is left as it is.
            if (transform.localPosition != originalPosition || transform.localScale != originalScale)
            {
                transform.localPosition = originalPosition;
                transform.localScale = Vector3.zero;
                transform.DOScale(originalScale, 0.5f);
            }
            Liquid.gameObject.SetActive(false);
            Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
            SetCanDrag(false);
        }
    }
}
