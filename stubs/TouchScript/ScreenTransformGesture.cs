// Plain stand-in for TouchScript's ScreenTransformGesture, written for this project. It watches
// every finger on the screen, as a gesture on a fullscreen layer: one finger moves, two turn.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>
    /// Raises TransformStarted when the fingers first move, Transformed on each move, and
    /// TransformCompleted when the last finger lifts.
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
            Vector2 position = new Vector2(sum.x / count / Screen.width, sum.y / count / Screen.height);
            bool same = count == fingers;
            PreviousNormalizedScreenPosition = same ? NormalizedScreenPosition : position;
            DeltaRotation = same ? ((turn - angle) % 360f + 540f) % 360f - 180f : 0f;
            NormalizedScreenPosition = position;
            angle = turn;
            fingers = count;
            if (position == PreviousNormalizedScreenPosition && DeltaRotation == 0f)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Raise(TransformStarted);
            }
            Raise(Transformed);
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
