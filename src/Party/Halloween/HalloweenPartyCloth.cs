/*
 * Lets a costume piece be dragged onto a Halloween character to dress it. On drag end, a ray from
 * the main camera through the pointer finds the first hit that carries the character component.
 * That character gets the cloth item looked up for its type and ClothType, a happy animation, a
 * sound and a short particle effect, and the piece regrows at its starting point. A drop anywhere
 * else slides the piece back before it can be dragged again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party.Halloween
{
    public class HalloweenPartyCloth : PartyDragObject
    {
        public CharacterClothesEnum ClothType;
        public ParticleSystem ChangeClothEffect;

        protected override void Start()
        {
            base.Start();
            // Assigned in Start so the base drag code calls OnEndDrag when a drag finishes.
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
            // RaycastAll does not sort its hits, so with two characters under the pointer either
            // one may be dressed.
            foreach (var hitInfo in hitInfos)
            {
                if (hitInfo.transform.GetComponent<HalloweenPartyCharacter>() != null)
                {
                    HalloweenPartyCharacter character = hitInfo.transform.GetComponent<HalloweenPartyCharacter>();
                    character.ChangeCloth(Singleton<PartyCharacterClothManager>.Instance.GetSceneClothItem(character.CharacterType, ClothType), false);
                    character.PlayHappy();
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.万圣节换装);
                    Recreat();
                    GameObject go = Utility.InstantiateGO(ChangeClothEffect.gameObject, character.transform);
                    // The spawned effect is removed after 1.5 s, whether or not it has finished.
                    Destroy(go, 1.5f);
                    return;
                }
            }
            // Dragging stays off during the 0.5 s slide back; ResetCloth turns it on again when
            // the tween completes.
            canDrag = false;
            transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
            {
                ResetCloth();
            });
        }

        public void ResetCloth()
        {
            transform.DOKill();
            transform.localPosition = originalPosition;
            transform.localScale = originalScale;
            Utility.ChangeLayer(gameObject, LayersName.EventTrigger);
            canDrag = true;
        }

        public void Recreat()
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
