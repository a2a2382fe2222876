// Plain stand-in for part of DOTween (DG.Tweening), written for this project: the tween base classes.
using System;

namespace DG.Tweening
{
    /// <summary>Something that animates over time: a Tweener (one value) or a Sequence (a timeline of tweens).</summary>
    public abstract class Tween
    {
        internal const double Epsilon = 1e-5;

        public float timeScale = 1f;

        public object id;

        public string stringId;

        public int intId = -999;

        public object target;

        public TweenCallback onPlay;

        public TweenCallback onPause;

        public TweenCallback onRewind;

        public TweenCallback onUpdate;

        public TweenCallback onStepComplete;

        public TweenCallback onComplete;

        public TweenCallback onKill;

        public TweenCallback<int> onWaypointChange;

        internal TweenCallback onStart;

        internal float delay;
        internal double elapsedDelay;
        internal bool delayComplete = true;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType;
        internal float easeOvershootOrAmplitude;
        internal float easePeriod;
        internal bool isIndependentUpdate;
        internal UpdateType updateType = UpdateType.Normal;
        internal bool autoKill;
        internal bool isRelative;
        internal bool isSpeedBased;

        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool startupDone;
        internal bool playedOnce;
        internal bool creationLocked;
        internal bool isSequenced;
        internal Sequence sequenceParent;

        /// <summary>Time reached, delay excluded, across all loops (0..duration*loops).</summary>
        internal double position;
        internal int completedLoops;
        internal int lastLoopIndex;
        internal double lastFraction;
        internal bool rendered;
        private int version;

        internal Tween()
        {
            easeType = DOTween.defaultEaseType;
            easeOvershootOrAmplitude = DOTween.defaultEaseOvershootOrAmplitude;
            easePeriod = DOTween.defaultEasePeriod;
            autoKill = DOTween.defaultAutoKill;
            loopType = DOTween.defaultLoopType;
            isIndependentUpdate = DOTween.defaultTimeScaleIndependent;
            updateType = DOTween.defaultUpdateType;
        }

        internal double TotalDuration => loops < 0 ? double.PositiveInfinity : (double)duration * loops;

        internal Ease ResolvedEase => easeType == Ease.Unset ? DOTween.defaultEaseType : easeType;

        /// <summary>Evaluates this tween's ease at a linear fraction.</summary>
        internal float EaseAt(double fraction)
        {
            Ease ease = ResolvedEase;
            if (ease == Ease.Unset)
            {
                ease = Ease.OutQuad;
            }
            return EaseCurves.Evaluate(ease, (float)fraction, easeOvershootOrAmplitude, easePeriod);
        }

        internal abstract void Startup();

        /// <summary>Shows the tween at a loop and a fraction of that loop (already mirrored for yoyo loops).</summary>
        internal abstract void Render(int loopIndex, double fraction, int prevLoopIndex, double prevFraction,
            bool wasRendered, bool withCallbacks, bool internalCallbacks);

        /// <summary>True if the target is a Unity object that was destroyed (safe mode kills the tween).</summary>
        internal virtual bool IsTargetDestroyed()
        {
            UnityEngine.Object uo = target as UnityEngine.Object;
            if ((object)uo == null)
            {
                return false;
            }
            return uo == null;
        }

        /// <summary>Advances a top-level tween by dt seconds.</summary>
        internal void Update(float dt)
        {
            creationLocked = true;
            if (!delayComplete)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay - Epsilon)
                {
                    return;
                }
                dt = (float)Math.Max(0.0, elapsedDelay - delay);
                elapsedDelay = delay;
                delayComplete = true;
            }
            GoTo(position + dt, true, true, true);
            AfterGoto();
        }

        /// <summary>Kills a finished auto-kill tween.</summary>
        internal void AfterGoto()
        {
            if (active && isComplete && autoKill && !isSequenced)
            {
                DoKill(true);
            }
        }

        private bool Unchanged(int v) => active && version == v;

        /// <summary>Goes to a position (delay excluded, across loops).</summary>
        internal bool GoTo(double to, bool withCallbacks, bool isUpdate, bool internalCallbacks)
        {
            if (!active)
            {
                return false;
            }
            int v = ++version;
            if (!startupDone)
            {
                startupDone = true;
                try
                {
                    Startup();
                }
                catch (Exception e)
                {
                    LogCaught(e);
                    DoKill(false);
                    return false;
                }
                if (!Unchanged(v))
                {
                    return false;
                }
            }
            if (isUpdate && !playedOnce)
            {
                playedOnce = true;
                Fire(onStart);
                if (!Unchanged(v))
                {
                    return active;
                }
                Fire(onPlay);
                if (!Unchanged(v))
                {
                    return active;
                }
            }

            int prevCompleted = completedLoops;
            bool wasComplete = isComplete;
            int prevLoop = lastLoopIndex;
            double prevFraction = lastFraction;
            bool wasRendered = rendered;

            int loopIndex;
            double fraction;
            if (to < 0)
            {
                to = 0;
            }
            if (duration <= 0f)
            {
                int n = Math.Max(loops, 1);
                to = 0;
                isComplete = true;
                completedLoops = n;
                loopIndex = n - 1;
                fraction = 1.0;
            }
            else if (loops >= 0 && to >= TotalDuration - Epsilon)
            {
                int n = Math.Max(loops, 1);
                to = (double)duration * n;
                isComplete = true;
                completedLoops = n;
                loopIndex = n - 1;
                fraction = 1.0;
            }
            else
            {
                isComplete = false;
                loopIndex = (int)Math.Floor(to / duration);
                double inLoop = to - (double)loopIndex * duration;
                if (inLoop >= duration - Epsilon)
                {
                    loopIndex++;
                    inLoop = 0;
                }
                completedLoops = loopIndex;
                fraction = inLoop / duration;
            }
            position = to;
            if (loopType == LoopType.Yoyo && (loopIndex & 1) == 1)
            {
                fraction = 1.0 - fraction;
            }
            lastLoopIndex = loopIndex;
            lastFraction = fraction;
            rendered = true;
            if (isComplete && !wasComplete)
            {
                isPlaying = false;
            }

            try
            {
                Render(loopIndex, fraction, prevLoop, prevFraction, wasRendered, withCallbacks, internalCallbacks);
            }
            catch (Exception e)
            {
                LogCaught(e);
                DoKill(false);
                return false;
            }
            if (!Unchanged(v))
            {
                return active;
            }

            if (withCallbacks)
            {
                Fire(onUpdate);
                if (!Unchanged(v))
                {
                    return active;
                }
                for (int i = prevCompleted; i < completedLoops; i++)
                {
                    Fire(onStepComplete);
                    if (!Unchanged(v))
                    {
                        return active;
                    }
                }
                if (isComplete && !wasComplete)
                {
                    Fire(onComplete);
                }
            }
            return active;
        }

        /// <summary>Goes back to the start without callbacks (except OnRewind) and pauses.</summary>
        internal void DoRewind(bool includeDelay)
        {
            if (!active)
            {
                return;
            }
            isPlaying = false;
            if (includeDelay)
            {
                elapsedDelay = 0;
                delayComplete = delay <= 0f;
            }
            bool moved = position > 0 || completedLoops > 0 || isComplete;
            version++;
            position = 0;
            completedLoops = 0;
            isComplete = false;
            if (startupDone && rendered)
            {
                int prevLoop = lastLoopIndex;
                double prevFraction = lastFraction;
                lastLoopIndex = 0;
                lastFraction = 0;
                try
                {
                    RenderRewind(prevLoop, prevFraction);
                }
                catch (Exception e)
                {
                    LogCaught(e);
                    DoKill(false);
                    return;
                }
            }
            if (moved)
            {
                Fire(onRewind);
            }
        }

        /// <summary>Shows the start state silently.</summary>
        internal virtual void RenderRewind(int prevLoop, double prevFraction)
        {
            Render(0, 0.0, prevLoop, prevFraction, true, false, false);
        }

        /// <summary>Kills the tween.</summary>
        internal virtual void DoKill(bool fireOnKill)
        {
            if (!active)
            {
                return;
            }
            active = false;
            isPlaying = false;
            version++;
            if (fireOnKill)
            {
                Fire(onKill);
            }
        }

        /// <summary>Completes the tween (not for infinite loops): goes to the end with callbacks.</summary>
        internal void DoComplete(bool withCallbacks)
        {
            if (!active || isSequenced || loops < 0)
            {
                return;
            }
            delayComplete = true;
            elapsedDelay = delay;
            GoTo(TotalDuration, true, false, withCallbacks);
            AfterGoto();
        }

        /// <summary>Calls a callback; an exception inside it is logged as a warning, like DOTween's safe mode.</summary>
        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                LogCaught(e);
            }
        }

        /// <summary>Calls a one-parameter callback with safe-mode logging.</summary>
        internal static void Fire<T>(TweenCallback<T> callback, T value)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback(value);
            }
            catch (Exception e)
            {
                LogCaught(e);
            }
        }

        internal static void LogCaught(Exception e)
        {
            // Every error caught by Fire, GoTo or DoRewind is logged here as a warning, with only
            // the exception's type name and message. DOTween's own safe mode can be switched off,
            // and how much it logs depends on its log setting.
            UnityEngine.Debug.LogWarning("DOTween: safe mode caught an error inside a tween: "
                + e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>A tween that animates one value (created by the shortcuts and DOTween.To).</summary>
    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
        }

        internal override void Render(int loopIndex, double fraction, int prevLoopIndex, double prevFraction,
            bool wasRendered, bool withCallbacks, bool internalCallbacks)
        {
            int increment = loopType == LoopType.Incremental ? loopIndex : 0;
            Apply(fraction, increment, withCallbacks);
        }

        internal abstract void Apply(double fraction, int increment, bool withCallbacks);

        /// <summary>Turns the tween into a FROM tween (the given value becomes the start).</summary>
        internal virtual void MakeFrom(bool relative)
        {
        }
    }
}
