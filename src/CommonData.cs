/// <summary>
/// State carried from one scene to the next.
/// </summary>
public static class CommonData
{
    /// <summary>
    /// Set when the supermarket visit ends, so the town drives the car back to the party.
    /// </summary>
    public static bool IsBackFromSuperMarket { get; set; }

    /// <summary>
    /// The party chosen in the town.
    /// </summary>
    public static PartyTypeEnum SelectedParty { get; set; }
}
