// Plain stand-in for TouchScript's ScreenTransformGesture, written for this project. It watches
// every finger on the screen, as a gesture on a fullscreen layer: one finger moves, two turn. As
// TouchScript's, it begins past a threshold and handles the fingers before the event system does
// when its object was made first.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>
    /// Raises TransformStarted once the fingers moved 20 pixels or turned 5 degrees, Transformed on
    /// each move after, and TransformCompleted when the last finger lifts.
    /// </summary>
    public class ScreenTransformGesture : MonoBehaviour
    {
        public event EventHandler<EventArgs> TransformStarted;
        public event EventHandler<EventArgs> Transformed;
        public event EventHandler<EventArgs> TransformCompleted;

        /// <summary>The fingers' centre in screen widths and heights.</summary>
        public Vector2 NormalizedScreenPosition { get; private set; }
        public Vector2 PreviousNormalizedScreenPosition { get; private set; }
        /// <summary>Degrees the two fingers turned this frame, counterclockwise.</summary>
        public float DeltaRotation { get; private set; }

        private int fingers;
        private float angle;
        private bool started;
        private Vector2 pressCentre;
        private float turned;

        private void Update()
        {
            Vector2 sum = Vector2.zero;
            Vector2 first = Vector2.zero;
            int count = 0;
            float turn = 0f;
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Ended)
                {
                    continue;
                }
                if (count == 0)
                {
                    first = touch.position;
                }
                else if (count == 1)
                {
                    turn = Mathf.Atan2(touch.position.y - first.y, touch.position.x - first.x) * Mathf.Rad2Deg;
                }
                sum += touch.position;
                count++;
            }
            if (count == 0)
            {
                fingers = 0;
                if (started)
                {
                    started = false;
                    Raise(TransformCompleted);
                }
                return;
            }
            Vector2 centre = sum / count;
            Vector2 position = new Vector2(centre.x / Screen.width, centre.y / Screen.height);
            bool same = count == fingers;
            if (!same)
            {
                pressCentre = centre;
                turned = 0f;
            }
            PreviousNormalizedScreenPosition = same ? NormalizedScreenPosition : position;
            DeltaRotation = same ? ((turn - angle) % 360f + 540f) % 360f - 180f : 0f;
            turned += DeltaRotation;
            NormalizedScreenPosition = position;
            angle = turn;
            fingers = count;
            if (!started && (centre - pressCentre).magnitude < 20f && Mathf.Abs(turned) < 5f)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Raise(TransformStarted);
            }
            if (position != PreviousNormalizedScreenPosition || DeltaRotation != 0f)
            {
                Raise(Transformed);
            }
        }

        private void Raise(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
