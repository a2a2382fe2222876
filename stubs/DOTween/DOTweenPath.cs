// Plain stand-in for DOTween Pro's DOTweenPath component (DG.Tweening), written for this project.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    /// <summary>How a DOTweenPath orients its object.</summary>
    public enum OrientType
    {
        /// <summary>No orientation.</summary>
        None,
        /// <summary>Looks along the path (lookAhead).</summary>
        ToPath,
        /// <summary>Looks at lookAtTransform.</summary>
        LookAtTransform,
        /// <summary>Looks at lookAtPosition.</summary>
        LookAtPosition
    }

    /// <summary>Inspector mode of a DOTween Pro component; OnlyPath keeps a DOTweenPath as data (no tween).</summary>
    public enum DOTweenInspectorMode
    {
        /// <summary>Normal component: the path tween is created on Awake.</summary>
        Default,
        /// <summary>Information mode (same as Default here).</summary>
        InfoAndWaypointsOnly,
        /// <summary>Developer mode (same as Default here).</summary>
        Developer,
        /// <summary>Path data only: no tween is created.</summary>
        OnlyPath
    }

    /// <summary>
    /// A path drawn in the editor: waypoints (wps) and the settings of the path tween. Like DOTween Pro, on Awake
    /// it creates its DOPath/DOLocalPath tween on its own transform when it has waypoints (paused unless
    /// autoPlay); inspectorMode OnlyPath keeps it as plain path data. The fields are plain data a scene builder
    /// sets before Awake.
    /// </summary>
    public class DOTweenPath : MonoBehaviour
    {
        /// <summary>Delay before the path tween starts.</summary>
        public float delay;

        /// <summary>Duration of one loop (or speed when isSpeedBased).</summary>
        public float duration = 1f;

        /// <summary>Ease of the path tween.</summary>
        public Ease easeType = Ease.OutQuad;

        /// <summary>Number of loops (-1 = infinite).</summary>
        public int loops = 1;

        /// <summary>Id of the path tween (empty = none).</summary>
        public string id = "";

        /// <summary>Loop type.</summary>
        public LoopType loopType = LoopType.Restart;

        /// <summary>Orientation along the path.</summary>
        public OrientType orientType = OrientType.None;

        /// <summary>Look-at target for OrientType.LookAtTransform.</summary>
        public Transform lookAtTransform;

        /// <summary>Look-at position for OrientType.LookAtPosition.</summary>
        public Vector3 lookAtPosition;

        /// <summary>Look-ahead fraction for OrientType.ToPath.</summary>
        public float lookAhead = 0.01f;

        /// <summary>Whether the tween plays at once.</summary>
        public bool autoPlay = true;

        /// <summary>Whether the tween is killed when complete.</summary>
        public bool autoKill = true;

        /// <summary>Whether waypoints are relative to the start position.</summary>
        public bool relative;

        /// <summary>Whether waypoints are local positions.</summary>
        public bool isLocal;

        /// <summary>Whether the path closes back on its start.</summary>
        public bool isClosedPath;

        /// <summary>Samples per curved segment.</summary>
        public int pathResolution = 10;

        /// <summary>Orientation mode.</summary>
        public PathMode pathMode = PathMode.Full3D;

        /// <summary>Locked rotation axes.</summary>
        public AxisConstraint lockRotation = AxisConstraint.None;

        /// <summary>Whether duration is a speed.</summary>
        public bool isSpeedBased;

        /// <summary>Path interpolation.</summary>
        public PathType pathType = PathType.Linear;

        /// <summary>Inspector mode; OnlyPath creates no tween.</summary>
        public DOTweenInspectorMode inspectorMode = DOTweenInspectorMode.Default;

        /// <summary>The waypoints.</summary>
        public List<Vector3> wps = new List<Vector3>();

        /// <summary>Whether onStart is called.</summary>
        public bool hasOnStart;

        /// <summary>Whether onStepComplete is called.</summary>
        public bool hasOnStepComplete;

        /// <summary>Whether onComplete is called.</summary>
        public bool hasOnComplete;

        /// <summary>Called when the path tween starts.</summary>
        public UnityEvent onStart;

        /// <summary>Called after each loop.</summary>
        public UnityEvent onStepComplete;

        /// <summary>Called when the path tween completes.</summary>
        public UnityEvent onComplete;

        /// <summary>The path tween (null until Awake created it).</summary>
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

        /// <summary>The clone gets its own tween on its Awake, not the original's.</summary>
        protected internal override void OnCloned(Component source, System.Func<Object, Object> map)
        {
            base.OnCloned(source, map);
            tween = null;
        }

        /// <summary>The waypoints as an array (the path's start is the object's position when the tween starts).</summary>
        public Vector3[] GetDrawPoints()
        {
            return wps.ToArray();
        }

        /// <summary>The path tween.</summary>
        public Tween GetTween()
        {
            return tween;
        }

        /// <summary>Plays the path tween.</summary>
        public void DOPlay()
        {
            if (tween != null)
            {
                tween.Play();
            }
        }

        /// <summary>Plays the path tween forward.</summary>
        public void DOPlayForward()
        {
            DOPlay();
        }

        /// <summary>Pauses the path tween.</summary>
        public void DOPause()
        {
            if (tween != null)
            {
                tween.Pause();
            }
        }

        /// <summary>Toggles pause of the path tween.</summary>
        public void DOTogglePause()
        {
            if (tween != null)
            {
                tween.TogglePause();
            }
        }

        /// <summary>Rewinds the path tween.</summary>
        public void DORewind()
        {
            if (tween != null)
            {
                tween.Rewind();
            }
        }

        /// <summary>Restarts the path tween.</summary>
        public void DORestart(bool fromHere = false)
        {
            if (tween == null)
            {
                return;
            }
            tween.Restart();
        }

        /// <summary>Completes the path tween.</summary>
        public void DOComplete()
        {
            if (tween != null)
            {
                tween.Complete();
            }
        }

        /// <summary>Kills the path tween.</summary>
        public void DOKill()
        {
            if (tween != null)
            {
                tween.Kill();
            }
            tween = null;
        }
    }
}
