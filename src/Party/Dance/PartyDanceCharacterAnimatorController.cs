/*
 * Drives the character Animator through hashed parameter IDs: a Dance bool keeps the dance
 * looping, and the Miss, End and Show triggers play one-off clips.
 */
using UnityEngine;

namespace Party.Dance
{
    /// <summary>
    /// 角色動畫控制
    /// </summary>
    public class PartyDanceCharacterAnimatorController : MonoBehaviour
    {
        public Animator CharacterAnimator;

        private PartyDanceCharacterAnimatorHash animHash;

        void Start()
        {

        }

        void Update()
        {

        }

        /// <summary>
        /// Must be called before any Play or Stop method, since those read their IDs from this hash
        /// object.
        /// </summary>
        public void Init(PartyDanceCharacterAnimatorHash hash)
        {
            animHash = hash;
        }


        public void PlayDance()
        {
            CharacterAnimator.SetBool(animHash.DanceBool, true);
        }

        public void StopDance()
        {
            CharacterAnimator.SetBool(animHash.DanceBool, false);
        }

        public void PlayEnd()
        {
            StopDance();
            CharacterAnimator.SetTrigger(animHash.EndTrigger);
        }

        public void PlayMiss()
        {
            // The Dance bool is cleared before the trigger so the animator does not stay in the
            // dance loop after the clip.
            StopDance();
            CharacterAnimator.SetTrigger(animHash.MissTrigger);
        }

        public void PlayShow()
        {
            CharacterAnimator.SetTrigger(animHash.ShowTrigger);
        }
    }
}
