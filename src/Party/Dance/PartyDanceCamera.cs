/*
 * Moves and turns the dance camera with DOTween tweens when asked, and tweens it back over 0.5
 * seconds to the pose it had at Start.
 */
using DG.Tweening;
using UnityEngine;

namespace Party.Dance
{
    ///<summary>
    ///管理跳舞攝影機
    ///</summary>
    public class PartyDanceCamera : MonoBehaviour
    {
        public Camera DanceCamera;

        /// <summary>
        /// World position and Euler angles captured in Start; SwitchCameraToOriginal tweens back to
        /// these.
        /// </summary>
        private Vector3 originalPosition;
        private Vector3 originalRotation;

        void Start()
        {
            originalPosition = DanceCamera.transform.position;
            originalRotation = DanceCamera.transform.eulerAngles;
        }

        void Update()
        {

        }

        public void SwitchPosition(Vector3 targetPosition, float time)
        {
            DanceCamera.transform.DOMove(targetPosition, time);
        }

        public void SwitchRotation(Vector3 targetRotation, float time)
        {
            DanceCamera.transform.DORotate(targetRotation, time);
        }

        public void SwitchCameraToOriginal()
        {
            DanceCamera.transform.DOMove(originalPosition, 0.5f);
            DanceCamera.transform.DORotate(originalRotation, 0.5f);
        }
    }
}
