// Plain stand-in for the platform SDK's BabySystem bridge, written for this project: ads are never
// shown; the language, the analytics channel and the Huawei international edition are settings
// that the player (command line or environment) and tests set.
using System;

/// <summary>The platform bridge: banner ads, language and edition.</summary>
public static class BabySystem
{
    public static string Language = Environment.GetEnvironmentVariable("PARTY_LANGUAGE") ?? "zh";

    public static string UmengChannel = Environment.GetEnvironmentVariable("PARTY_CHANNEL") ?? "";

    public static bool IsHuaweiInternationalApp = Environment.GetEnvironmentVariable("PARTY_HUAWEI_INTERNATIONAL") == "1";

    public static void ShowAdView(ADPosition position)
    {
    }

    public static void HideAdView()
    {
    }

    public static string GetLanguage() => Language;

    public static string GetUmengChanel() => UmengChannel;
}

/// <summary>Where a banner ad would stand.</summary>
public enum ADPosition
{
    TOP_CENTER,
}
