/*
 * Handles one trampoline spot. SetCharacter places a character in the idle pose. A click on the
 * spot starts a jump: trampoline and character animations, the character's loop voice, a random
 * bounce sound every 0.84 s and the jump effect. JumpEnd, run by the character's jump-end callback
 * or by SetOutOfBuilding, resets all of this. isPlaying blocks a new jump until then.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Party.BeachParty
{
    public class BeachPartyBuildingTrampolineItem : MonoBehaviour
    {
        public Animator TrampolineAnimator;
        public ParticleSystem JumpEffect;

        /// <summary>
        /// The character currently on this spot, or null when it is empty.
        /// </summary>
        BeachPartyCharacter beachCharacter;

        /// <summary>
        /// The running PlaySound loop. It is stopped in JumpEnd but never cleared, so stopping it
        /// again is harmless.
        /// </summary>
        Coroutine soundPlayCoroutine;

        bool isPlaying = false;
        // Start is called before the first frame update
        void Start()
        {
            EventTriggerListener.Get(this.gameObject).onClick = TrampolineOnClick;
        }

        // Update is called once per frame
        void Update()
        {

        }
        void TrampolineOnClick(GameObject target)
        {
            // A click is ignored while a jump is running or when no character is on the spot.
            if(!isPlaying && beachCharacter != null)
            {
                TrampolineAnimator.SetBool("Jump", true);
                beachCharacter.PlayTrampolineJump();
                // JumpEnd is registered as the character's jump-end callback, so finishing the
                // animation clears isPlaying and stops the sounds.
                beachCharacter.SetTrampolineJumpEndCallback(JumpEnd);
                isPlaying = true;

                soundPlayCoroutine = StartCoroutine(PlaySound());

                JumpEffect.gameObject.SetActive(true);
                JumpEffect.Play();
            }
        }

        public void SetCharacter(BeachPartyCharacter character)
        {
            beachCharacter = character;
            // Passing null clears the spot without starting any animation.
            if(character!=null)
            {
                character.PlayTrampoline();
                TrampolineAnimator.SetBool("Play", true);
            }
        }
        public void SetOutOfBuilding(BeachPartyCharacter character)
        {
            // JumpEnd runs while beachCharacter is still set, so the character's loop voice is
            // stopped before the reference is dropped.
            JumpEnd();
            TrampolineAnimator.SetBool("Jump", false);
            TrampolineAnimator.SetBool("Play", false);
            if(beachCharacter!=null)
            {
                beachCharacter.StopLoopSound();
            }
            beachCharacter = null;
        }

        /// <summary>
        /// Called when the jump animation ends or the character leaves the spot. Stops the random
        /// bounce sounds, the character's loop voice and the effect.
        /// </summary>
        public void JumpEnd()
        {
            isPlaying = false;
            TrampolineAnimator.SetBool("Jump", false);
            if(soundPlayCoroutine!=null)
            {
                StopCoroutine(soundPlayCoroutine);
            }
            if (beachCharacter != null)
            {
                beachCharacter.StopLoopSound();
            }
            JumpEffect.Stop();
        }

        IEnumerator PlaySound()
        {
            while(true)
            {
                #region 音效模块
                // Random.Range with integers excludes the upper bound, so this picks 0, 1 or 2,
                // one of the three bounce clips.
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.蹦床1);
                        break;
                    case 1:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.蹦床2);
                        break;
                    case 2:
                        SoundPlayManager.PlayEffectSound(PartyEffectSounds.蹦床3);
                        break;
                }
                #endregion
                // Repeats every 0.84 s until JumpEnd stops the coroutine.
                yield return new WaitForSeconds(0.84f);
            }
        }
    }
}
