// Plain stand-in for part of DOTween (DG.Tweening), written for this project: the tween base classes.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Something that animates over time: a Tweener (one value) or a Sequence (a timeline of tweens).
    /// Tweens are ticked by the host's frame loop. A new tween starts on its first update: its delay runs
    /// first, then its start value is read (lazy start), OnStart fires, and each update applies the eased
    /// value and fires OnUpdate; OnStepComplete fires after each loop and OnComplete once at the end, after
    /// which an auto-killed tween is killed.
    /// </summary>
    public abstract class Tween
    {
        internal const double Epsilon = 1e-5;

        /// <summary>Speed multiplier of this tween.</summary>
        public float timeScale = 1f;

        /// <summary>Always false: playing backwards is not supported by this stand-in.</summary>
        public bool isBackwards;

        /// <summary>Id used by the DOTween static filters (Kill, IsTweening...).</summary>
        public object id;

        /// <summary>String id (set through SetId with a string).</summary>
        public string stringId;

        /// <summary>Int id (set through SetId with an int).</summary>
        public int intId = -999;

        /// <summary>Target of the tween (set by the shortcuts or SetTarget); used by DOKill and safe mode.</summary>
        public object target;

        /// <summary>Called when the tween starts or resumes playing.</summary>
        public TweenCallback onPlay;

        /// <summary>Called when the tween is paused.</summary>
        public TweenCallback onPause;

        /// <summary>Called when the tween is rewound.</summary>
        public TweenCallback onRewind;

        /// <summary>Called each time the tween updates.</summary>
        public TweenCallback onUpdate;

        /// <summary>Called each time a loop completes.</summary>
        public TweenCallback onStepComplete;

        /// <summary>Called once when the tween completes (all loops).</summary>
        public TweenCallback onComplete;

        /// <summary>Called when the tween is killed.</summary>
        public TweenCallback onKill;

        /// <summary>Called by path tweens when the current waypoint changes.</summary>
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

        /// <summary>Position (delay excluded) across all loops; setting it goes there.</summary>
        public float fullPosition
        {
            get { return (float)position; }
            set { this.Goto(value, isPlaying); }
        }

        /// <summary>True if the tween loops.</summary>
        public bool hasLoops
        {
            get { return loops == -1 || loops > 1; }
        }

        internal double TotalDuration
        {
            get { return loops < 0 ? double.PositiveInfinity : (double)duration * loops; }
        }

        internal Ease ResolvedEase
        {
            get { return easeType == Ease.Unset ? DOTween.defaultEaseType : easeType; }
        }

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

        /// <summary>Reads the start values (lazy start).</summary>
        internal abstract void Startup();

        /// <summary>
        /// Shows the tween at a loop and a fraction of that loop (already mirrored for yoyo loops).
        /// prevLoopIndex/prevFraction are the previous rendered state (rendered false before the first).
        /// </summary>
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

        private bool Unchanged(int v)
        {
            return active && version == v;
        }

        /// <summary>
        /// Goes to a position (delay excluded, across loops). isUpdate marks a normal frame update (OnStart and
        /// OnPlay fire on the first one). Returns false if the tween was killed on the way.
        /// </summary>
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

        /// <summary>Kills the tween. fireOnKill false is the silent kill of safe mode and resets.</summary>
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

        /// <summary>Applies the value at a linear fraction of a loop plus a number of incremental loops.</summary>
        internal abstract void Apply(double fraction, int increment, bool withCallbacks);

        /// <summary>Turns the tween into a FROM tween (the given value becomes the start).</summary>
        internal virtual void MakeFrom(bool relative)
        {
        }
    }
}
