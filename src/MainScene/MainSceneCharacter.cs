/*
 * Thin wrapper over a character's Animator. Clicks and cheering fire the "Click" and "Happy"
 * triggers, while driving sets the "Drive" bool, which stays on until StropDriveCar clears it.
 * DriveCar also flashes the change-to-car particle effect.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace MainScene
{
    /// <summary>
    /// 主场景角色
    /// </summary>
    public class MainSceneCharacter : MonoBehaviour
    {
        /// <summary>
        /// 角色动画
        /// </summary>
        public Animator CharacterAnimator;

        /// <summary>
        /// 变回汽车的特效
        /// </summary>
        public ParticleSystem ChangeToCarEffect;

        void Start()
        {
        }

        void Update()
        {
        }

        /// <summary>
        /// 点击到角色
        /// </summary>
        public void ClickCharacter()
        {
            CharacterAnimator.SetTrigger("Click");
        }

        /// <summary>
        /// 开心
        /// </summary>
        public void PlayHappy()
        {
            CharacterAnimator.SetTrigger("Happy");
        }

        /// <summary>
        /// 变成车运动
        /// </summary>
        public void DriveCar()
        {
            CharacterAnimator.SetBool("Drive", true);

            StartCoroutine(ShowChangeToCarEffect());
        }

        /// <summary>
        /// 不再是变成车运动
        /// </summary>
        public void StropDriveCar()
        {
            // Only clears the bool; no effect plays when switching back.
            CharacterAnimator.SetBool("Drive", false);
        }

        private IEnumerator ShowChangeToCarEffect()
        {
            ChangeToCarEffect.gameObject.SetActive(true);

            ChangeToCarEffect.Play();

            // The effect object is hidden after a fixed second, whatever the particle system's own
            // duration.
            yield return new WaitForSeconds(1f);

            ChangeToCarEffect.gameObject.SetActive(false);

        }
    }
}
