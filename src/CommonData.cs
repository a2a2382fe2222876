using System;
using System.Collections.Generic;
using Party;
using UnityEngine;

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

    /// <summary>
    /// What was bought in the supermarket for the party; null when nothing of that kind.
    /// </summary>
    public static List<DecorateType> BoughtDecoration { get; set; }
    public static List<SnackType> BoughtSnack { get; set; }
    public static List<FruitType> BoughtFruit { get; set; }
    public static List<ToyType> BoughtItem { get; set; }
    public static List<Beverage> BoughtBeverage { get; set; }

    /// <summary>
    /// The bowling ball buffs unlocked at the party.
    /// </summary>
    public static List<BowlingBUFFType> UnlockedBowlingBuffs { get; set; }

    /// <summary>
    /// Set on the first party visit of a run, whose decorations fly in.
    /// </summary>
    public static bool HasEnterPartyBefore { get; set; }

    /// <summary>
    /// Hearts earned at the party and not yet spent on an unlock.
    /// </summary>
    public static int CurrentHeartNumber { get; set; }
    public static int CurrentUnlockNeedHeartNumber { get; set; }

    /// <summary>
    /// The rewards unlocked at the party: the dance effect and the bowling toys.
    /// </summary>
    public static PartyDanceEffectEnum CurrentDanceEffect { get; set; }
    public static List<BowlingToys> UnlockedBowlingToys { get; set; }

    /// <summary>
    /// The character and cloth that go from a party building to the stage or the bowling alley.
    /// </summary>
    public static PartyPlayerClothItem CurrentSelectToPlayCharacterCloth { get; set; }

    /// <summary>
    /// The songs played on each stage, by scene name, since its list last came round.
    /// </summary>
    public static Dictionary<string, List<int>> PartyDancePlayedSound
    {
        get { return partyDancePlayedSound ?? (partyDancePlayedSound = new Dictionary<string, List<int>>()); }
    }
    private static Dictionary<string, List<int>> partyDancePlayedSound;

    /// <summary>
    /// The game's time scale: 0 while a dance guide pauses the song.
    /// </summary>
    public static float currentTimeScale { get; set; } = 1;

    /// <summary>
    /// The bottles' materials, one for each MaterialColor, loaded on first use.
    /// </summary>
    public static Material[] BottlesMaterial
    {
        get
        {
            return bottlesMaterial ?? (bottlesMaterial = Array.ConvertAll((MaterialColor[])Enum.GetValues(typeof(MaterialColor)), x => Resources.Load<Material>("Materials/Bottle" + x)));
        }
    }
    private static Material[] bottlesMaterial;
}
