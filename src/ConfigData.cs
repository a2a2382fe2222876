/// <summary>
/// Fixed game configuration.
/// </summary>
public static class ConfigData
{
    /// <summary>
    /// The order in which parties unlock; the first is unlocked from the start.
    /// </summary>
    public static readonly PartyTypeEnum[] PartyUnlockOrder = { PartyTypeEnum.沙滩派对, PartyTypeEnum.万圣节派对 };
}
