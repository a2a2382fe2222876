using System;
using DG.Tweening;
using UnityEngine;

namespace Party
{
    /// <summary>
    /// The party camera: a rig on the ground that the finger pans (with inertia) and turns, with
    /// the camera as its child looking down at it. Focusing a building moves the camera to the
    /// building's view and back; the rig can follow a target.
    /// </summary>
    public class PartyCameraController : Singleton<PartyCameraController>
    {
        public Camera MainCamera;
        /// <summary>
        /// The distance from the camera to the ground it looks at, wherever the camera is.
        /// </summary>
        public float CameraDistance
        {
            get { return MainCamera.transform.position.y / -MainCamera.transform.forward.y; }
        }
        /// <summary>
        /// Where the rig stands once the party has started.
        /// </summary>
        public Transform StartPosition;
        /// <summary>
        /// Ground units a drag across the whole screen pans.
        /// </summary>
        public float MoveSpeed = 20;
        /// <summary>
        /// The corners of the ground the rig may pan over.
        /// </summary>
        public Vector3 MinPosition;
        public Vector3 MaxPosition;
        /// <summary>
        /// How fast the inertia dies down, per second.
        /// </summary>
        public float Damping = 3;

        private Vector3 cameraLocalPosition;
        private Vector3 cameraLocalAngles;
        private float normalFieldOfView;
        private Vector2 inertia;
        private Transform followTarget;
        private Action rotatingCallback;

        void Awake()
        {
            cameraLocalPosition = MainCamera.transform.localPosition;
            cameraLocalAngles = MainCamera.transform.localEulerAngles;
            normalFieldOfView = MainCamera.fieldOfView;
        }

        void Update()
        {
            if (inertia != Vector2.zero)
            {
                Pan(inertia * Time.deltaTime);
                inertia = Vector2.Lerp(inertia, Vector2.zero, Damping * Time.deltaTime);
                if (inertia.magnitude < 0.01f)
                {
                    inertia = Vector2.zero;
                }
            }
        }

        void LateUpdate()
        {
            if (followTarget != null)
            {
                Vector3 _position = followTarget.position;
                _position.y = transform.position.y;
                transform.position = Vector3.Lerp(transform.position, _position, 5 * Time.deltaTime);
            }
        }

        public void TweenCameraToStartPosition(Action done)
        {
            transform.DOMove(StartPosition.position, 1);
            transform.DORotate(StartPosition.eulerAngles, 1).OnComplete(() => Done(done));
        }

        /// <summary>
        /// Pans against the finger; delta is in screen widths and heights.
        /// </summary>
        public void MoveCamera(Vector2 delta)
        {
            inertia = Vector2.zero;
            Pan(delta);
        }

        /// <summary>
        /// Lets the rig glide on at the finger's last speed.
        /// </summary>
        public void MoveCameraInertance(Vector2 delta, float deltaTime)
        {
            inertia = deltaTime > 0 ? delta / deltaTime : Vector2.zero;
        }

        public void DragCharacterAndMoveCamera(Vector2 delta)
        {
            Pan(delta);
        }

        public void RotateCamera(float delta)
        {
            transform.Rotate(0, delta, 0);
            if (rotatingCallback != null) rotatingCallback();
        }

        /// <summary>
        /// Called each time the camera turns.
        /// </summary>
        public void SetRotatingCallback(Action callback)
        {
            rotatingCallback = callback;
        }

        private void Pan(Vector2 delta)
        {
            Vector3 _position = transform.position - (transform.right * delta.x + transform.forward * delta.y) * MoveSpeed;
            transform.position = Vector3.Max(MinPosition, Vector3.Min(MaxPosition, _position));
        }

        /// <summary>
        /// Moves the camera to a building's view, looking at lookAt.
        /// </summary>
        public void TweenCameraToTargetPosition(Transform target, Vector3 lookAt, Action done = null)
        {
            inertia = Vector2.zero;
            MainCamera.transform.DOKill();
            MainCamera.transform.DOMove(target.position, 1);
            MainCamera.transform.DORotate(Quaternion.LookRotation(lookAt - target.position).eulerAngles, 1).OnComplete(() => Done(done));
        }

        /// <summary>
        /// Moves the camera back to its place on the rig.
        /// </summary>
        public void TweenCameraToNormalFromPartyBuilding(Action done)
        {
            MainCamera.transform.DOKill();
            MainCamera.transform.DOLocalMove(cameraLocalPosition, 1);
            MainCamera.transform.DOLocalRotate(cameraLocalAngles, 1).OnComplete(() => Done(done));
        }

        public void TweenCameraFOVToNormal()
        {
            DOTween.To(() => MainCamera.fieldOfView, x => MainCamera.fieldOfView = x, normalFieldOfView, 1);
        }

        public void SetFollowTarget(Transform target)
        {
            inertia = Vector2.zero;
            followTarget = target;
        }

        public void StopFollowTarget()
        {
            followTarget = null;
        }

        private static void Done(Action done)
        {
            if (done != null) done();
        }
    }
}
