/*
 * Turns the Halloween animator's state paths and parameter names into integer hashes once, in
 * Awake, so the animator controller can set parameters and compare states by int instead of by
 * string. State hashes are built from paths that include the layer and parent states, while
 * parameter hashes use bare names.
 */
using UnityEngine;

namespace Party.Halloween
{
    public class HalloweenPartyCharacterAnimationHashs : PartyCharacterAnimationHashs
    {
        public int HappyState { get; private set; }
        public int EatState { get; private set; }
        public int SitEatState { get; private set; }
        public int EatCandyState { get; private set; }
        public int BlowBubbleState { get; private set; }
        public int GetGiftScareState { get; private set; }

        public int SitTrigger { get; private set; }
        public int HappyTrigger { get; private set; }
        public int HitGiftTrigger { get; private set; }
        public int EatTrigger { get; private set; }
        public int WatchTVTrigger { get; private set; }
        /// <summary>
        /// Hash of an integer parameter that holds the TV program as its enum value.
        /// </summary>
        public int TVProgramInt { get; private set; }
        public int TakePictureTrigger { get; private set; }
        /// <summary>
        /// Hash of a bool parameter, set with SetBool, unlike the trigger hashes around it.
        /// </summary>
        public int SpeedUpBool { get; private set; }
        public int OnTheTrainTrigger { get; private set; }
        public int EatCandyTrigger { get; private set; }
        public int ScareTrigger { get; private set; }

        /// <summary>
        /// Every property stays 0 until this runs, so the controller must read them after this
        /// component's Awake.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // These match only a hash of the same full path; a hash of the short state name alone
            // would be a different integer.
            HappyState = Animator.StringToHash("Base Layer.玩.开心");
            EatState = Animator.StringToHash("Base Layer.吃东西");
            SitEatState = Animator.StringToHash("Base Layer.玩.看电视.吃");
            EatCandyState = Animator.StringToHash("Base Layer.吃糖果");
            BlowBubbleState = Animator.StringToHash("Base Layer.吃糖果.吹泡泡");
            GetGiftScareState = Animator.StringToHash("Base Layer.玩.敲礼物.吓一跳");
            
            SitTrigger = Animator.StringToHash("坐");
            HappyTrigger = Animator.StringToHash("开心");
            HitGiftTrigger = Animator.StringToHash("敲礼物");
            EatTrigger = Animator.StringToHash("吃东西");
            WatchTVTrigger = Animator.StringToHash("看电视");
            TVProgramInt = Animator.StringToHash("电视节目");
            TakePictureTrigger = Animator.StringToHash("拍照");
            SpeedUpBool = Animator.StringToHash("加速");
            OnTheTrainTrigger = Animator.StringToHash("坐火车");
            EatCandyTrigger = Animator.StringToHash("吃糖果");
            ScareTrigger = Animator.StringToHash("惊吓");
        }
    }
}
