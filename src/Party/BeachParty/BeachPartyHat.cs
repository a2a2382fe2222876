/*
 * A hat the player drags onto a beach character, who then wears HatPrefab at a scale chosen for
 * that character type. On success the hat hides, plays its sound and tells the listener set
 * through SetWearHatCallback. A drop that hits no character glides the hat home and resets it.
 * Recreate brings it back by growing it from zero scale.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Party.BeachParty
{
    public class BeachPartyHat : PartyDragObject
    {
        public ToyType HatType;

        public GameObject HatPrefab;

        /// <summary>
        /// Per-character hat scales, looked up by the character type of the wearer.
        /// </summary>
        public CharacterHatScale[] ScaleConfig;

        private Action<BeachPartyHat> wearAHatAction = null;

        protected override void Start()
        {
            base.Start();
            // Sets ScaleSize to 1.2 after the base setup has run.
            ScaleSize = 1.2f;
            this.onDragEnd = OnEndDrag;
        }

        protected override void Update()
        {
            base.Update();
        }

        public void SetWearHatCallback(Action<BeachPartyHat> callback)
        {
            this.wearAHatAction = callback;
        }

        private void OnEndDrag(PointerEventData eventData)
        {
            Ray ray = Camera.main.ScreenPointToRay(eventData.position);
            RaycastHit[] raycasthits = Physics.RaycastAll(ray);

            foreach (RaycastHit raycast in raycasthits)
            {
                if (raycast.transform.gameObject.GetComponent<BeachPartyCharacter>() != null)
                {
                    BeachPartyCharacter _player = raycast.transform.gameObject.GetComponent<BeachPartyCharacter>();

                    // The first entry whose PlayerType matches the character supplies the scale
                    // passed to WearAHat.
                    Vector3 scale = Array.Find(ScaleConfig, x => x.PlayerType == _player.CharacterType).Scale;
                    _player.WearAHat(HatPrefab, scale);

                    // The dragged hat is only hidden, not reset, so it stays hidden until Recreate
                    // or ResetHat runs.
                    this.gameObject.SetActive(false);
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.帽子);
                    if (wearAHatAction != null)
                        wearAHatAction(this);

                    return;
                }
            }

            canDrag = false;
            this.transform.DOLocalMove(originalPosition, 0.5f).OnComplete(() =>
            {
                ResetHat();
            });
        }

        public void ResetHat()
        {
            this.gameObject.SetActive(true);
            this.transform.DOKill();
            this.transform.localPosition = originalPosition;
            this.transform.localScale = originalScale;
            Utility.ChangeLayer(this.gameObject, LayersName.EventTrigger);
            canDrag = true;
        }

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

        [Serializable]
        public class CharacterHatScale
        {
            public CharactersEnum PlayerType;
            public Vector3 Scale;
        }
    }
}
