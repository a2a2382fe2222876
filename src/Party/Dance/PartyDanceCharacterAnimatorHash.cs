/*
 * Computes the animator parameter IDs for Miss, Dance, End and Show once in Awake, so controllers
 * can pass ints instead of strings.
 */
using UnityEngine;

namespace Party.Dance
{
    /// <summary>
    /// 角色動畫Hash
    /// </summary>
    public class PartyDanceCharacterAnimatorHash : MonoBehaviour
    {
        /// <summary>
        /// 播放錯誤Trigger
        /// </summary>
        public int MissTrigger { get; private set; }

        /// <summary>
        /// 播放跳舞Bool
        /// </summary>
        public int DanceBool { get; private set; }

        /// <summary>
        /// 播放結束Trigger
        /// </summary>
        public int EndTrigger { get; private set; }

        /// <summary>
        /// 播放展示Trigger
        /// </summary>
        public int ShowTrigger { get; private set; }

        void Awake()
        {
            // The properties stay 0 until Awake runs, and these names must match the Animator
            // parameters exactly.
            MissTrigger = Animator.StringToHash("Miss");
            DanceBool = Animator.StringToHash("Dance");
            EndTrigger = Animator.StringToHash("End");
            ShowTrigger = Animator.StringToHash("Show");
        }
    }
}
