// Plain stand-in for part of DOTween (DG.Tweening), written for this project: path tweens (DOPath, DOLocalPath).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Moves a Transform along waypoints at constant speed.</summary>
    internal sealed class PathTweener : Tweener
    {
        private enum LookMode
        {
            None,
            Ahead,
            Position,
            Transform
        }

        private readonly Transform transform;
        private readonly Vector3[] waypoints;
        private readonly PathType pathType;
        private readonly PathMode pathMode;
        private readonly int resolution;
        private readonly bool isLocal;
        internal bool closePath;
        internal AxisConstraint lockPosition;
        internal AxisConstraint lockRotation;

        private LookMode lookMode;
        private float lookAhead;
        private Vector3 lookPosition;
        private Transform lookTransform;
        private Vector3? lookForward;
        private Vector3? lookUp;

        private Vector3[] fullPath;
        private readonly List<Vector3> samples = new List<Vector3>();
        private readonly List<double> sampleDistances = new List<double>();
        private double[] waypointDistances;
        private double totalLength;
        private int currentWaypoint = -1;
        private Vector3 startPosition;

        public PathTweener(Transform transform, Vector3[] waypoints, float duration, PathType pathType, PathMode pathMode,
            int resolution, bool isLocal)
        {
            this.transform = transform;
            this.waypoints = waypoints == null ? new Vector3[0] : (Vector3[])waypoints.Clone();
            this.duration = duration;
            this.pathType = pathType;
            this.pathMode = pathMode;
            this.resolution = Math.Max(1, resolution);
            this.isLocal = isLocal;
        }

        internal void SetLookAhead(float ahead, Vector3? forward, Vector3? up)
        {
            lookMode = LookMode.Ahead;
            lookAhead = Math.Max(0.0001f, ahead);
            lookForward = forward;
            lookUp = up;
        }

        internal void SetLookPosition(Vector3 position, Vector3? forward, Vector3? up)
        {
            lookMode = LookMode.Position;
            lookPosition = position;
            lookForward = forward;
            lookUp = up;
        }

        internal void SetLookTransform(Transform t, Vector3? forward, Vector3? up)
        {
            lookMode = LookMode.Transform;
            lookTransform = t;
            lookForward = forward;
            lookUp = up;
        }

        private Vector3 CurrentPosition
        {
            get => isLocal ? transform.localPosition : transform.position;
            set
            {
                if (isLocal)
                {
                    transform.localPosition = value;
                }
                else
                {
                    transform.position = value;
                }
            }
        }

        internal override void Startup()
        {
            startPosition = CurrentPosition;
            List<Vector3> pts = new List<Vector3>();
            pts.Add(startPosition);
            for (int i = 0; i < waypoints.Length; i++)
            {
                pts.Add(isRelative ? startPosition + waypoints[i] : waypoints[i]);
            }
            if (closePath && pts.Count > 1)
            {
                pts.Add(startPosition);
            }
            fullPath = pts.ToArray();
            BuildSamples();
            if (isSpeedBased)
            {
                float speed = duration;
                duration = speed > 0f ? (float)(totalLength / speed) : 0f;
                isSpeedBased = false;
            }
        }

        private void BuildSamples()
        {
            samples.Clear();
            sampleDistances.Clear();
            waypointDistances = new double[fullPath.Length];
            samples.Add(fullPath[0]);
            sampleDistances.Add(0);
            double dist = 0;
            int perSegment = pathType == PathType.Linear ? 1 : Math.Max(4, resolution * 4);
            for (int seg = 0; seg + 1 < fullPath.Length; seg++)
            {
                Vector3 prev = fullPath[seg];
                for (int k = 1; k <= perSegment; k++)
                {
                    Vector3 p = k == perSegment ? fullPath[seg + 1] : SegmentPoint(seg, (float)k / perSegment);
                    dist += Vector3.Distance(prev, p);
                    samples.Add(p);
                    sampleDistances.Add(dist);
                    prev = p;
                }
                waypointDistances[seg + 1] = dist;
            }
            totalLength = dist;
        }

        private Vector3 ControlPoint(int index)
        {
            int n = fullPath.Length;
            if (closePath && n > 2)
            {
                // The last point repeats the first, so wrap over the n - 1 distinct points.
                int m = n - 1;
                return fullPath[((index % m) + m) % m];
            }
            if (index < 0)
            {
                return fullPath[0];
            }
            if (index >= n)
            {
                return fullPath[n - 1];
            }
            return fullPath[index];
        }

        private Vector3 SegmentPoint(int seg, float t)
        {
            Vector3 p0 = ControlPoint(seg - 1);
            Vector3 p1 = fullPath[seg];
            Vector3 p2 = fullPath[seg + 1];
            Vector3 p3 = ControlPoint(seg + 2);
            float t2 = t * t;
            float t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2
                + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }

        private Vector3 PointAtDistance(double d)
        {
            if (samples.Count == 1 || totalLength <= 0)
            {
                return samples[samples.Count - 1];
            }
            if (d <= 0)
            {
                return samples[0];
            }
            if (d >= totalLength)
            {
                return samples[samples.Count - 1];
            }
            int lo = 0;
            int hi = sampleDistances.Count - 1;
            while (hi - lo > 1)
            {
                int mid = (lo + hi) / 2;
                if (sampleDistances[mid] <= d)
                {
                    lo = mid;
                }
                else
                {
                    hi = mid;
                }
            }
            double span = sampleDistances[hi] - sampleDistances[lo];
            double f = span > 0 ? (d - sampleDistances[lo]) / span : 0;
            return Vector3Ops.Instance.Lerp(samples[lo], samples[hi], f);
        }

        private int WaypointAt(double d)
        {
            int index = 0;
            for (int i = 1; i < waypointDistances.Length; i++)
            {
                if (waypointDistances[i] <= d + 1e-4)
                {
                    index = i;
                }
            }
            return index;
        }

        internal override void RenderRewind(int prevLoop, double prevFraction)
        {
            currentWaypoint = -1;
            Apply(0, 0, false);
        }

        internal override void Apply(double fraction, int increment, bool withCallbacks)
        {
            double e = EaseAt(fraction);
            double d = Math.Max(0.0, Math.Min(1.0, e)) * totalLength;
            Vector3 pos = PointAtDistance(d);
            if (increment != 0)
            {
                pos += (fullPath[fullPath.Length - 1] - fullPath[0]) * increment;
            }
            Vector3 before = CurrentPosition;
            Vector3 written = pos;
            if ((lockPosition & AxisConstraint.X) != 0)
            {
                written.x = before.x;
            }
            if ((lockPosition & AxisConstraint.Y) != 0)
            {
                written.y = before.y;
            }
            if ((lockPosition & AxisConstraint.Z) != 0)
            {
                written.z = before.z;
            }
            CurrentPosition = written;
            Orient(pos, d);

            int wp = WaypointAt(d);
            if (wp != currentWaypoint)
            {
                currentWaypoint = wp;
                if (withCallbacks && onWaypointChange != null)
                {
                    Fire(onWaypointChange, wp);
                }
            }
        }

        private void Orient(Vector3 pos, double d)
        {
            if (lookMode == LookMode.None || pathMode == PathMode.Ignore)
            {
                return;
            }
            Vector3 dir;
            switch (lookMode)
            {
                case LookMode.Ahead:
                {
                    double ahead = lookAhead * totalLength;
                    double target = d + ahead;
                    if (closePath && target > totalLength)
                    {
                        target -= totalLength;
                    }
                    if (target <= totalLength)
                    {
                        dir = PointAtDistance(target) - pos;
                    }
                    else
                    {
                        dir = pos - PointAtDistance(Math.Max(0, d - ahead));
                    }
                    if (dir.sqrMagnitude < 1e-10f)
                    {
                        dir = pos - PointAtDistance(Math.Max(0, d - ahead));
                    }
                    break;
                }
                case LookMode.Position:
                    dir = lookPosition - pos;
                    break;
                default:
                    if (lookTransform == null)
                    {
                        return;
                    }
                    Vector3 p = lookTransform.position;
                    if (isLocal && transform.parent != null)
                    {
                        p = transform.parent.InverseTransformPoint(p);
                    }
                    dir = p - pos;
                    break;
            }
            if (dir.sqrMagnitude < 1e-10f)
            {
                return;
            }
            Vector3 up = lookUp ?? Vector3.up;
            Quaternion rot;
            if (pathMode == PathMode.Sidescroller2D)
            {
                float angle = (float)(Math.Atan2(dir.y, dir.x) * 180.0 / Math.PI);
                rot = Quaternion.Euler(0f, 0f, angle);
            }
            else
            {
                if (pathMode == PathMode.TopDown2D)
                {
                    dir.y = 0f;
                    if (dir.sqrMagnitude < 1e-10f)
                    {
                        return;
                    }
                }
                rot = Quaternion.LookRotation(dir, up);
                if (lookForward.HasValue && lookForward.Value.sqrMagnitude > 0f)
                {
                    rot = rot * Quaternion.Inverse(Quaternion.LookRotation(lookForward.Value, up));
                }
            }
            if (lockRotation != AxisConstraint.None)
            {
                Vector3 cur = isLocal ? transform.localEulerAngles : transform.eulerAngles;
                Vector3 e = rot.eulerAngles;
                if ((lockRotation & AxisConstraint.X) != 0)
                {
                    e.x = cur.x;
                }
                if ((lockRotation & AxisConstraint.Y) != 0)
                {
                    e.y = cur.y;
                }
                if ((lockRotation & AxisConstraint.Z) != 0)
                {
                    e.z = cur.z;
                }
                rot = Quaternion.Euler(e);
            }
            if (isLocal)
            {
                transform.localRotation = rot;
            }
            else
            {
                transform.rotation = rot;
            }
        }
    }
}
