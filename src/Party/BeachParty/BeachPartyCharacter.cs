/*
 * Extends PartyCharacter with beach activities, mostly by forwarding to the beach animator
 * controller and playing that character type's effect sound. Init must run before any Play method,
 * because it casts AnimController into animController, and it also registers the eat-end callback
 * that clears isEating and hides EatEffect. Trampoline jumping and sunscreen share one looping
 * AudioSource, added on first use. StopLoopSound stops whichever clip it holds. The callback
 * setters wrap each handler so it receives this character.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartyCharacter : PartyCharacter
    {
        /// <summary>
        /// Reads animController, so it is valid only after Init.
        /// </summary>
        public bool IsSit
        {
            get
            {
                return animController.IsSit;
            }
        }
        BeachPartyCharacterAnimatorController animController;

        /// <summary>
        /// Set by PlayEat and PlayDrink. Cleared by the eat-end callback and by StopPlay.
        /// </summary>
        public bool isEating = false;

        public ParticleSystem EatEffect;

        float lastEatTime = 0;
        /// <summary>
        /// Created lazily by PlayTrampolineJump or PlaySunscreenCream and shared by both, so
        /// starting one replaces the other's clip.
        /// </summary>
        AudioSource loopSoundSource;
        protected override void Start()
        {
            base.Start();
        }
        public override void Init(PartyCharacterAnimationHashs hash, Action<bool> moveEnd)
        {
            base.Init(hash, moveEnd);
            // Every Play method below goes through this cast reference. It stays null until Init
            // runs.
            animController = (BeachPartyCharacterAnimatorController)AnimController;
            animController.SetEatEndCallback(() =>
            {
                isEating = false;
                EatEffect.gameObject.SetActive(false);
            });
        }
        protected override void Update()
        {
            base.Update();
        }

        public void PlayTrampoline()
        {
            animController.PlayTrampoline();
        }
        public void PlayTrampolineJump()
        {
            animController.PlayTrampolineJump();
            #region 音效模块
            if (loopSoundSource == null)
            {
                loopSoundSource = gameObject.AddComponent<AudioSource>();
                loopSoundSource.spatialBlend = 0;
                loopSoundSource.loop = true;
                loopSoundSource.playOnAwake = false;
            }
            // Each call sets the clip and restarts it from the beginning. A type with no case
            // keeps whatever clip the source already held.
            switch (CharacterType)
            {
                case CharactersEnum.奇奇:
                    loopSoundSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.奇奇蹦床);
                    break;
                case CharactersEnum.妙妙:
                    loopSoundSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.妙妙蹦床);
                    break;
                case CharactersEnum.兔子:
                    loopSoundSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.兔子蹦床);
                    break;
                case CharactersEnum.狐狸:
                    loopSoundSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.狐狸蹦床);
                    break;
                case CharactersEnum.蜂猴:
                    loopSoundSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.蜂猴蹦床);
                    break;
                case CharactersEnum.长颈鹿:
                    loopSoundSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.长颈鹿蹦床);
                    break;
            }
            loopSoundSource.Play();
            #endregion
        }
        public override void StopPlay()
        {
            base.StopPlay();
            // Clears the eating flag as well, in case the eat-end callback does not run.
            isEating = false;
        }

        public void PlayToilet()
        {
            animController.PlayToilet();
        }
        public void PlayCarousel()
        {
            animController.PlayCarousel();
        }
        public void PlayBeachChair()
        {
            animController.PlayBeachChair();
        }
        public void PlayBuoy1()
        {
            animController.PlayBuoy1();
        }
        public void PlayBuoy2()
        {
            animController.PlayBuoy2();
        }
        public void PlaySwimmingPool()
        {
            animController.PlaySwimmingPool();
        }
        public void PlayGiftBox()
        {
            animController.PlayGiftBox();
        }
        public void ResetGiftBox()
        {
            animController.ResetGiftBox();
        }
        /// <summary>
        /// Returns the value from SoundPlayManager.PlayEffectSound for this type's happy clip, or 0
        /// for a type with no case.
        /// </summary>
        public float PlayHappy()
        {
            animController.PlayHappy();
            float time = 0;
            #region 音效模块
            switch (CharacterType)
            {
                case CharactersEnum.奇奇:
                    time = SoundPlayManager.PlayEffectSound(PartyEffectSounds.奇奇开心);
                    break;
                case CharactersEnum.妙妙:
                    time = SoundPlayManager.PlayEffectSound(PartyEffectSounds.妙妙开心);
                    break;
                case CharactersEnum.兔子:
                    time = SoundPlayManager.PlayEffectSound(PartyEffectSounds.兔子开心);
                    break;
                case CharactersEnum.狐狸:
                    time = SoundPlayManager.PlayEffectSound(PartyEffectSounds.狐狸开心);
                    break;
                case CharactersEnum.蜂猴:
                    time = SoundPlayManager.PlayEffectSound(PartyEffectSounds.蜂猴开心);
                    break;
                case CharactersEnum.长颈鹿:
                    time = SoundPlayManager.PlayEffectSound(PartyEffectSounds.长颈鹿开心);
                    break;
            }
            #endregion
            return time;

        }
        public void PlayWaveHand()
        {
            animController.PlayWaveHand();
        }
        public void PlayDance()
        {
            animController.PlayDance();
        }
        public void PlaySitAndEat()
        {
            animController.PlaySitAndEat();
            PlayEatSound();
        }
        public void PlaySit()
        {
            animController.PlaySit();
        }
        public void PlayRefuse()
        {
            animController.PlayRefuse();
            #region 音效模块
            switch (CharacterType)
            {
                case CharactersEnum.奇奇:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.奇奇拒吃);
                    break;
                case CharactersEnum.妙妙:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.妙妙拒吃);
                    break;
                case CharactersEnum.兔子:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.兔子拒吃);
                    break;
                case CharactersEnum.狐狸:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.狐狸拒吃);
                    break;
                case CharactersEnum.蜂猴:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.蜂猴拒吃);
                    break;
                case CharactersEnum.长颈鹿:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.长颈鹿拒吃);
                    break;
            }
            #endregion
        }

        public void PlaySunscreenCream()
        {
            animController.PlaySunscreenCream();
            #region 音效模块
            // This path does not set playOnAwake, unlike PlayTrampolineJump.
            if (loopSoundSource == null)
            {
                loopSoundSource = gameObject.AddComponent<AudioSource>();
                loopSoundSource.spatialBlend = 0;
                loopSoundSource.loop = true;
            }
            AudioClip audioClip = null;
            switch (CharacterType)
            {
                case CharactersEnum.奇奇:
                    audioClip = SoundPlayManager.GetEffectSound(PartyEffectSounds.奇奇喷防晒);
                    break;
                case CharactersEnum.妙妙:
                    audioClip = SoundPlayManager.GetEffectSound(PartyEffectSounds.妙妙喷防晒霜);
                    break;
                case CharactersEnum.兔子:
                    audioClip = SoundPlayManager.GetEffectSound(PartyEffectSounds.兔子喷防晒霜);
                    break;
                case CharactersEnum.狐狸:
                    audioClip = SoundPlayManager.GetEffectSound(PartyEffectSounds.狐狸喷防晒霜);
                    break;
                case CharactersEnum.蜂猴:
                    audioClip = SoundPlayManager.GetEffectSound(PartyEffectSounds.蜂猴喷防晒霜);
                    break;
                case CharactersEnum.长颈鹿:
                    audioClip = SoundPlayManager.GetEffectSound(PartyEffectSounds.长颈鹿喷防晒霜);
                    break;
            }
            // Repeated calls with the same clip while it is still playing do not restart it, so
            // the loop runs on without a break.
            if (loopSoundSource.clip != audioClip || !loopSoundSource.isPlaying)
            {
                loopSoundSource.clip = audioClip;
                loopSoundSource.Play();
            }
            #endregion
        }

        void PlayEatSound()
        {
            // IsRest chooses the lying-down eating clip; otherwise the plain eating clip for the
            // type plays.
            if (animController.IsRest)
            {
                #region 音效模块
                switch (CharacterType)
                {
                    case CharactersEnum.奇奇:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.奇奇躺着吃);
                        break;
                    case CharactersEnum.妙妙:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.妙妙躺着吃);
                        break;
                    case CharactersEnum.兔子:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.兔子躺着吃);
                        break;
                    case CharactersEnum.狐狸:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.狐狸躺着吃);
                        break;
                    case CharactersEnum.蜂猴:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.蜂猴躺着吃);
                        break;
                    case CharactersEnum.长颈鹿:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.长颈鹿躺着吃);
                        break;
                }
                #endregion
            }
            else
            {
                #region 音效模块
                switch (CharacterType)
                {
                    case CharactersEnum.奇奇:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.奇奇吃);
                        break;
                    case CharactersEnum.妙妙:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.妙妙吃);
                        break;
                    case CharactersEnum.兔子:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.兔子吃);
                        break;
                    case CharactersEnum.狐狸:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.狐狸吃);
                        break;
                    case CharactersEnum.蜂猴:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.蜂猴吃);
                        break;
                    case CharactersEnum.长颈鹿:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.长颈鹿吃);
                        break;
                }
                #endregion
            }
        }

        public void StopSunscreenCream()
        {
            animController.StopSunscreenCream();
            // Stops the shared loop source, whether it holds the sunscreen clip or a trampoline
            // clip.
            StopLoopSound();
        }

        public void PlaySpeedUp()
        {
            animController.PlaySpeedUp();
        }
        public void StopSpeedUp()
        {
            animController.StopSpeedUp();
        }

        public void PlayEat()
        {
            // A sitting character uses the sit-and-eat animation; anyone else uses the standing
            // eat animation.
            if (IsSit)
            {
                animController.PlaySitAndEat();
            }
            else
            {
                animController.PlayEat();
            }
            PlayEatSound();
            // EatEffect stays active until the eat-end callback registered in Init hides it.
            isEating = true;
            EatEffect.gameObject.SetActive(true);
        }
        public void PlayDrink()
        {
            if (IsSit)
            {
                animController.PlaySitAndEat();
            }
            else
            {
                animController.PlayEat();
            }
            PlayEatSound();
            isEating = true;
            EatEffect.gameObject.SetActive(true);
        }

        public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
        }

        public void SetSwimmingPoolSlideEndCallback(Action<BeachPartyCharacter> callback)
        {
            // Wraps the handler so the controller's parameterless callback passes this character
            // on. A null handler is simply skipped when the callback fires.
            animController.SetSwimmingPoolSlideEndCallback(() =>
            {
                if (callback != null) callback(this);
            });
        }
        public void SetDanceEndCallback(Action<BeachPartyCharacter> callback)
        {
            animController.SetDanceEndCallback(() =>
            {
                if (callback != null) callback(this);
            });
        }
        public void SetTrampolineJumpEndCallback(Action callback)
        {
            // Passed straight through, so the handler receives no character.
            animController.SetTrampolineJumpEndCallback(callback);
        }

        public void StopLoopSound()
        {
            // Nothing to stop if neither trampoline jumping nor sunscreen has ever run.
            if (loopSoundSource != null)
            {
                loopSoundSource.Stop();
            }
        }

    }
}
