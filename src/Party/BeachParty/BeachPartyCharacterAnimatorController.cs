/*
 * Starts each game of a building with its trigger plus the play bool, and sets the remaining
 * one-shot triggers and lasting bools directly. The base class reports each change of the layer-0
 * state as an exit, and this class turns the exits of five known states into the stored end
 * callbacks. IsSit and IsRest are raised when a seated or lying game starts and are cleared only
 * by StopPlay.
 */
using System;
using UnityEngine;

namespace Party.BeachParty
{
    /// <summary>
    /// The beach character's animations: a trigger per game, bools for the lasting ones, and the
    /// end callbacks of eating, sliding, dancing and jumping, called when their state is left.
    /// </summary>
    public class BeachPartyCharacterAnimatorController : PartyCharacterAnimatorController
    {
        /// <summary>
        /// These are full path hashes, since the base compares them with fullPathHash. The layer
        /// and sub-state machine path must match the Animator exactly, or the matching end callback
        /// never runs.
        /// </summary>
        private static readonly int EatState = Animator.StringToHash("Base Layer.吃");
        private static readonly int SitEatState = Animator.StringToHash("Base Layer.玩.坐着吃");
        private static readonly int SlideState = Animator.StringToHash("Base Layer.玩.滑梯");
        private static readonly int DanceState = Animator.StringToHash("Base Layer.玩.跳舞");
        private static readonly int JumpState = Animator.StringToHash("Base Layer.玩.蹦床跳");

        /// <summary>
        /// Seated (drinks stand) or lying (beach chair) until StopPlay.
        /// </summary>
        public bool IsSit { get; private set; }
        public bool IsRest { get; private set; }

        private Action eatEndCallback;
        private Action slideEndCallback;
        private Action danceEndCallback;
        private Action jumpEndCallback;

        /// <summary>
        /// The base Update calls this with the state just left, once per change. For example,
        /// leaving 坐着吃 runs eatEndCallback just as leaving 吃 does. At most one callback runs per
        /// change.
        /// </summary>
        protected override void SetExitAnimationState(int nameHash)
        {
            base.SetExitAnimationState(nameHash);
            Action _callback = null;
            if (nameHash == EatState || nameHash == SitEatState)
            {
                _callback = eatEndCallback;
            }
            else if (nameHash == SlideState)
            {
                _callback = slideEndCallback;
            }
            else if (nameHash == DanceState)
            {
                _callback = danceEndCallback;
            }
            else if (nameHash == JumpState)
            {
                _callback = jumpEndCallback;
            }
            // A callback stays stored after it runs and fires again on the next exit of its state,
            // until a setter replaces it. Passing null to a setter silences it.
            if (_callback != null)
            {
                _callback();
            }
        }

        public override void StopPlay()
        {
            base.StopPlay();
            // These are cleared after the base drops the play bool, so both flags stay true for as
            // long as the seated or lying game lasts.
            IsSit = false;
            IsRest = false;
        }

        /// <summary>
        /// Starts a game of a building.
        /// </summary>
        private void Play(string trigger)
        {
            // The trigger chooses which game to enter, and StartPlay raises the shared play bool.
            // Both are set in the same call, so the Animator sees them together.
            CharacterAnimator.SetTrigger(trigger);
            StartPlay();
        }

        /// <summary>玩=》蹦床</summary>
        public void PlayTrampoline()
        {
            Play("蹦床");
        }

        /// <summary>蹦床上跳一下</summary>
        public void PlayTrampolineJump()
        {
            // This sets no play bool and is meant for a character already on the trampoline. Its
            // end is reported when the 蹦床跳 state under 玩 is left.
            CharacterAnimator.SetTrigger("蹦床跳");
        }

        /// <summary>玩=》厕所</summary>
        public void PlayToilet()
        {
            Play("厕所");
        }

        /// <summary>玩=》旋转木马</summary>
        public void PlayCarousel()
        {
            Play("旋转木马");
        }

        /// <summary>玩=》游泳圈1</summary>
        public void PlayBuoy1()
        {
            Play("游泳圈1");
        }

        /// <summary>玩=》游泳圈2</summary>
        public void PlayBuoy2()
        {
            Play("游泳圈2");
        }

        /// <summary>玩=》滑梯</summary>
        public void PlaySwimmingPool()
        {
            Play("滑梯");
        }

        /// <summary>玩=》敲礼物</summary>
        public void PlayGiftBox()
        {
            Play("敲礼物");
        }

        /// <summary>敲礼物复位</summary>
        public void ResetGiftBox()
        {
            // This sends the gift box state back to its start without calling StopPlay, so the
            // character stays in play.
            CharacterAnimator.SetTrigger("敲礼物复位");
        }

        /// <summary>玩=》跳舞</summary>
        public void PlayDance()
        {
            Play("跳舞");
        }

        /// <summary>开心</summary>
        public void PlayHappy()
        {
            CharacterAnimator.SetTrigger("开心");
        }

        /// <summary>挥手</summary>
        public void PlayWaveHand()
        {
            CharacterAnimator.SetTrigger("挥手");
        }

        /// <summary>拒绝吃</summary>
        public void PlayRefuse()
        {
            CharacterAnimator.SetTrigger("拒绝");
        }

        /// <summary>吃</summary>
        public void PlayEat()
        {
            CharacterAnimator.SetTrigger("吃");
        }

        /// <summary>坐着吃</summary>
        public void PlaySitAndEat()
        {
            CharacterAnimator.SetTrigger("坐着吃");
        }

        /// <summary>喷防晒，直到停止</summary>
        public void PlaySunscreenCream()
        {
            // A bool rather than a trigger, so the animation repeats until StopSunscreenCream
            // clears it.
            CharacterAnimator.SetBool("喷防晒", true);
        }

        /// <summary>停止喷防晒</summary>
        public void StopSunscreenCream()
        {
            CharacterAnimator.SetBool("喷防晒", false);
        }

        /// <summary>加速，直到停止</summary>
        public void PlaySpeedUp()
        {
            CharacterAnimator.SetBool("加速", true);
        }

        /// <summary>停止加速</summary>
        public void StopSpeedUp()
        {
            CharacterAnimator.SetBool("加速", false);
        }

        /// <summary>玩=》坐</summary>
        public void PlaySit()
        {
            // The flag is set before the game starts, so a caller that checks IsSit right after
            // this call already sees true.
            IsSit = true;
            Play("坐");
        }

        /// <summary>玩=》躺椅</summary>
        public void PlayBeachChair()
        {
            IsRest = true;
            Play("躺椅");
        }

        /// <summary>吃完时</summary>
        public void SetEatEndCallback(Action callback)
        {
            // This one callback serves both 吃 and 坐着吃. Setting it replaces the earlier one, so
            // only one listener is kept.
            eatEndCallback = callback;
        }

        /// <summary>滑梯滑完时</summary>
        public void SetSwimmingPoolSlideEndCallback(Action callback)
        {
            slideEndCallback = callback;
        }

        /// <summary>跳舞跳完时</summary>
        public void SetDanceEndCallback(Action callback)
        {
            danceEndCallback = callback;
        }

        /// <summary>蹦床跳完时</summary>
        public void SetTrampolineJumpEndCallback(Action callback)
        {
            jumpEndCallback = callback;
        }
    }
}
