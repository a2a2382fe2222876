// Plain stand-in for DOTween Pro's DOTweenPath component (DG.Tweening), written for this project.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    /// <summary>How a DOTweenPath orients its object.</summary>
    public enum OrientType
    {
        None,
        ToPath,
        LookAtTransform,
        LookAtPosition
    }

    /// <summary>Inspector mode of a DOTween Pro component; OnlyPath keeps a DOTweenPath as data (no tween).</summary>
    public enum DOTweenInspectorMode
    {
        Default,
        InfoAndWaypointsOnly,
        Developer,
        OnlyPath
    }

    /// <summary>A path drawn in the editor: waypoints (wps) and the settings of the path tween.</summary>
    public class DOTweenPath : MonoBehaviour
    {
        public float delay;

        public float duration = 1f;

        public Ease easeType = Ease.OutQuad;

        public int loops = 1;

        public string id = "";

        public LoopType loopType = LoopType.Restart;

        public OrientType orientType = OrientType.None;

        public Transform lookAtTransform;

        public Vector3 lookAtPosition;

        public float lookAhead = 0.01f;

        public bool autoPlay = true;

        public bool autoKill = true;

        public bool relative;

        public bool isLocal;

        public bool isClosedPath;

        public int pathResolution = 10;

        public PathMode pathMode = PathMode.Full3D;

        public AxisConstraint lockRotation = AxisConstraint.None;

        public bool isSpeedBased;

        public PathType pathType = PathType.Linear;

        public DOTweenInspectorMode inspectorMode = DOTweenInspectorMode.Default;

        public List<Vector3> wps = new List<Vector3>();

        public bool hasOnStart;

        public bool hasOnStepComplete;

        public bool hasOnComplete;

        public UnityEvent onStart;

        public UnityEvent onStepComplete;

        public UnityEvent onComplete;

        public Tween tween;

        private void Awake()
        {
            if (wps == null || wps.Count < 1 || inspectorMode == DOTweenInspectorMode.OnlyPath)
            {
                return;
            }
            CreateTween();
        }

        private void CreateTween()
        {
            Vector3[] points = wps.ToArray();
            Tweener t = isLocal
                ? transform.DOLocalPath(points, duration, pathType, pathMode, pathResolution)
                : transform.DOPath(points, duration, pathType, pathMode, pathResolution);
            t.SetOptions(isClosedPath, AxisConstraint.None, lockRotation);
            switch (orientType)
            {
                case OrientType.ToPath:
                    t.SetLookAt(lookAhead);
                    break;
                case OrientType.LookAtTransform:
                    if (lookAtTransform != null)
                    {
                        t.SetLookAt(lookAtTransform);
                    }
                    break;
                case OrientType.LookAtPosition:
                    t.SetLookAt(lookAtPosition);
                    break;
            }
            t.SetDelay(delay).SetLoops(loops, loopType).SetAutoKill(autoKill).SetEase(easeType).SetRelative(relative)
                .SetSpeedBased(isSpeedBased);
            if (!string.IsNullOrEmpty(id))
            {
                t.SetId(id);
            }
            if (hasOnStart && onStart != null)
            {
                t.OnStart(() => onStart.Invoke());
            }
            if (hasOnStepComplete && onStepComplete != null)
            {
                t.OnStepComplete(() => onStepComplete.Invoke());
            }
            if (hasOnComplete && onComplete != null)
            {
                t.OnComplete(() => onComplete.Invoke());
            }
            if (!autoPlay)
            {
                t.Pause();
            }
            tween = t;
        }

        private void OnDestroy()
        {
            if (tween != null && tween.active)
            {
                tween.Kill();
            }
            tween = null;
        }

        protected internal override void OnCloned(Component source, System.Func<Object, Object> map)
        {
            base.OnCloned(source, map);
            tween = null;
        }
    }
}
