// Plain stand-in for part of DOTween (DG.Tweening), written for this project: sequences.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>A timeline of tweens, intervals and callbacks (DOTween.Sequence()).</summary>
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public Tween tween;
            public TweenCallback callback;
            public double start;
            public double length;
            public bool fired;

            public double End => start + length;
        }

        private readonly List<Item> items = new List<Item>();
        private double lastInsertTime;

        internal Sequence() => easeType = Ease.Linear;

        /// <summary>
        /// A rejected addition (inactive or locked sequence, null, inactive or already nested
        /// tween, or the sequence itself) returns here without any message, while DOTween logs an
        /// error for these cases, such as adding to a sequence that has already started.
        /// </summary>
        private bool CanChange(Tween t)
        {
            if (!active || creationLocked)
            {
                return false;
            }
            if (t == null || !t.active || t.isSequenced || t == this)
            {
                return false;
            }
            return true;
        }

        private void Adopt(Tween t)
        {
            t.isSequenced = true;
            t.sequenceParent = this;
            t.autoKill = false;
            t.isPlaying = true;
            if (t.loops < 0)
            {
                t.loops = 1;
            }
            TweenManager.Remove(t);
        }

        private void UpdateDuration()
        {
            double d = 0;
            foreach (Item it in items)
            {
                d = Math.Max(d, it.End);
            }
            duration = (float)d;
        }

        internal void DoInsert(double at, Tween t)
        {
            if (!CanChange(t))
            {
                return;
            }
            double startAt = at + t.delay;
            t.delay = 0;
            t.elapsedDelay = 0;
            t.delayComplete = true;
            Adopt(t);
            lastInsertTime = at;
            items.Add(new Item { tween = t, start = startAt, length = t.TotalDuration });
            UpdateDuration();
        }

        internal void DoAppend(Tween t) => DoInsert(duration, t);

        internal void DoAppendInterval(float interval)
        {
            if (!active || creationLocked)
            {
                return;
            }
            lastInsertTime = duration;
            duration += Math.Max(0f, interval);
        }

        internal void DoInsertCallback(double at, TweenCallback callback)
        {
            if (!active || creationLocked || callback == null)
            {
                return;
            }
            lastInsertTime = at;
            items.Add(new Item { callback = callback, start = at, length = 0 });
            UpdateDuration();
        }

        internal void DoAppendCallback(TweenCallback callback) => DoInsertCallback(duration, callback);

        /// <summary>
        /// Startup does nothing in this stub, while DOTween's sequence startup also sorts the
        /// nested items by start time; RenderSpan here walks the items in the order they were
        /// added.
        /// </summary>
        internal override void Startup()
        {
        }

        internal override bool IsTargetDestroyed()
        {
            if (base.IsTargetDestroyed())
            {
                return true;
            }
            foreach (Item it in items)
            {
                if (it.tween != null && it.tween.active && it.tween.startupDone && !it.tween.isComplete
                    && it.tween.IsTargetDestroyed())
                {
                    return true;
                }
            }
            return false;
        }

        private double TimeAt(double fraction) => EaseAt(fraction) * duration;

        internal override void Render(int loopIndex, double fraction, int prevLoopIndex, double prevFraction,
            bool wasRendered, bool withCallbacks, bool internalCallbacks)
        {
            bool yoyo = loopType == LoopType.Yoyo;
            if (!wasRendered)
            {
                prevLoopIndex = 0;
                prevFraction = 0;
                ResetCallbacks();
            }
            if (loopIndex < prevLoopIndex || (loopIndex == prevLoopIndex && IsBefore(loopIndex, fraction, prevFraction)))
            {
                // Going back in time (Goto): rewind everything, then play silently to the new place.
                RewindChildren();
                ResetCallbacks();
                for (int l = 0; l < loopIndex; l++)
                {
                    PlayLoopSpan(l, 0, 1, false, false);
                }
                PlayLoopSpan(loopIndex, 0, ForwardFraction(loopIndex, fraction), false, false);
                return;
            }
            if (loopIndex == prevLoopIndex)
            {
                PlayLoopSpan(loopIndex, ForwardFraction(loopIndex, prevFraction), ForwardFraction(loopIndex, fraction),
                    withCallbacks, internalCallbacks);
                return;
            }
            // Finish the previous loop, run whole loops in between, then the new loop up to its place.
            PlayLoopSpan(prevLoopIndex, ForwardFraction(prevLoopIndex, prevFraction), 1, withCallbacks, internalCallbacks);
            for (int l = prevLoopIndex + 1; l <= loopIndex; l++)
            {
                if (!active)
                {
                    return;
                }
                ResetCallbacks();
                if (!yoyo)
                {
                    RewindChildren();
                }
                double to = l == loopIndex ? ForwardFraction(l, fraction) : 1;
                PlayLoopSpan(l, 0, to, withCallbacks, internalCallbacks);
            }
        }

        /// <summary>Fraction of the loop's own progress (0 at the loop's start, 1 at its end).</summary>
        private double ForwardFraction(int loopIndex, double renderedFraction)
        {
            bool backward = loopType == LoopType.Yoyo && (loopIndex & 1) == 1;
            return backward ? 1.0 - renderedFraction : renderedFraction;
        }

        private bool IsBefore(int loopIndex, double fraction, double prevFraction)
        {
            return ForwardFraction(loopIndex, fraction) < ForwardFraction(loopIndex, prevFraction) - 1e-12;
        }

        /// <summary>Plays loop l from progress a to progress b (0..1 of the loop, a &lt;= b).</summary>
        private void PlayLoopSpan(int l, double a, double b, bool withCallbacks, bool internalCallbacks)
        {
            bool backward = loopType == LoopType.Yoyo && (l & 1) == 1;
            double fromT = TimeAt(backward ? 1.0 - a : a);
            double toT = TimeAt(backward ? 1.0 - b : b);
            RenderSpan(fromT, toT, withCallbacks, internalCallbacks);
        }

        private void RenderSpan(double fromT, double toT, bool withCallbacks, bool internalCallbacks)
        {
            const double eps = 1e-7;
            if (toT >= fromT)
            {
                for (int i = 0; i < items.Count && active; i++)
                {
                    Item it = items[i];
                    if (it.start > toT + eps)
                    {
                        continue;
                    }
                    if (it.callback != null)
                    {
                        if (!it.fired)
                        {
                            it.fired = true;
                            if (withCallbacks && internalCallbacks)
                            {
                                Fire(it.callback);
                            }
                        }
                        continue;
                    }
                    double local = Math.Min(toT - it.start, it.length);
                    GotoChild(it, Math.Max(0, local), withCallbacks);
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0 && active; i--)
                {
                    Item it = items[i];
                    if (it.callback != null)
                    {
                        if (!it.fired && it.start >= toT - eps && it.start <= fromT + eps)
                        {
                            it.fired = true;
                            if (withCallbacks && internalCallbacks)
                            {
                                Fire(it.callback);
                            }
                        }
                        continue;
                    }
                    if (!it.tween.startupDone || it.start > fromT + eps)
                    {
                        continue;
                    }
                    double local = Math.Max(0, Math.Min(toT - it.start, it.length));
                    GotoChild(it, local, withCallbacks);
                }
            }
        }

        private void GotoChild(Item it, double local, bool withCallbacks)
        {
            Tween t = it.tween;
            if (!t.active)
            {
                return;
            }
            if (t.startupDone && t.rendered && Math.Abs(t.position - local) < 1e-9 && (t.isComplete || local < it.length))
            {
                return;
            }
            if (t.IsTargetDestroyed())
            {
                // Safe mode: a nested tween whose target is gone kills the whole sequence.
                DoKill(false);
                return;
            }
            t.GoTo(local, withCallbacks, true, true);
        }

        private void RewindChildren()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                Item it = items[i];
                if (it.tween != null && it.tween.active && it.tween.startupDone)
                {
                    it.tween.DoRewind(false);
                    it.tween.isPlaying = true;
                }
            }
        }

        private void ResetCallbacks()
        {
            foreach (Item it in items)
            {
                it.fired = false;
            }
        }

        internal override void RenderRewind(int prevLoop, double prevFraction)
        {
            RewindChildren();
            ResetCallbacks();
        }

        internal override void DoKill(bool fireOnKill)
        {
            if (!active)
            {
                return;
            }
            base.DoKill(fireOnKill);
            foreach (Item it in items)
            {
                if (it.tween != null)
                {
                    it.tween.DoKill(fireOnKill);
                }
            }
        }
    }
}
