/*
 * Drives one party character's Halloween actions: each public Play method fires an animation
 * through the Halloween animator controller and plays a clip chosen by CharacterType. Callbacks
 * that the controller fires on animation state entry and exit clear IsEating, hide EatEffect, and
 * create or destroy the candy object. Init must run before any Play method, because it caches the
 * controller and creates hitBoxAudioSource, which PlayHitGift and the bubble callback both reuse.
 * lastHappyTime and lastWatchLaughTime hold the Time.time at which the last happy or laugh sound
 * counts as over, so those sounds are not restarted while one is still playing.
 */
using DG.Tweening;
using System;
using UnityEngine;

namespace Party.Halloween
{
    public class HalloweenPartyCharacter : PartyCharacter
    {
        /// <summary>
        /// Particle effect shown while eating; PlayEat and PlayEatCandy activate its GameObject and
        /// the end-of-eating callbacks deactivate it.
        /// </summary>
        public ParticleSystem EatEffect;
        /// <summary>
        /// Prefab instantiated as a child of this character when the animator enters the
        /// bubble-blowing state.
        /// </summary>
        public GameObject CandyPrefab;

        /// <summary>
        /// Typed copy of the base AnimController, set in Init; every Play and Set method here goes
        /// through it, so calling them before Init throws a NullReferenceException.
        /// </summary>
        private HalloweenPartyCharacterAnimatorController animController;
        /// <summary>
        /// The candy created by the bubble callback; either eat-end callback destroys it, and their
        /// null check covers an eating that never reached bubble blowing.
        /// </summary>
        private GameObject candy;
        /// <summary>
        /// 是否正在吃吃的
        /// </summary>
        public bool IsEating { get; private set; }

        // 开心音效播放上一个播放音效的时间，因开心音效较长，播放过一次音效开心动画过程中不再播放
        private float lastHappyTime;
        // 看喜剧时大笑音效的播放结束时间
        private float lastWatchLaughTime;
        /// <summary>
        /// 打盒子音效 播放器
        /// </summary>
        private AudioSource hitBoxAudioSource;

        protected override void Start()
        {
            base.Start();
        }

        protected override void Update()
        {
            base.Update();
        }

        public override void Init(PartyCharacterAnimationHashs hash, Action<bool> moveEnd)
        {
            base.Init(hash, moveEnd);
            // The cast succeeds only if the animator controller on this character is the Halloween
            // subclass; otherwise an InvalidCastException is thrown here.
            animController = (HalloweenPartyCharacterAnimatorController)AnimController;

            // Covers exits from the plain eating, seated eating and candy eating states. It goes
            // into the controller's single eat-end slot, which SetEatEndCallback overwrites if it
            // is called.
            animController.SetEatEndCallback(() =>
            {
                IsEating = false;
                EatEffect.gameObject.SetActive(false);
                if (candy != null)
                {
                    Destroy(candy);
                }
            });

            // The source is created once; the null check keeps a repeated Init from adding extra
            // AudioSource components to the GameObject.
            if (hitBoxAudioSource == null)
            {
                hitBoxAudioSource = gameObject.AddComponent<AudioSource>();
                // spatialBlend 0 makes the source fully 2D, so its volume does not depend on
                // distance from the listener.
                hitBoxAudioSource.spatialBlend = 0;
                hitBoxAudioSource.loop = false;
                hitBoxAudioSource.playOnAwake = false;
            }

            // Fires when the animator enters the bubble-blowing state during candy eating: the
            // candy appears and the character's bubble-gum clip plays on the shared source,
            // replacing any gift-hitting clip there.
            animController.SetBlowBubbleCallback(() =>
            {
                candy = Utility.InstantiateGO(CandyPrefab, transform);
                switch (CharacterType)
                {
                    case CharactersEnum.奇奇:
                        hitBoxAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.奇奇泡泡糖);
                        break;
                    case CharactersEnum.妙妙:
                        hitBoxAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.妙妙泡泡糖);
                        break;
                    case CharactersEnum.兔子:
                        hitBoxAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.兔子泡泡糖);
                        break;
                    case CharactersEnum.狐狸:
                        hitBoxAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.狐狸泡泡糖);
                        break;
                    case CharactersEnum.蜂猴:
                        hitBoxAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.蜂猴泡泡糖);
                        break;
                    case CharactersEnum.长颈鹿:
                        hitBoxAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.长颈鹿泡泡糖);
                        break;
                    default:
                        break;
                }
                // For a CharacterType outside the six cases the clip is left unchanged, so
                // whatever clip was last assigned, or none, plays.
                hitBoxAudioSource.Play();
            });

            // Runs when the bubble-blowing state exits; besides the eat-end cleanup, it stops the
            // bubble clip, which would otherwise play to its end.
            animController.SetEatCandyEatEndCallback(() =>
            {
                IsEating = false;
                EatEffect.gameObject.SetActive(false);
                if (candy != null)
                {
                    Destroy(candy);
                }
                hitBoxAudioSource.Stop();
            });
        }

        /// <summary>
        /// 玩=》玩、、坐
        /// </summary>
        public void PlaySit()
        {
            animController.PlaySit();
        }

        /// <summary>
        /// 玩=》玩、、开心
        /// </summary>
        public void PlayHappy()
        {
            animController.PlayHappy();
            // The animation restarts on every call, but the sound plays only after the previous
            // one is over. Example: a clip reported as 3 s that starts at Time.time 10 sets
            // lastHappyTime to 13, so calls at 11 or 12.9 are silent and a call at 13.1 plays
            // again.
            if (lastHappyTime == 0 || lastHappyTime < Time.time)
            {
                switch (CharacterType)
                {
                    case CharactersEnum.奇奇:
                        lastHappyTime = SoundPlayManager.PlayEffectSound(PartyEffectSounds.奇奇开心);
                        break;
                    case CharactersEnum.妙妙:
                        lastHappyTime = SoundPlayManager.PlayEffectSound(PartyEffectSounds.妙妙开心);
                        break;
                    case CharactersEnum.兔子:
                        lastHappyTime = SoundPlayManager.PlayEffectSound(PartyEffectSounds.兔子开心);
                        break;
                    case CharactersEnum.狐狸:
                        lastHappyTime = SoundPlayManager.PlayEffectSound(PartyEffectSounds.狐狸开心);
                        break;
                    case CharactersEnum.蜂猴:
                        lastHappyTime = SoundPlayManager.PlayEffectSound(PartyEffectSounds.蜂猴开心);
                        break;
                    case CharactersEnum.长颈鹿:
                        lastHappyTime = SoundPlayManager.PlayEffectSound(PartyEffectSounds.长颈鹿开心);
                        break;
                    default:
                        break;
                }
                // The value PlayEffectSound returns is treated as a duration and turned into an
                // absolute end time here.
                lastHappyTime += Time.time;
            }
        }

        /// <summary>
        /// 玩=》玩、、敲礼物
        /// </summary>
        public void PlayHitGift()
        {
            animController.PlayHitGift();
            // Each call replaces the clip on the shared source, and Play restarts it from the
            // beginning, so rapid hits cut off the previous hit sound instead of overlapping it.
            switch (CharacterType)
            {
                case CharactersEnum.奇奇:
                    hitBoxAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.奇奇打盒子);
                    break;
                case CharactersEnum.妙妙:
                    hitBoxAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.妙妙打盒子);
                    break;
                case CharactersEnum.兔子:
                    hitBoxAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.兔子打盒子);
                    break;
                case CharactersEnum.狐狸:
                    hitBoxAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.狐狸打盒子);
                    break;
                case CharactersEnum.蜂猴:
                    hitBoxAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.蜂猴打盒子);
                    break;
                case CharactersEnum.长颈鹿:
                    hitBoxAudioSource.clip = SoundPlayManager.GetEffectSound(PartyEffectSounds.长颈鹿打盒子);
                    break;
                default:
                    break;
            }
            hitBoxAudioSource.Play();
        }

        /// <summary>
        /// Besides the base stop, clears IsEating and empties the shared source's clip; the null
        /// check lets StopPlay run before Init has created the source.
        /// </summary>
        public override void StopPlay()
        {
            base.StopPlay();
            IsEating = false;
            if (hitBoxAudioSource != null)
            {
                hitBoxAudioSource.Stop();
                hitBoxAudioSource.clip = null;
            }
        }

        /// <summary>
        /// 吃=》Any状态=》吃
        /// </summary>
        public void PlayEat()
        {
            // EatEffect is switched on here and switched off when the eating animation ends.
            animController.PlayEat();
            // Food, drink and coconut milk read this flag and refuse to be eaten while it is true;
            // an eat-end callback clears it.
            IsEating = true;
            EatEffect.gameObject.SetActive(true);

            // Eating sounds are not throttled the way the happy sound is, so each call plays a new
            // one.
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
                default:
                    break;
            }
        }

        /// <summary>
        /// 吃=》Any状态=》吃（饮料）
        /// </summary>
        public void PlayDrink()
        {
            // Drinking reuses the eating animation, effect and sounds, so it behaves exactly like
            // PlayEat.
            PlayEat();
        }

        /// <summary>
        /// 玩=》玩、、看电视
        /// </summary>
        /// <param name="type"></param>
        public void PlayWatchTV(PartyTVProgramType type)
        {
            // Sets the watch-TV trigger and program integer but plays no laugh; only SetTVProgram
            // plays the laugh sound.
            animController.PlayWatchTV(type);
        }

        /// <summary>
        /// 玩=》玩、、拍照
        /// </summary>
        public void PlayTakePicture()
        {
            animController.PlayTakePicture();
        }

        /// <summary>
        /// 玩=》玩、、加速
        /// </summary>
        public void PlaySpeedUp()
        {
            // Speed-up is a bool rather than a trigger, so the sped-up state lasts until
            // StopSpeedUp is called.
            animController.PlaySpeedUp();
        }

        /// <summary>
        /// 玩=》玩、、非加速
        /// </summary>
        public void StopSpeedUp()
        {
            animController.StopSpeedUp();
        }

        /// <summary>
        /// 玩=》玩、、坐火车
        /// </summary>
        public void PlayOnTheTrain()
        {
            animController.PlayOnTheTrain();
        }

        /// <summary>
        /// Starts candy eating, which passes through the bubble-blowing state: entering it creates
        /// the candy and plays the bubble clip, and leaving it destroys the candy and stops the
        /// clip. It uses the same eating sounds as PlayEat.
        /// </summary>
        public void PlayEatCandy()
        {
            IsEating = true;
            animController.PlayEatCandy();
            EatEffect.gameObject.SetActive(true);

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
                default:
                    break;
            }
        }

        /// <summary>
        /// Fires the scare trigger and the character's startle sound; the scare-end callback runs
        /// when the scare state inside gift hitting exits.
        /// </summary>
        public void PlayScare()
        {
            animController.PlayScare();
            switch (CharacterType)
            {
                case CharactersEnum.奇奇:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.奇奇吓一跳);
                    break;
                case CharactersEnum.妙妙:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.妙妙吓一跳);
                    break;
                case CharactersEnum.兔子:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.兔子吓一跳);
                    break;
                case CharactersEnum.狐狸:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.狐狸吓一跳);
                    break;
                case CharactersEnum.蜂猴:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.蜂猴吓一跳);
                    break;
                case CharactersEnum.长颈鹿:
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.长颈鹿吓一跳);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Changes the program integer of an animation already showing TV. For the comedy program
        /// it also plays a laugh, throttled through lastWatchLaughTime the same way PlayHappy
        /// throttles its sound; other program types only update the animation.
        /// </summary>
        public void SetTVProgram(PartyTVProgramType type)
        {
            animController.SetTVProgram(type);
            // 看电视的大笑声音
            switch (CharacterType)
            {
                case CharactersEnum.奇奇:
                    if (type == PartyTVProgramType.喜剧)
                    {
                        // Example: a 4 s laugh started at Time.time 20 sets lastWatchLaughTime to
                        // 24, so switching back to comedy at 22 plays no new laugh.
                        if (lastWatchLaughTime == 0 || lastWatchLaughTime < Time.time)
                        {
                            lastWatchLaughTime = SoundPlayManager.PlayEffectSound(PartyEffectSounds.奇奇看电视大笑);
                            lastWatchLaughTime += Time.time;
                        }
                    }
                    break;
                case CharactersEnum.妙妙:
                    if (type == PartyTVProgramType.喜剧)
                    {
                        if (lastWatchLaughTime == 0 || lastWatchLaughTime < Time.time)
                        {
                            lastWatchLaughTime = SoundPlayManager.PlayEffectSound(PartyEffectSounds.妙妙看电视大笑);
                            lastWatchLaughTime += Time.time;
                        }
                    }
                    break;
                case CharactersEnum.兔子:
                    if (type == PartyTVProgramType.喜剧)
                    {
                        if (lastWatchLaughTime == 0 || lastWatchLaughTime < Time.time)
                        {
                            lastWatchLaughTime = SoundPlayManager.PlayEffectSound(PartyEffectSounds.兔子看电视大笑);
                            lastWatchLaughTime += Time.time;
                        }
                    }
                    break;
                case CharactersEnum.狐狸:
                    if (type == PartyTVProgramType.喜剧)
                    {
                        if (lastWatchLaughTime == 0 || lastWatchLaughTime < Time.time)
                        {
                            lastWatchLaughTime = SoundPlayManager.PlayEffectSound(PartyEffectSounds.狐狸看电视大笑);
                            lastWatchLaughTime += Time.time;
                        }
                    }
                    break;
                case CharactersEnum.蜂猴:
                    if (type == PartyTVProgramType.喜剧)
                    {
                        if (lastWatchLaughTime == 0 || lastWatchLaughTime < Time.time)
                        {
                            lastWatchLaughTime = SoundPlayManager.PlayEffectSound(PartyEffectSounds.蜂猴看电视大笑);
                            lastWatchLaughTime += Time.time;
                        }
                    }
                    break;
                case CharactersEnum.长颈鹿:
                    if (type == PartyTVProgramType.喜剧)
                    {
                        if (lastWatchLaughTime == 0 || lastWatchLaughTime < Time.time)
                        {
                            lastWatchLaughTime = SoundPlayManager.PlayEffectSound(PartyEffectSounds.长颈鹿看电视大笑);
                            lastWatchLaughTime += Time.time;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Forwarded to the controller's single slot, so a later call replaces the earlier
        /// callback.
        /// </summary>
        public void SetHappyEndCallback(Action callback)
        {
            animController.SetHappyEndCallback(callback);
        }

        public void SetScareCallback(Action callback)
        {
            animController.SetScareCallback(callback);
        }

        /// <summary>
        /// Replaces the callback Init installed in the same slot. The wrapper still clears IsEating
        /// and hides EatEffect, but it does not destroy the candy, which leaves that to the
        /// bubble-end callback.
        /// </summary>
        public void SetEatEndCallback(Action callback)
        {
            animController.SetEatEndCallback(() =>
            {
                IsEating = false;
                EatEffect.gameObject.SetActive(false);
                // A null callback is allowed; the flag and the effect are still reset.
                if (callback != null)
                {
                    callback();
                }
            });
        }
    }
}
