/*
 * Turns one TouchScript transform gesture into either drag or rotate events for subscribers. Both
 * handler sets subscribe to the same three gesture events in OnEnable and are removed in
 * OnDisable. currentGesture acts as a lock: whichever start handler sees the right touch count
 * first (one finger for drag, two for rotate) owns the gesture until its completion returns it to
 * Null.
 */
using System;
using UnityEngine;
using TouchScript.Gestures;


namespace Party
{
    public class PartyInputManager : MonoBehaviour
    {
        public ScreenTransformGesture DragGesture;

        public event Action<Vector2> onDrag;
        public event Action<Vector2> onDragStart;
        public event Action<Vector2, float> onDragEnd;

        public event Action<float> onRotate;
        public event Action<float> onRotateStart;
        public event Action<float> onRotateEnd;

        /// <summary>
        /// Latest normalized screen-space movement and the frame time of that event, passed
        /// together to onDragEnd.
        /// </summary>
        private Vector2 deltaMove;
        private float deltaMoveTime;
        /// <summary>
        /// Null when idle; set by a start handler and reset only by the matching end handler.
        /// </summary>
        private GestureEnum currentGesture;

        // Use this for initialization
        void Start()
        {
            // Multi-touch must be on for the two-finger check in RotateStart to succeed.
            Input.multiTouchEnabled = true;
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnEnable()
        {
            DragGesture.TransformStarted += DragStart;
            DragGesture.Transformed += Draging;
            DragGesture.TransformCompleted += DragEnd;

            DragGesture.TransformStarted += RotateStart;
            DragGesture.Transformed += Rotate;
            DragGesture.TransformCompleted += RotateEnd;
        }

        void OnDisable()
        {
            DragGesture.TransformStarted -= DragStart;
            DragGesture.Transformed -= Draging;
            DragGesture.TransformCompleted -= DragEnd;

            DragGesture.TransformStarted -= RotateStart;
            DragGesture.Transformed -= Rotate;
            DragGesture.TransformCompleted -= RotateEnd;
        }

        private void DragStart(object sender, EventArgs e)
        {
            // deltaMove is refreshed even when the drag is refused, for example on a two-finger
            // start.
            deltaMove = (DragGesture.NormalizedScreenPosition - DragGesture.PreviousNormalizedScreenPosition);
            if (currentGesture == GestureEnum.Null && Input.touchCount == 1)
            {
                currentGesture = GestureEnum.Drag;
                if (onDragStart != null)
                {
                    onDragStart(deltaMove);
                }
            }
        }

        private void Draging(object sender, EventArgs e)
        {
            if (currentGesture == GestureEnum.Drag)
            {
                deltaMove = (DragGesture.NormalizedScreenPosition - DragGesture.PreviousNormalizedScreenPosition);
                deltaMoveTime = Time.deltaTime;

                if (onDrag != null)
                {
                    onDrag(deltaMove);
                }
            }
        }

        private void DragEnd(object sender, EventArgs e)
        {
            if (currentGesture == GestureEnum.Drag)
            {
                currentGesture = GestureEnum.Null;
                if (onDragEnd != null)
                {
                    onDragEnd(deltaMove, deltaMoveTime);
                }
            }
        }

        private void RotateStart(object sender, EventArgs e)
        {
            // Needs exactly two touches and no drag in progress; otherwise the whole gesture is
            // ignored for rotation.
            if (currentGesture == GestureEnum.Null && Input.touchCount == 2)
            {
                currentGesture = GestureEnum.Rotation;
                if (onRotateStart != null)
                {
                    // DeltaRotation is passed as the gesture reports it, with no accumulation
                    // here.
                    onRotateStart(DragGesture.DeltaRotation);
                }
            }
        }

        private void Rotate(object sender, EventArgs e)
        {
            if (currentGesture == GestureEnum.Rotation)
            {
                if (onRotate != null)
                {
                    onRotate(DragGesture.DeltaRotation);
                }
            }
        }

        private void RotateEnd(object sender, EventArgs e)
        {
            if (currentGesture == GestureEnum.Rotation)
            {
                currentGesture = GestureEnum.Null;
                if (onRotateEnd != null)
                {
                    onRotateEnd(DragGesture.DeltaRotation);
                }
            }
        }
    }
}
