/*
 * Runs a pool building where each placed character starts at the slide start, slides down in turn
 * and then floats on the buoy at its own play position. PutCharacterToBuilding queues a
 * DelayToPlaySwim coroutine for each character. The starts are spaced one second apart through
 * nextPlayTime, and each coroutine is recorded in waitToSwimCoroutine. The coroutine plays the
 * slide and the entry sound. When the character's slide-end callback reaches OnSlideEnd, the
 * character is moved onto its play position and the matching buoy rises and starts bobbing.
 * OnCharacterOutBuilding reverses the buoy, sound, queue, culling and layer changes.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartyBuildingSwimmingPool : PartyBuildingItem
    {
        /// <summary>
        /// Indexed in parallel with PlayPosition: the buoy at index i belongs to PlayPosition[i].
        /// OnSlideEnd and OnCharacterOutBuilding both rely on this.
        /// </summary>
        public List<Animator> BuoyList;
        public Transform StartSlidePos;
        public ParticleSystem WaterEffect;

        /// <summary>
        /// Time when the next queued slide may begin. It stays 0 until the first character is
        /// queued.
        /// </summary>
        private float nextPlayTime = 0;
        /// <summary>
        /// Slides that are still waiting to start, so a character that leaves early can have its
        /// coroutine stopped.
        /// </summary>
        private Dictionary<PartyCharacter, Coroutine> waitToSwimCoroutine = new Dictionary<PartyCharacter, Coroutine>();
        /// <summary>
        /// One non-spatial AudioSource per play position, used for the entry sound. It is picked by
        /// the character's index in characterList, not by its play position.
        /// </summary>
        private List<AudioSource> characterAudioSource;
        protected override void Start()
        {
            base.Start();

            // Every buoy starts 1 unit below its local origin with its animator off. OnSlideEnd
            // raises it and OnCharacterOutBuilding sinks it again.
            for (int i = 0; i < BuoyList.Count; i++)
            {
                BuoyList[i].enabled = false;
                BuoyList[i].transform.localPosition = -Vector3.up * 1f;
            }
            characterAudioSource = new List<AudioSource>();
            for (int i = 0; i < PlayPosition.Count; i++)
            {
                var audioSource = gameObject.AddComponent<AudioSource>();
                audioSource.spatialBlend = 0;
                audioSource.loop = false;
                audioSource.playOnAwake = false;

                characterAudioSource.Add(audioSource);
            }
        }

        protected override void Update()
        {
            base.Update();
        }
        public override bool FocuesToBuilding()
        {
            bool focused = base.FocuesToBuilding();
            if (focused)
            {
                BabySystem.HideAdView();
            }
            return focused;
        }
        public override Transform PutCharacterToBuilding(PartyCharacter character, bool isFromUI = false)
        {
            Transform result = base.PutCharacterToBuilding(character, isFromUI);
            if (result != null)
            {
                // Lets the character keep animating while off screen during the slide.
                // OnCharacterOutBuilding restores CullUpdateTransforms.
                character.AnimController.CharacterAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                character.transform.SetParent(StartSlidePos);
                character.transform.localPosition = Vector3.zero;
                character.transform.localEulerAngles = Vector3.zero;
                // Slides start one second apart. Example: at Time.time 10 the first starts now and
                // nextPlayTime becomes 11. An arrival at 10.2 waits 0.8 s and sets 12. One at 10.5
                // waits 1.5 s and sets 13.
                if (nextPlayTime == 0 || nextPlayTime < Time.time)
                {
                    waitToSwimCoroutine[character] = StartCoroutine(DelayToPlaySwim(0f, character));
                    nextPlayTime = Time.time + 1;
                }
                else
                {
                    waitToSwimCoroutine[character] = StartCoroutine(DelayToPlaySwim(nextPlayTime - Time.time, character));
                    nextPlayTime++;
                }
                // The character stays on Default while it slides. The buoy tween in OnSlideEnd, or
                // leaving the building, puts it back on Player.
                character.HideShadow();
                Utility.ChangeLayer(character.gameObject, LayersName.Default);
            }
            return result;
        }

        /// <summary>
        /// Waits for the character's queue slot. It then hooks OnSlideEnd to the slide-end
        /// callback, starts the slide, and after a short pause plays that character type's entry
        /// clip on the character's AudioSource.
        /// </summary>
        IEnumerator DelayToPlaySwim(float delayTime,PartyCharacter character)
        {
            yield return new WaitForSeconds(delayTime);
            ((BeachPartyCharacter)character).SetSwimmingPoolSlideEndCallback(OnSlideEnd);
            ((BeachPartyCharacter)character).PlaySwimmingPool();
            // The pause before the splash sound is 0.3 s for CharactersEnum.长颈鹿 and 0.1 s for
            // every other type.
            if (character.CharacterType == CharactersEnum.长颈鹿)
            {
                yield return new WaitForSeconds(0.3f);
            }
            else
                yield return new WaitForSeconds(0.1f);

            // A type with no case here leaves the clip null.
            AudioClip _audioClip = null;
            switch (character.CharacterType)
            {
                case CharactersEnum.奇奇:
                    _audioClip = SoundPlayManager.GetEffectSound(PartyEffectSounds.滑梯入水奇奇);
                    break;
                case CharactersEnum.妙妙:
                    _audioClip = SoundPlayManager.GetEffectSound(PartyEffectSounds.滑梯入水妙妙);
                    break;
                case CharactersEnum.兔子:
                    _audioClip = SoundPlayManager.GetEffectSound(PartyEffectSounds.滑梯入水兔子);
                    break;
                case CharactersEnum.狐狸:
                    _audioClip = SoundPlayManager.GetEffectSound(PartyEffectSounds.滑梯入水狐狸);
                    break;
                case CharactersEnum.蜂猴:
                    _audioClip = SoundPlayManager.GetEffectSound(PartyEffectSounds.滑梯入水蜂猴);
                    break;
                case CharactersEnum.长颈鹿:
                    _audioClip = SoundPlayManager.GetEffectSound(PartyEffectSounds.滑梯入水长颈鹿);
                    break;
            }

            characterAudioSource[characterList.IndexOf(character)].clip = _audioClip;
            characterAudioSource[characterList.IndexOf(character)].Play();
            // Once the slide has begun there is nothing to cancel, so the entry is dropped. This
            // keeps OnCharacterOutBuilding from stopping a finished coroutine or shifting
            // nextPlayTime.
            if (waitToSwimCoroutine.ContainsKey(character))
            {
                waitToSwimCoroutine.Remove(character);
            }
        }
        public override void OnCharacterOutBuilding(PartyCharacter character)
        {
            if(characterInBuilding.ContainsKey(character))
            {
                // Looks up the play position the character occupies so the matching buoy can be
                // reset.
                var index = PlayPosition.IndexOf(characterInBuilding[character]);
                // Kills the pending rise tween so its OnComplete cannot re-enable the buoy after
                // the character has gone.
                BuoyList[index].transform.DOKill();
                BuoyList[index].enabled = false;
                BuoyList[index].transform.localPosition = -Vector3.up * 1f;
                if (characterList.Contains(character))
                {
                    characterAudioSource[characterList.IndexOf(character)].Stop();
                }
            }

            // Cancelling a slide that is still queued hands back one second of the queue, if any
            // future slot is booked and the slide was the last one booked (the last added).
            if (waitToSwimCoroutine.ContainsKey(character))
            {
                StopCoroutine(waitToSwimCoroutine[character]);
                waitToSwimCoroutine.Remove(character);
                if (nextPlayTime != 0 && nextPlayTime > Time.time && characterList.IndexOf(character) == characterList.Count - 1)
                {
                    nextPlayTime -= 1;
                }
            }
            // The buoy and sound cleanup reads characterInBuilding and characterList before the
            // base call runs.
            base.OnCharacterOutBuilding(character);
            character.ShowShadow();
            character.AnimController.CharacterAnimator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
            Utility.ChangeLayer(character.gameObject, LayersName.Player);
        }
        /// <summary>
        /// Runs from the character's slide-end callback. It does nothing if the character has
        /// already left the building.
        /// </summary>
        void OnSlideEnd(BeachPartyCharacter character)
        {
            if (characterInBuilding.ContainsKey(character))
            {
                character.StopPlay();
                WaterEffect.gameObject.SetActive(true);
                WaterEffect.Play();

                var index = PlayPosition.IndexOf(characterInBuilding[character]);
                // Play positions 0 and 1 use the PlayBuoy1 pose; every later position uses
                // PlayBuoy2.
                if (index < 2)
                {
                    character.PlayBuoy1();
                }
                else
                    character.PlayBuoy2();

                character.transform.SetParent(characterInBuilding[character]);
                character.transform.localPosition = Vector3.zero;
                character.transform.localEulerAngles = Vector3.zero;
                
                // After a 1 s delay the buoy rises from -1 to its local origin over 0.5 s. When it
                // arrives, the splash is hidden, the buoy starts bobbing and the character returns
                // to the Player layer.
                BuoyList[index].transform.DOLocalMove(Vector3.zero, 0.5f).OnComplete(() =>
                {
                    WaterEffect.gameObject.SetActive(false);
                    BuoyList[index].enabled = true;
                    // Starts the buoy's "浮动" state at the character animator's current normalized
                    // time, so both begin at the same phase.
                    BuoyList[index].Play("浮动", 0, character.AnimController.CharacterAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime);
                    Utility.ChangeLayer(character.gameObject, LayersName.Player);
                }).SetDelay(1f);
                
            }
        }
        protected override void AllPlayerMoveOut()
        {
            base.AllPlayerMoveOut();
            // Silences every entry sound that may still be playing once all characters are out.
            for (int i = 0; i < characterAudioSource.Count; i++)
            {
                characterAudioSource[i].Stop();
            }
            BabySystem.ShowAdView(ADPosition.TOP_CENTER);
        }
    }
}
