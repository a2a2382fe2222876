/// <summary>
/// The parties of the town.
/// </summary>
public enum PartyTypeEnum
{
    沙滩派对 = 0,
    万圣节派对,
    零食派对,
    正片,
}
