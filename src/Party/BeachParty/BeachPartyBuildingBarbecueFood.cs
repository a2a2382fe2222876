/*
 * A barbecue food the player drags. Dropped on the grill, it asks its owner for a slot and cooks
 * there for two seconds by raising a shader value; once cooked, it can be fed to a beach
 * character. Init supplies the owner's put-to-grill and eaten callbacks. isBaked means the food
 * has been placed on the grill, and canEat means cooking has finished. Any other drop sends the
 * food back to its slot or rest place. ResetFood and Recreate both bring it back uncooked;
 * Recreate also grows it from zero scale.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party.BeachParty
{
    public class BeachPartyBuildingBarbecueFood : PartyDragObject
    {
        public Renderer[] FoodRenderer;

        public ParticleSystem BakedEffect;

        private Action<BeachPartyBuildingBarbecueFood> putToGrillAction;

        private Action<BeachPartyBuildingBarbecueFood> eatedAction;

        private bool isBaked;

        private bool canEat;

        /// <summary>
        /// The grill slot this food was given; a cooked food returns here after a missed drop.
        /// </summary>
        private Transform backedTransform;

        /// <summary>
        /// The cooking tween is kept so that a drag can pause it and a reset can kill it.
        /// </summary>
        private Tweener cookTweener;

        protected override void Start()
        {
            base.Start();
            this.onDragEnd = OnEndDrag;
            this.onDragBegin = OnStartDrag;
            originalPosition = this.transform.localPosition;
            originalScale = this.transform.localScale;
        }

        protected override void Update()
        {
            base.Update();
        }

        public void Init(Action<BeachPartyBuildingBarbecueFood> putToGrill, Action<BeachPartyBuildingBarbecueFood> eated)
        {
            // Enables dragging and stores the owner's callbacks; the owner calls this every time
            // the building gains focus.
            canDrag = true;
            putToGrillAction = putToGrill;
            eatedAction = eated;
        }

        private void OnStartDrag(PointerEventData eventData)
        {
            // Pauses cooking while the food is held; OnEndDrag resumes it when the food goes back
            // to its slot.
            if (canDrag && cookTweener!= null)
            {
                cookTweener.Pause();
            }
        }

        private void OnEndDrag(PointerEventData eventData)
        {
            // Dragging stays off while the food returns or is eaten; a reset, Recreate or the end
            // of cooking turns it back on.
            canDrag = false;
            Ray ray = Camera.main.ScreenPointToRay(eventData.position);
            RaycastHit[] raycasthits = Physics.RaycastAll(ray);

            // Hits are checked in the order RaycastAll returns them. A cooked, edible food acts on
            // the first character it hits, and an uncooked one acts on the first hit named 烤架.
            // Anything else falls through to the return code after the loop.
            foreach (RaycastHit raycast in raycasthits)
            {
                if (isBaked && canEat)
                {
                    if (raycast.transform.gameObject.GetComponent<BeachPartyCharacter>() != null)
                    {
                        var character = raycast.transform.gameObject.GetComponent<BeachPartyCharacter>();



                        // A character that is already eating takes nothing, and the food flies
                        // back to its grill slot.
                        if (character.isEating)
                        {
                            this.transform.DOMove(backedTransform.position, 0.5f).OnComplete(() =>
                            {
                                ResetBakedFood();
                            });
                        }
                        else
                        {
                            if (!character.IsInBuilding)
                            {
                                character.StopMove();
                            }

                            character.PlayEat();


                            // The food starts shrinking after a 0.5 s pause, so it vanishes a full
                            // second after the drop. Only then is it hidden and the owner told,
                            // which frees its slot.
                            this.transform.DOScale(0, 0.5f).SetDelay(0.5f).OnComplete(() =>
                            {
                                this.gameObject.SetActive(false);
                                if (eatedAction != null)
                                    eatedAction(this);
                            });
                        }
                        return;
                    }
                }
                else
                {
                    // An uncooked or still-cooking food offered to a character is refused, but the
                    // loop goes on, so a 烤架 hit further along can still take it.
                    if (raycast.transform.gameObject.GetComponent<BeachPartyCharacter>() != null)
                    {
                        var character = raycast.transform.gameObject.GetComponent<BeachPartyCharacter>();

                        if (!character.IsInBuilding)
                        {
                            character.StopMove();
                        }
                        character.PlayRefuse();
                    }


                    // The name must equal 烤架 exactly. The owner's callback then picks a slot and
                    // calls MoveToGrill.
                    if (raycast.transform.name == "烤架")
                    {
                        if (putToGrillAction != null)
                            putToGrillAction(this);
                        return;
                    }
                }
            }

            // When no target accepted the food, a cooked food goes back to its slot and cooking
            // resumes, while a raw food goes back to its rest place.
            if (isBaked)
            {
                this.transform.DOMove(backedTransform.position, 0.5f).OnComplete(()=>
                {
                    if (cookTweener != null)
                    {
                        cookTweener.Play();
                    }

                    ResetBakedFood();
                });
            }
            else
            {
                this.transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
                {
                    ResetFood();

                });
            }

        }

        public void MoveToGrill(Transform grillTransform)
        {
            // canDrag stays false until Cook completes, so the food cannot be picked up while it
            // cooks.
            isBaked = true;
            backedTransform = grillTransform;
            canDrag = false;
            // Any running return tween is killed so that it cannot fight the move to the slot.
            DOTween.Kill(this.transform);

            Utility.ChangeLayer(this.gameObject, LayersName.EventTrigger);


            this.transform.DOScale(originalScale, 0.5f);
            this.transform.DOMove(backedTransform.position, 0.5f);

            SoundPlayManager.PlayEffectSound(PartyEffectSounds.放食物);
            Cook();
        }

        private void Cook()
        {
            float factor = 0;


            // factor goes linearly from 0 to 1 over 2 seconds, and each update writes it to
            // _Multiplier on every renderer's material; at 1 s the value is 0.5.
            cookTweener =  DOTween.To(() => factor, x => factor = x, 1, 2).OnUpdate(() =>
                {
                    for (int i = 0; i < FoodRenderer.Length; i++)
                    {
                        FoodRenderer[i].material.SetFloat("_Multiplier", factor);
                    }
                }
            ).SetEase(Ease.Linear).OnComplete(() =>
            {
                BakedEffect.gameObject.SetActive(true);
                BakedEffect.Play();
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.烧烤熟了);

                // Only from this point can the food be picked up and eaten.
                canEat = true;
                canDrag = true;
            });

        }

        public void ResetBakedFood()
        {
            // Stops any tween and snaps the cooked food onto its slot, leaving isBaked and canEat
            // as they were.
            this.transform.DOKill();
            this.transform.position = backedTransform.position;
            this.transform.localScale = originalScale;
            Utility.ChangeLayer(this.gameObject, LayersName.EventTrigger);
            canDrag = true;
        }

        /// <summary>
        /// Fully uncooks the food and kills cookTweener, so a cooking left on the grill cannot
        /// finish later and set canEat.
        /// </summary>
        public void ResetFood()
        {
            this.gameObject.SetActive(true);
            BakedEffect.gameObject.SetActive(false);
            this.transform.DOKill();
            if (cookTweener != null)
            {
                cookTweener.Kill();
            }
            this.transform.localPosition = originalPosition;
            this.transform.localScale = originalScale;
            Utility.ChangeLayer(this.gameObject, LayersName.EventTrigger);
            isBaked = false;
            canDrag = true;
            canEat = false;
            // The shader value returns to 0, the value the cooking tween starts from.
            for (int i = 0; i < FoodRenderer.Length; i++)
            {
                FoodRenderer[i].material.SetFloat("_Multiplier", 0f);
            }
        }

        /// <summary>
        /// Works like ResetFood, but the food grows from zero to full size over 0.5 s; the owner
        /// calls it for every food once all have been eaten.
        /// </summary>
        public void Recreate()
        {
            this.gameObject.SetActive(true);
            BakedEffect.gameObject.SetActive(false);
            this.transform.DOKill();
            this.transform.localPosition = originalPosition;
            this.transform.localScale = Vector3.zero;
            this.transform.DOScale(originalScale, 0.5f);

            Utility.ChangeLayer(this.gameObject, LayersName.EventTrigger);
            isBaked = false;
            canDrag = true;
            canEat = false;
            for (int i = 0; i < FoodRenderer.Length; i++)
            {
                FoodRenderer[i].material.SetFloat("_Multiplier", 0f);
            }
        }
    }
}
