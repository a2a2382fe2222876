/// <summary>
/// Static strings shared across the game. BlowingReact.DisolveFreeze matches m_icecans against
/// object names. None of the fields is const or readonly, so any code can reassign them.
/// </summary>
public class BlowingStaticTag
{
    public static string PartyBowlingName = "ShootCanGame";
    public static string m_icecans = "冰罐子";
    public static string m_breakIce = "碎裂";
    public static string m_player = "Player";
    public static string m_clone = "clone";
    public static string canDrag = "drag";
    public static string hasGuide = "引导";
    public static string easy = "简单";
    public static string normal = "中等";
    public static string hard = "较难";
}
