using System;
using DG.Tweening;
using UnityEngine;

namespace Party
{
    /// <summary>
    /// Hearts that fly from a character in the world to the heart target on the UI.
    /// </summary>
    public class PartyUIHeartManager : MonoBehaviour
    {
        public PartyUIHeartHeartObject HeartPrefab;
        public Transform HeartTarget;

        private Camera worldCamera;
        private Camera uiCamera;

        /// <summary>
        /// The cameras that see the world and the UI.
        /// </summary>
        public void SetCamera(Camera world, Camera ui)
        {
            worldCamera = world;
            uiCamera = ui;
        }

        /// <summary>
        /// Flies number hearts, 0.2 s apart and scaled, from the character to the target; landed
        /// runs as each arrives.
        /// </summary>
        public void AddHeart(Transform from, int number, Action landed, float scale = 1)
        {
            Vector3 _screen = worldCamera.WorldToScreenPoint(from.position);
            _screen.z = HeartTarget.position.z - uiCamera.transform.position.z;
            for (int i = 0; i < number; i++)
            {
                PartyUIHeartHeartObject _heart = Instantiate(HeartPrefab, transform);
                _heart.transform.position = uiCamera.ScreenToWorldPoint(_screen);
                _heart.transform.localScale = Vector3.one * scale;
                _heart.transform.DOMove(HeartTarget.position, 0.5f).SetDelay(i * 0.2f).OnComplete(() =>
                {
                    _heart.DestroyHeart(0);
                    SoundPlayManager.PlayEffectSound(PartyEffectSounds.爱心收集);
                    if (landed != null) landed();
                });
            }
        }
    }
}
