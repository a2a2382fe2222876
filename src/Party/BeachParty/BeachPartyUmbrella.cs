/*
 * Toggles an umbrella's first blend shape between weights 0 and 100 on each click, animating it
 * with a DOTween tween and playing a sound. It then notifies an optional callback set through
 * SetClickCallback, and the click handler is registered in Start.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// This script handles the BeachPartyUmbrella.
/// </summary>

namespace Party.BeachParty
{
    public class BeachPartyUmbrella : MonoBehaviour
    {
        public SkinnedMeshRenderer Umbrella;
		private Tweener tweener;
        private Action onClickCallback = null;
        /// <summary>
        /// Open targets weight 0 and closed targets 100; starting true means the first click tweens
        /// toward 100.
        /// </summary>
        private bool isOpen = true;
        #region Common

        void Start()
        {
            //set click
            EventTriggerListener.Get(gameObject).onClick = UmbrellaOnClick;
        }

        void Update()
        {

        }

        private void UmbrellaOnClick(GameObject target)
        {
            isOpen = !isOpen;
            if (tweener != null)
            {
                // Stops a tween still running from an earlier click so two tweens never write the
                // weight at once.
                tweener.Kill();
            }

            if (isOpen)
            {
                float blendShape = Umbrella.GetBlendShapeWeight(0);
                // Duration scales with the distance left, at half a second for the full range:
                // weight 40 opens in 40 × 0.01 × 0.5 = 0.2 seconds.
                float time = blendShape * 0.01f * 0.5f;
                tweener = DOTween.To(() => blendShape, x => blendShape = x, 0, time)
                    .OnUpdate(() =>
                              Umbrella.SetBlendShapeWeight(0, blendShape));
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.遮阳伞2);
            }
            else
            {
                float blendShape = Umbrella.GetBlendShapeWeight(0);
                float time = (100 - blendShape) * 0.01f * 0.5f;
                tweener = DOTween.To(() => blendShape, x => blendShape = x, 100, time)
                    .OnUpdate(() =>
                              Umbrella.SetBlendShapeWeight(0, blendShape));
                SoundPlayManager.PlayEffectSound(PartyEffectSounds.遮阳伞1);
            }

            // Runs as soon as the tween starts, not when it finishes.
            if (onClickCallback != null) onClickCallback();
        }

        public void SetClickCallback(Action callback)
        {
            onClickCallback = callback;
        }

        #endregion
    }
}
