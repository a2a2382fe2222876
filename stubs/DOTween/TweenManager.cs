// Plain stand-in for part of DOTween (DG.Tweening), written for this project: the list of live tweens and their update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Keeps the live top-level tweens and ticks them from the host's frame loop.</summary>
    internal static class TweenManager
    {
        private const int ShakeSeed = 12345;

        private static readonly List<Tween> tweens = new List<Tween>();
        private static bool hooked;

        /// <summary>Random numbers of the shake tweens (kept apart from UnityEngine.Random; reset with the host).</summary>
        internal static System.Random ShakeRandom = new System.Random(ShakeSeed);

        private static void Hook()
        {
            if (hooked)
            {
                return;
            }
            hooked = true;
            Host.FrameUpdate += OnFrameUpdate;
            Host.FixedStep += OnFixedStep;
            Host.Resetting += OnResetting;
        }

        /// <summary>Makes sure the frame hooks are in place (called when DOTween is first used).</summary>
        internal static void EnsureHooked() => Hook();

        internal static void Add(Tween t)
        {
            Hook();
            tweens.Add(t);
        }

        internal static void Remove(Tween t) => tweens.Remove(t);

        private static void OnFrameUpdate() => Tick(false, false, Time.deltaTime, Time.unscaledDeltaTime);

        private static void OnFixedStep() => Tick(true, false, Time.fixedDeltaTime, Time.fixedDeltaTime);

        private static void Tick(bool fixedStep, bool manual, float deltaTime, float unscaledDeltaTime)
        {
            if (tweens.Count == 0)
            {
                return;
            }
            Tween[] snapshot = tweens.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                Tween t = snapshot[i];
                if (!t.active || t.isSequenced)
                {
                    continue;
                }
                if ((t.updateType == UpdateType.Manual) != manual)
                {
                    continue;
                }
                if (!manual && (t.updateType == UpdateType.Fixed) != fixedStep)
                {
                    continue;
                }
                if (t.IsTargetDestroyed())
                {
                    // Safe mode: a tween whose target was destroyed is killed silently.
                    t.DoKill(false);
                    continue;
                }
                if (!t.isPlaying)
                {
                    continue;
                }
                float dt = (t.isIndependentUpdate ? unscaledDeltaTime : deltaTime) * t.timeScale * DOTween.timeScale;
                try
                {
                    t.Update(dt);
                }
                catch (Exception e)
                {
                    Tween.LogCaught(e);
                    t.DoKill(false);
                }
            }
            tweens.RemoveAll(x => !x.active || x.isSequenced);
        }

        private static void OnResetting()
        {
            foreach (Tween t in tweens.ToArray())
            {
                t.DoKill(false);
            }
            tweens.Clear();
            DOTween.timeScale = 1f;
            ShakeRandom = new System.Random(ShakeSeed);
        }

        /// <summary>True if the tween's target or id is targetOrId.</summary>
        internal static bool Matches(Tween t, object targetOrId)
        {
            if (targetOrId == null)
            {
                return false;
            }
            if (t.target != null && ReferenceEquals(t.target, targetOrId))
            {
                return true;
            }
            if (t.id != null && t.id.Equals(targetOrId))
            {
                return true;
            }
            if (t.stringId != null && targetOrId is string && t.stringId == (string)targetOrId)
            {
                return true;
            }
            return targetOrId is int && t.intId != -999 && t.intId == (int)targetOrId;
        }

        /// <summary>Live top-level tweens matching targetOrId (all of them when targetOrId is null and all is true).</summary>
        internal static List<Tween> Find(object targetOrId, bool all)
        {
            List<Tween> found = new List<Tween>();
            foreach (Tween t in tweens)
            {
                if (!t.active || t.isSequenced)
                {
                    continue;
                }
                if (all || Matches(t, targetOrId))
                {
                    found.Add(t);
                }
            }
            return found;
        }

        /// <summary>Applies an operation to the matching tweens and returns how many there were.</summary>
        internal static int Apply(object targetOrId, bool all, Action<Tween> operation)
        {
            List<Tween> found = Find(targetOrId, all);
            foreach (Tween t in found)
            {
                if (t.active)
                {
                    operation(t);
                }
            }
            return found.Count;
        }

        /// <summary>Number of live top-level tweens.</summary>
        internal static int Count(bool playingOnly)
        {
            int n = 0;
            foreach (Tween t in tweens)
            {
                if (t.active && !t.isSequenced && (!playingOnly || t.isPlaying))
                {
                    n++;
                }
            }
            return n;
        }
    }
}
