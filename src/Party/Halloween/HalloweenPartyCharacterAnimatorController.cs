/*
 * Translates the Halloween character's requests into animator parameter changes, and turns
 * animation state entry and exit into callbacks. The base class reports entry and exit through
 * SetCurrentAnimationState and SetExitAnimationState. Each callback lives in a single slot that
 * its Set method overwrites, and a slot left null is skipped. Init must run after the hash
 * component's Awake, because every call reads the hashes cast there.
 */
using System;
using UnityEngine;

namespace Party.Halloween
{
    public class HalloweenPartyCharacterAnimatorController : PartyCharacterAnimatorController
    {
        private HalloweenPartyCharacterAnimationHashs animationHash;

        /// <summary>
        /// Each slot holds at most one delegate; setting a new one drops the old one.
        /// </summary>
        private Action happyEndCallback;
        private Action eatEndCallback;
        private Action blowBubbleCallback;
        private Action eatCandyEatEndCallback;
        private Action scareEndCallback;

        protected override void Start()
        {
            base.Start();
        }

        public override void Init(PartyCharacterAnimationHashs hash)
        {
            base.Init(hash);
            // Throws InvalidCastException unless the hash component passed to Init is the
            // Halloween subclass.
            animationHash = (HalloweenPartyCharacterAnimationHashs)animHash;
        }

        /// <summary>
        /// Only entry into the bubble-blowing state is hooked; every other entry gets the base
        /// handling alone.
        /// </summary>
        protected override void SetCurrentAnimationState(int nameHash)
        {
            base.SetCurrentAnimationState(nameHash);
            if (nameHash == animationHash.BlowBubbleState && blowBubbleCallback != null)
            {
                blowBubbleCallback();
            }
        }

        /// <summary>
        /// The exited state is compared in an else-if chain, so at most one callback runs per exit.
        /// </summary>
        protected override void SetExitAnimationState(int nameHash)
        {
            base.SetExitAnimationState(nameHash);
            if (nameHash == animationHash.HappyState)
            {
                if (happyEndCallback != null)
                {
                    happyEndCallback();
                }
            }
            else if (nameHash == animationHash.EatState || nameHash == animationHash.SitEatState || nameHash == animationHash.EatCandyState)
            {
                // Plain eating, seated eating during TV and candy eating all share the one eat-end
                // callback.
                if (eatEndCallback != null)
                {
                    eatEndCallback();
                }
            }
            else if(nameHash == animationHash.BlowBubbleState)
            {
                // The bubble-blowing state has its own end callback, separate from the eat-end
                // slot.
                if (eatCandyEatEndCallback != null)
                {
                    eatCandyEatEndCallback();
                }
            }
            else if (nameHash == animationHash.GetGiftScareState)
            {
                if (scareEndCallback != null)
                {
                    scareEndCallback();
                }
            }
        }

        /// <summary>
        /// 玩=》玩、、坐
        /// </summary>
        public void PlaySit()
        {
            CharacterAnimator.SetTrigger(animationHash.SitTrigger);
            // StartPlay is called by sitting, gift hitting, TV, photo and train; eating, candy,
            // scare, happy and the speed changes do not call it.
            StartPlay();
        }

        /// <summary>
        /// 玩=》玩、、开心
        /// </summary>
        public void PlayHappy()
        {
            // Play jumps straight to the happy state instead of waiting for a trigger-driven
            // transition.
            CharacterAnimator.Play(animationHash.HappyState);
        }

        /// <summary>
        /// 玩=》玩、、敲礼物
        /// </summary>
        public void PlayHitGift()
        {
            CharacterAnimator.SetTrigger(animationHash.HitGiftTrigger);
            StartPlay();
        }

        /// <summary>
        /// 玩=》玩、、吃
        /// </summary>
        public void PlayEat()
        {
            CharacterAnimator.SetTrigger(animationHash.EatTrigger);
        }

        public void PlayEatCandy()
        {
            CharacterAnimator.SetTrigger(animationHash.EatCandyTrigger);
        }
        /// <summary>
        /// 玩=》玩、、看电视
        /// </summary>
        /// <param name="type"></param>
        public void PlayWatchTV(PartyTVProgramType type)
        {
            CharacterAnimator.SetTrigger(animationHash.WatchTVTrigger);
            // The enum is cast to int, so the animator's conditions must use the same numbering as
            // PartyTVProgramType.
            CharacterAnimator.SetInteger(animationHash.TVProgramInt, (int)type);
            StartPlay();
        }

        /// <summary>
        /// 玩=》玩、、拍照
        /// </summary>
        public void PlayTakePicture()
        {
            CharacterAnimator.SetTrigger(animationHash.TakePictureTrigger);
            StartPlay();
        }

        /// <summary>
        /// 玩=》玩、、加速状态
        /// </summary>
        public void PlaySpeedUp()
        {
            // A bool keeps its value across frames, unlike a trigger, so the speed-up state holds
            // until StopSpeedUp.
            CharacterAnimator.SetBool(animationHash.SpeedUpBool, true);
        }

        /// <summary>
        /// 玩=》玩、、非加速状态
        /// </summary>
        public void StopSpeedUp()
        {
            CharacterAnimator.SetBool(animationHash.SpeedUpBool, false);
        }

        /// <summary>
        /// 玩=》玩、、在火车上
        /// </summary>
        public void PlayOnTheTrain()
        {
            CharacterAnimator.SetTrigger(animationHash.OnTheTrainTrigger);
            StartPlay();
        }

        public void PlayScare()
        {
            CharacterAnimator.SetTrigger(animationHash.ScareTrigger);
        }

        public void SetTVProgram(PartyTVProgramType type)
        {
            // Sets only the program integer, without the watch-TV trigger, to switch programs in a
            // state already reached through PlayWatchTV.
            CharacterAnimator.SetInteger(animationHash.TVProgramInt, (int)type);
        }

        public void SetHappyEndCallback(Action callback)
        {
            happyEndCallback = callback;
        }

        public void SetScareCallback(Action callback)
        {
            scareEndCallback = callback;
        }

        public void SetEatEndCallback(Action callback)
        {
            eatEndCallback = callback;
        }

        public void SetBlowBubbleCallback(Action callback)
        {
            blowBubbleCallback = callback;
        }

        public void SetEatCandyEatEndCallback(Action callback)
        {
            eatCandyEatEndCallback = callback;
        }
    }
}
