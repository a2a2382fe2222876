// Plain stand-in for part of DOTween (DG.Tweening), written for this project: enums and delegates.

namespace DG.Tweening
{
    /// <summary>Callback without parameters (OnComplete, OnUpdate, AppendCallback...).</summary>
    public delegate void TweenCallback();

    /// <summary>Callback with one parameter (OnWaypointChange passes the waypoint index).</summary>
    public delegate void TweenCallback<in T>(T value);

    /// <summary>Reads the current value of what a generic tween animates.</summary>
    public delegate T DOGetter<out T>();

    /// <summary>Writes the value a generic tween computed.</summary>
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>Easing curves.</summary>
    public enum Ease
    {
        /// <summary>Uses DOTween.defaultEaseType.</summary>
        Unset,
        /// <summary>Constant speed.</summary>
        Linear,
        /// <summary>Sine in.</summary>
        InSine,
        /// <summary>Sine out.</summary>
        OutSine,
        /// <summary>Sine in-out.</summary>
        InOutSine,
        /// <summary>Quadratic in.</summary>
        InQuad,
        /// <summary>Quadratic out (DOTween's default).</summary>
        OutQuad,
        /// <summary>Quadratic in-out.</summary>
        InOutQuad,
        /// <summary>Cubic in.</summary>
        InCubic,
        /// <summary>Cubic out.</summary>
        OutCubic,
        /// <summary>Cubic in-out.</summary>
        InOutCubic,
        /// <summary>Quartic in.</summary>
        InQuart,
        /// <summary>Quartic out.</summary>
        OutQuart,
        /// <summary>Quartic in-out.</summary>
        InOutQuart,
        /// <summary>Quintic in.</summary>
        InQuint,
        /// <summary>Quintic out.</summary>
        OutQuint,
        /// <summary>Quintic in-out.</summary>
        InOutQuint,
        /// <summary>Exponential in.</summary>
        InExpo,
        /// <summary>Exponential out.</summary>
        OutExpo,
        /// <summary>Exponential in-out.</summary>
        InOutExpo,
        /// <summary>Circular in.</summary>
        InCirc,
        /// <summary>Circular out.</summary>
        OutCirc,
        /// <summary>Circular in-out.</summary>
        InOutCirc,
        /// <summary>Elastic in.</summary>
        InElastic,
        /// <summary>Elastic out.</summary>
        OutElastic,
        /// <summary>Elastic in-out.</summary>
        InOutElastic,
        /// <summary>Back (overshoot) in.</summary>
        InBack,
        /// <summary>Back (overshoot) out.</summary>
        OutBack,
        /// <summary>Back (overshoot) in-out.</summary>
        InOutBack,
        /// <summary>Bounce in.</summary>
        InBounce,
        /// <summary>Bounce out.</summary>
        OutBounce,
        /// <summary>Bounce in-out.</summary>
        InOutBounce,
        /// <summary>Flashing ease (approximated).</summary>
        Flash,
        /// <summary>Flashing ease, in (approximated).</summary>
        InFlash,
        /// <summary>Flashing ease, out (approximated).</summary>
        OutFlash,
        /// <summary>Flashing ease, in-out (approximated).</summary>
        InOutFlash,
        /// <summary>Internal: jumps to the end at once.</summary>
        INTERNAL_Zero,
        /// <summary>Internal: custom curve (treated as linear).</summary>
        INTERNAL_Custom
    }

    /// <summary>How a tween loops.</summary>
    public enum LoopType
    {
        /// <summary>Each loop starts again from the start value.</summary>
        Restart,
        /// <summary>Loops go forward and backward alternately.</summary>
        Yoyo,
        /// <summary>Each loop continues from where the previous one ended.</summary>
        Incremental
    }

    /// <summary>Which clock moves a tween.</summary>
    public enum UpdateType
    {
        /// <summary>Each frame (here: the host's FrameUpdate).</summary>
        Normal,
        /// <summary>Each frame, late (here the same as Normal).</summary>
        Late,
        /// <summary>Each FixedUpdate round.</summary>
        Fixed,
        /// <summary>Only through DOTween.ManualUpdate.</summary>
        Manual
    }

    /// <summary>Path interpolation.</summary>
    public enum PathType
    {
        /// <summary>Straight segments between waypoints.</summary>
        Linear,
        /// <summary>Catmull-Rom curve through the waypoints.</summary>
        CatmullRom,
        /// <summary>Cubic Bezier (treated as CatmullRom).</summary>
        CubicBezier
    }

    /// <summary>How a path tween orients its target.</summary>
    public enum PathMode
    {
        /// <summary>No orientation.</summary>
        Ignore,
        /// <summary>Free 3D orientation.</summary>
        Full3D,
        /// <summary>Rotates around Y only (top-down 2D).</summary>
        TopDown2D,
        /// <summary>Rotates around Z only (side-scroller 2D).</summary>
        Sidescroller2D
    }

    /// <summary>How a rotation tween reaches its end value.</summary>
    public enum RotateMode
    {
        /// <summary>Shortest way, never more than 360 degrees.</summary>
        Fast,
        /// <summary>Goes exactly to the given euler angles, beyond 360 if asked.</summary>
        FastBeyond360,
        /// <summary>Adds the value as a rotation around world axes.</summary>
        WorldAxisAdd,
        /// <summary>Adds the value as a rotation around local axes.</summary>
        LocalAxisAdd
    }

    /// <summary>Axis filter.</summary>
    public enum AxisConstraint
    {
        /// <summary>No constraint.</summary>
        None = 0,
        /// <summary>X axis.</summary>
        X = 2,
        /// <summary>Y axis.</summary>
        Y = 4,
        /// <summary>Z axis.</summary>
        Z = 8,
        /// <summary>W axis.</summary>
        W = 16
    }

    /// <summary>Characters used by text scrambling.</summary>
    public enum ScrambleMode
    {
        /// <summary>No scrambling.</summary>
        None,
        /// <summary>All characters.</summary>
        All,
        /// <summary>Uppercase letters.</summary>
        Uppercase,
        /// <summary>Lowercase letters.</summary>
        Lowercase,
        /// <summary>Digits.</summary>
        Numerals,
        /// <summary>Custom characters.</summary>
        Custom
    }

    /// <summary>How much DOTween logs.</summary>
    public enum LogBehaviour
    {
        /// <summary>Log everything.</summary>
        Verbose,
        /// <summary>Warnings and errors.</summary>
        Default,
        /// <summary>Errors only.</summary>
        ErrorsOnly
    }
}
