/*
 * Animates the guide finger in one of four modes: a tap, a one-shot drag that DOTween repeats, a
 * looping uTools drag, or a loop along a multi-point path. Each mode first kills the stored
 * DOTween tweener and calls DOKill on the stored uTools tweener. It then sets the animator trigger
 * and the finger's start position.
 */
using DG.Tweening;
using System.Collections.Generic;
using uTools;
using UnityEngine;
using UnityEngine.Events;

namespace Party
{
    public class PartyGuideFinger : MonoBehaviour
    {
        public Animator FingerAnimator;

        private Tweener fingerTweener;

        private uTweener fingerUTweener;

        private int tweenPathIndex;

        private float tweenPathLength;

        void Start()
        {

        }

        void Update()
        {

        }

        public void GuideDrag(Vector3 fromPosition, Vector3 toPosition)
        {
            if (fingerTweener != null)
            {
                fingerTweener.Kill();
            }
            if (fingerUTweener != null)
            {
                fingerUTweener.DOKill();
            }
            FingerAnimator.SetTrigger("drag");
            transform.position = fromPosition;
            fingerTweener = transform.DOMove(toPosition, 1);
            fingerTweener.OnComplete(() =>
            {
                // Restarting with a 0.5 s delay when the move completes makes the one-second move
                // repeat from the start.
                fingerTweener.Restart(true, 0.5f);
            });
        }

        public void GuideDanceDrag(Vector3 fromPosition, Vector3 toPosition)
        {
            if (fingerTweener != null)
            {
                fingerTweener.Kill();
            }
            if (fingerUTweener != null)
            {
                fingerUTweener.DOKill();
            }
            FingerAnimator.SetTrigger("drag");
            transform.position = fromPosition;
            fingerUTweener = uTweenPosition.Begin(gameObject, fromPosition, toPosition, 1, 0.5f);
            fingerUTweener.loopStyle = LoopStyle.Loop;
        }

        public void GuideDanceCircleDrag(List<Vector3> path)
        {
            if (fingerTweener != null)
            {
                fingerTweener.Kill();
            }
            if (fingerUTweener != null)
            {
                fingerUTweener.DOKill();
            }
            FingerAnimator.SetTrigger("drag");
            transform.position = path[0];
            // Five seconds is the time for one full pass along the path.
            TweenPath(path, 5);
        }

        public void GuideClick(Vector3 position)
        {
            if (fingerTweener != null)
            {
                fingerTweener.Kill();
            }
            if (fingerUTweener != null)
            {
                fingerUTweener.DOKill();
            }
            FingerAnimator.SetTrigger("click");
            // A tap guide has no tween; only the animator trigger runs at the given position.
            transform.position = position;
        }

        /// <summary>
        /// Sums the segment lengths so that each segment's duration can be its share of the total
        /// time. The path needs at least two points.
        /// </summary>
        private void TweenPath(List<Vector3> path, float time)
        {
            tweenPathLength = 0;
            for (int i = 0; i < path.Count - 1; i++)
            {
                tweenPathLength += Vector3.Distance(path[i], path[i + 1]);
            }

            tweenPathIndex = 0;
            TweenToNextPosition(path, time);

        }

        private void TweenToNextPosition(List<Vector3> path, float time)
        {
            // Each segment's duration is time × segment length / total length, so segments of
            // length 1 and 3 in a 5 s pass take 1.25 s and 3.75 s.
            fingerUTweener = uTweenPosition.Begin(gameObject, path[tweenPathIndex], path[tweenPathIndex + 1], time / tweenPathLength * Vector3.Distance(path[tweenPathIndex], path[tweenPathIndex + 1]), 0f);
            // A fresh UnityEvent leaves only this step's listener attached, so finishing one
            // segment starts exactly one next step.
            fingerUTweener.onFinished = new UnityEvent();
            fingerUTweener.onFinished.AddListener(() =>
            {
                tweenPathIndex++;
                // After the last segment the index wraps to 0, so the finger jumps back to path[0]
                // and the chain of steps never ends on its own.
                if (tweenPathIndex == path.Count - 1)
                {
                    tweenPathIndex = 0;
                }
                TweenToNextPosition(path, time);
            });
        }
    }
}
