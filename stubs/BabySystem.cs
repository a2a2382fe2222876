// Plain stand-in for the platform SDK's BabySystem bridge, written for this project: ads are never
// shown; the language, the analytics channel and the Huawei international edition are settings
// that the player (command line or environment) and tests set.
using System;

/// <summary>
/// The platform bridge: banner ads, language and edition.
/// </summary>
public static class BabySystem
{
    /// <summary>
    /// The device language ("zh" unless PARTY_LANGUAGE says otherwise).
    /// </summary>
    public static string Language = Environment.GetEnvironmentVariable("PARTY_LANGUAGE") ?? "zh";

    /// <summary>
    /// The analytics channel (PARTY_CHANNEL, empty by default).
    /// </summary>
    public static string UmengChannel = Environment.GetEnvironmentVariable("PARTY_CHANNEL") ?? "";

    /// <summary>
    /// True on the Huawei international edition (PARTY_HUAWEI_INTERNATIONAL=1).
    /// </summary>
    public static bool IsHuaweiInternationalApp = Environment.GetEnvironmentVariable("PARTY_HUAWEI_INTERNATIONAL") == "1";

    /// <summary>
    /// Would show a banner ad; shows nothing.
    /// </summary>
    public static void ShowAdView(ADPosition position)
    {
    }

    /// <summary>
    /// Would hide the banner ad.
    /// </summary>
    public static void HideAdView()
    {
    }

    public static string GetLanguage()
    {
        return Language;
    }

    public static string GetUmengChanel()
    {
        return UmengChannel;
    }
}

/// <summary>
/// Where a banner ad would stand.
/// </summary>
public enum ADPosition
{
    TOP_CENTER,
}
