// Plain stand-in for uTools' tweeners (uTweener, uTweenPosition), written for this project.
using UnityEngine;
using UnityEngine.Events;

namespace uTools
{
    public enum LoopStyle
    {
        Once,
        Loop
    }

    /// <summary>Runs from 0 to 1 over duration after delay, then calls onFinished; Loop starts again.</summary>
    public abstract class uTweener : MonoBehaviour
    {
        public LoopStyle loopStyle = LoopStyle.Once;
        public UnityEvent onFinished = new UnityEvent();
        public float duration = 1f;
        public float delay;
        protected float time;

        private void Update()
        {
            time += Time.deltaTime;
            OnUpdate(duration > 0f ? Mathf.Clamp01((time - delay) / duration) : 1f);
            if (time - delay >= duration)
            {
                time = delay;
                enabled = loopStyle == LoopStyle.Loop;
                onFinished.Invoke();
            }
        }

        protected abstract void OnUpdate(float factor);
    }

    /// <summary>Moves its object from one world position to another.</summary>
    public class uTweenPosition : uTweener
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor)
        {
            transform.position = Vector3.Lerp(from, to, factor);
        }

        /// <summary>Starts the object's tween, adding it when the object has none.</summary>
        public static uTweenPosition Begin(GameObject go, Vector3 from, Vector3 to, float duration, float delay)
        {
            uTweenPosition tween = go.GetComponent<uTweenPosition>();
            if (tween == null)
            {
                tween = go.AddComponent<uTweenPosition>();
            }
            tween.from = from;
            tween.to = to;
            tween.duration = duration;
            tween.delay = delay;
            tween.time = 0f;
            tween.enabled = true;
            return tween;
        }
    }
}
