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
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack,
        InBounce,
        OutBounce,
        InOutBounce,
        Flash,
        InFlash,
        OutFlash,
        InOutFlash,
        INTERNAL_Zero,
        INTERNAL_Custom
    }

    /// <summary>How a tween loops.</summary>
    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    /// <summary>Which clock moves a tween.</summary>
    public enum UpdateType
    {
        Normal,
        Late,
        Fixed,
        Manual
    }

    /// <summary>Path interpolation.</summary>
    public enum PathType
    {
        Linear,
        CatmullRom,
        CubicBezier
    }

    /// <summary>How a path tween orients its target.</summary>
    public enum PathMode
    {
        Ignore,
        Full3D,
        TopDown2D,
        Sidescroller2D
    }

    /// <summary>How a rotation tween reaches its end value.</summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd
    }

    /// <summary>Axis filter.</summary>
    public enum AxisConstraint
    {
        None = 0,
        X = 2,
        Y = 4,
        Z = 8,
    }

    /// <summary>How much DOTween logs.</summary>
    public enum LogBehaviour
    {
        Verbose,
        Default,
        ErrorsOnly
    }
}
