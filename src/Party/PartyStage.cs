/*
 * Starts and stops the stage dance animation together with its light particle systems.
 */
using System.Collections;
using UnityEngine;

namespace Party
{
    public class PartyStage : MonoBehaviour
    {
        public Animator StageAnimator;
        public ParticleSystem[] LightEffects;

        public void PlayDance()
        {
            // A stop still waiting to hide the lights would hide them during this dance.
            StopAllCoroutines();
            StageAnimator.SetBool("Play", true);

            for (int i = 0; i < LightEffects.Length; i++)
            {
                LightEffects[i].gameObject.SetActive(true);
                LightEffects[i].Play();
            }
        }

        public void StopDance()
        {
            StageAnimator.SetBool("Play", false);

            StartCoroutine(StopEffect());
        }

        /// <summary>
        /// Stops emission first and waits half a second before hiding the lights, so live particles
        /// play out instead of vanishing at once. PlayDance cancels this wait.
        /// </summary>
        private IEnumerator StopEffect()
        {
            for (int i = 0; i < LightEffects.Length; i++)
            {
                LightEffects[i].Stop();
            }

            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < LightEffects.Length; i++)
            {
                LightEffects[i].gameObject.SetActive(false);
            }
        }
    }
}
