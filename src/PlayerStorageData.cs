/*
 * Keeps party progress in static caches backed by PartyDataTool. Each collection is loaded once,
 * on first access, from its string key with a default value; it is then changed in memory and
 * written back under the same key. Scalar flags and counters skip the cache and go to
 * PartyDataTool on every access. Mutators load their cache themselves, so no init call is needed
 * beforehand, but each collection's getter and mutator repeat the key literal, and both copies
 * must stay identical or reads and writes will split.
 */
using System.Collections.Generic;

public class PlayerStorageData
{
    /// <summary>
    /// Keys are the parties that have been unlocked; each value starts false when the party is
    /// added and is set true by ShowUnlockParty.
    /// </summary>
    private static Dictionary<PartyTypeEnum, bool> unloekedParty;
    public static Dictionary<PartyTypeEnum, bool> UnloekedParty
    {
        get
        {
            if (unloekedParty == null)
            {
                // The default seeds the first entry of ConfigData.PartyUnlockOrder with false, so
                // a fresh save holds one party. PartyUnlockOrder must be non-empty, because index
                // 0 is read on every load while the cache is null.
                unloekedParty = PartyDataTool.GetObject("UnloekedParty", new Dictionary<PartyTypeEnum, bool> { { ConfigData.PartyUnlockOrder[0], false } }) as Dictionary<PartyTypeEnum, bool>;
            }
            return unloekedParty;
        }
    }

    /// <summary>
    /// Adds the party with false only when it is absent, so a later call does not reset a value
    /// already set true. Storage is written only when an entry was added.
    /// </summary>
    public static void UnlockParty(PartyTypeEnum party)
    {
        if (unloekedParty == null)
        {
            unloekedParty = PartyDataTool.GetObject("UnloekedParty", new Dictionary<PartyTypeEnum, bool> { { ConfigData.PartyUnlockOrder[0], false } }) as Dictionary<PartyTypeEnum, bool>;
        }
        if (!unloekedParty.ContainsKey(party))
        {
            unloekedParty[party] = false;
            PartyDataTool.SetObject("UnloekedParty", unloekedParty);
        }
    }

    /// <summary>
    /// Sets the value true, adding the party if it was never unlocked, and always writes the whole
    /// dictionary back.
    /// </summary>
    public static void ShowUnlockParty(PartyTypeEnum party)
    {
        if (unloekedParty == null)
        {
            unloekedParty = PartyDataTool.GetObject("UnloekedParty", new Dictionary<PartyTypeEnum, bool> { { ConfigData.PartyUnlockOrder[0], false } }) as Dictionary<PartyTypeEnum, bool>;
        }
        unloekedParty[party] = true;
        PartyDataTool.SetObject("UnloekedParty", unloekedParty);
    }

    /// <summary>
    /// Public and null until InitPartyUnlockedBuildings runs, so code that reads the field directly
    /// must call that first. Maps each party to its unlocked buildings without duplicates.
    /// </summary>
    public static Dictionary<PartyTypeEnum, List<PartyBuildingEnum>> partyUnlockedBuildings;
    public static void InitPartyUnlockedBuildings()
    {
        if (partyUnlockedBuildings == null)
        {
            partyUnlockedBuildings = PartyDataTool.GetObject("PartyUnlockedBuildings", new Dictionary<PartyTypeEnum, List<PartyBuildingEnum>>()) as Dictionary<PartyTypeEnum, List<PartyBuildingEnum>>;
        }
    }

    /// <summary>
    /// Returns the cached list itself, so changes a caller makes stay in memory but reach storage
    /// only on the next UnlockPartyBuildings. Null means no building of that party has been
    /// unlocked.
    /// </summary>
    public static List<PartyBuildingEnum> GetPartyUnlockedBuildings(PartyTypeEnum party)
    {
        InitPartyUnlockedBuildings();

        if (partyUnlockedBuildings.ContainsKey(party))
        {
            return partyUnlockedBuildings[party];
        }
        else
        {
            return null;
        }
    }

    public static void UnlockPartyBuildings(PartyTypeEnum party, PartyBuildingEnum building)
    {
        InitPartyUnlockedBuildings();

        // Creates the party's list on its first unlock. The Contains check keeps the list
        // duplicate-free, e.g. unlocking the same building twice leaves one entry.
        if (!partyUnlockedBuildings.ContainsKey(party))
        {
            partyUnlockedBuildings[party] = new List<PartyBuildingEnum>();
        }
        if (!partyUnlockedBuildings[party].Contains(building))
        {
            partyUnlockedBuildings[party].Add(building);
        }

        // Writes back on every call, even when the building was already present.
        PartyDataTool.SetObject("PartyUnlockedBuildings", partyUnlockedBuildings);
    }

    public static bool IsBuildingUnlocked(PartyTypeEnum party, PartyBuildingEnum building)
    {
        InitPartyUnlockedBuildings();

        // A party without a list reports false rather than gaining an empty entry.
        if (partyUnlockedBuildings.ContainsKey(party))
        {
            return partyUnlockedBuildings[party].Contains(building);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same pattern as partyUnlockedBuildings but holds item name strings; it is null until
    /// InitPartyUnlockedItems runs.
    /// </summary>
    public static Dictionary<PartyTypeEnum, List<string>> partyUnlockedItems;
    public static void InitPartyUnlockedItems()
    {
        if (partyUnlockedItems == null)
        {
            partyUnlockedItems = PartyDataTool.GetObject("PartyUnlockedItems", new Dictionary<PartyTypeEnum, List<string>>()) as Dictionary<PartyTypeEnum, List<string>>;
        }
    }

    public static bool IsPartyItemUnlocked(PartyTypeEnum party, string item)
    {
        InitPartyUnlockedItems();

        if (partyUnlockedItems.ContainsKey(party))
        {
            return partyUnlockedItems[party].Contains(item);
        }
        else
        {
            return false;
        }
    }

    public static void UnlockPartyItem(PartyTypeEnum party, string item)
    {
        InitPartyUnlockedItems();

        // Adds the item once per party and always saves the whole dictionary, even when nothing
        // changed.
        if (!partyUnlockedItems.ContainsKey(party))
        {
            partyUnlockedItems[party] = new List<string>();
        }
        if (!partyUnlockedItems[party].Contains(item))
        {
            partyUnlockedItems[party].Add(item);
        }

        PartyDataTool.SetObject("PartyUnlockedItems", partyUnlockedItems);
    }

    /// <summary>
    /// Per-party index into an item unlock sequence; a party missing from the map reads as 0.
    /// </summary>
    public static Dictionary<PartyTypeEnum, int> partyUnlockItemIndex;

    public static void InitPartyUnlockItemIndex()
    {
        if (partyUnlockItemIndex == null)
        {
            partyUnlockItemIndex = PartyDataTool.GetObject("PartyUnlockItemIndex", new Dictionary<PartyTypeEnum, int>()) as Dictionary<PartyTypeEnum, int>;
        }
    }

    public static int GetCurrentUnlockItemIndex(PartyTypeEnum party)
    {
        InitPartyUnlockItemIndex();

        // The 0 is inserted into the cache only. It reaches storage when UnlockItemUpdateIndex
        // next saves the dictionary, which then writes every cached entry, these zeros included.
        if (!partyUnlockItemIndex.ContainsKey(party))
        {
            partyUnlockItemIndex[party] = 0;
        }
        return partyUnlockItemIndex[party];
    }

    public static void UnlockItemUpdateIndex(PartyTypeEnum party, int index)
    {
        InitPartyUnlockItemIndex();

        // Overwrites with no range or order check, so passing 3 and then 1 leaves 1; the caller
        // decides which values are valid.
        partyUnlockItemIndex[party] = index;

        PartyDataTool.SetObject("PartyUnlockItemIndex", partyUnlockItemIndex);
    }

    /// <summary>
    /// This and the flags below read and write PartyDataTool on every access with no cache, taking
    /// whatever the one-argument GetBool returns for a key that was never stored.
    /// </summary>
    public static bool HasShowDoctorialHat
    {
        get
        {
            return PartyDataTool.GetBool("HasShowDoctorialHat");
        }
        set
        {
            PartyDataTool.SetBool("HasShowDoctorialHat", value);
        }
    }

    public static bool HasGuideBeachDrinkBefore
    {
        get
        {
            return PartyDataTool.GetBool("HasGuideBeachDrinkBefore");
        }
        set
        {
            PartyDataTool.SetBool("HasGuideBeachDrinkBefore", value);
        }
    }

    public static bool HasGuideBeachPutQiqiToChairBefore
    {
        get
        {
            return PartyDataTool.GetBool("HasGuideBeachPutQiqiToChairBefore");
        }
        set
        {
            PartyDataTool.SetBool("HasGuideBeachPutQiqiToChairBefore", value);
        }
    }

    public static bool HasPlayGuideGetHeartSoundBefore
    {
        get
        {
            return PartyDataTool.GetBool("HasPlayGuideGetHeartSoundBefore");
        }
        set
        {
            PartyDataTool.SetBool("HasPlayGuideGetHeartSoundBefore", value);
        }
    }

    public static bool HasGuideDanceClick
    {
        get
        {
            return PartyDataTool.GetBool("HasGuideDanceClick");
        }
        set
        {
            PartyDataTool.SetBool("HasGuideDanceClick", value);
        }
    }

    public static bool HasGuideDanceDrag
    {
        get
        {
            return PartyDataTool.GetBool("HasGuideDanceDrag");
        }
        set
        {
            PartyDataTool.SetBool("HasGuideDanceDrag", value);
        }
    }

    public static bool HasGuideDanceCircleDrag
    {
        get
        {
            return PartyDataTool.GetBool("HasGuideDanceCircleDrag");
        }
        set
        {
            PartyDataTool.SetBool("HasGuideDanceCircleDrag", value);
        }
    }

    /// <summary>
    /// Stored as a plain int, and the setter applies no bounds.
    /// </summary>
    public static int LastDanceHeartNumber
    {
        get
        {
            return PartyDataTool.GetInt("LastDanceHeartNumber");
        }
        set
        {
            PartyDataTool.SetInt("LastDanceHeartNumber", value);
        }
    }

    public static bool HasEnterHalloweenDrinkBefore
    {
        get
        {
            return PartyDataTool.GetBool("HasEnterHalloweenDrinkBefore");
        }
        set
        {
            PartyDataTool.SetBool("HasEnterHalloweenDrinkBefore", value);
        }
    }

    public static bool IsFirstClickPlayButton
    {
        get
        {
            // Unlike the other flags, passes true as the fallback for a key that was never stored,
            // so it is the one flag here that can read true before any write.
            return PartyDataTool.GetBool("IsFirstClickPlayButton", true);
        }
        set
        {
            PartyDataTool.SetBool("IsFirstClickPlayButton", value);
        }
    }
    #region Play Progress

    /// <summary>
    /// Distinct buildings recorded by PlayBeachPartyBuilding; loaded lazily like the other
    /// collections and emptied by CleanPlayBeachParty.
    /// </summary>
    private static List<PartyBuildingEnum> beachPartyPlayBuildingNumber;
    public static List<PartyBuildingEnum> BeachPartyPlayBuildingNumber
    {
        get
        {
            if (beachPartyPlayBuildingNumber == null)
            {
                beachPartyPlayBuildingNumber = PartyDataTool.GetObject("BeachPartyPlayBuildingNumber", new List<PartyBuildingEnum>()) as List<PartyBuildingEnum>;
            }
            return beachPartyPlayBuildingNumber;
        }
    }

    public static void PlayBeachPartyBuilding(PartyBuildingEnum building)
    {
        if (beachPartyPlayBuildingNumber == null)
        {
            beachPartyPlayBuildingNumber = PartyDataTool.GetObject("BeachPartyPlayBuildingNumber", new List<PartyBuildingEnum>()) as List<PartyBuildingEnum>;
        }
        if (!beachPartyPlayBuildingNumber.Contains(building))
        {
            beachPartyPlayBuildingNumber.Add(building);
        }

        // Persists on every call, including when the building was already listed.
        PartyDataTool.SetObject("BeachPartyPlayBuildingNumber", beachPartyPlayBuildingNumber);
    }

    public static void CleanPlayBeachParty()
    {
        // Replaces the cache with a new list instead of clearing the old one. A list obtained
        // earlier from BeachPartyPlayBuildingNumber keeps its entries and is no longer the one
        // being saved, and storage receives a separate empty list.
        beachPartyPlayBuildingNumber = new List<PartyBuildingEnum>();

        PartyDataTool.SetObject("BeachPartyPlayBuildingNumber", new List<PartyBuildingEnum>());
    }

    /// <summary>
    /// Halloween counterpart of the beach list, with the same load, add and clean behaviour under
    /// its own key.
    /// </summary>
    private static List<PartyBuildingEnum> halloweenPartyPlayBuildingNumber;
    public static List<PartyBuildingEnum> HalloweenPartyPlayBuildingNumber
    {
        get
        {
            if (halloweenPartyPlayBuildingNumber == null)
            {
                halloweenPartyPlayBuildingNumber = PartyDataTool.GetObject("HalloweenPartyPlayBuildingNumber", new List<PartyBuildingEnum>()) as List<PartyBuildingEnum>;
            }
            return halloweenPartyPlayBuildingNumber;
        }
    }

    public static void PlayHalloweenPartyBuilding(PartyBuildingEnum building)
    {
        if (halloweenPartyPlayBuildingNumber == null)
        {
            halloweenPartyPlayBuildingNumber = PartyDataTool.GetObject("HalloweenPartyPlayBuildingNumber", new List<PartyBuildingEnum>()) as List<PartyBuildingEnum>;
        }
        if (!halloweenPartyPlayBuildingNumber.Contains(building))
        {
            halloweenPartyPlayBuildingNumber.Add(building);
        }

        PartyDataTool.SetObject("HalloweenPartyPlayBuildingNumber", halloweenPartyPlayBuildingNumber);
    }

    public static void CleanPlayHalloweenParty()
    {
        // As in CleanPlayBeachParty, a reference taken earlier from
        // HalloweenPartyPlayBuildingNumber no longer matches the cache after this swap.
        halloweenPartyPlayBuildingNumber = new List<PartyBuildingEnum>();

        PartyDataTool.SetObject("HalloweenPartyPlayBuildingNumber", new List<PartyBuildingEnum>());
    }
    #endregion

    public static bool HasSendBeachDanceClick
    {
        get
        {
            return PartyDataTool.GetBool("HasSendBeachDanceClick");
        }
        set
        {
            PartyDataTool.SetBool("HasSendBeachDanceClick", value);
        }
    }

    public static bool HasSendBeachDanceDrag
    {
        get
        {
            return PartyDataTool.GetBool("HasSendBeachDanceDrag");
        }
        set
        {
            PartyDataTool.SetBool("HasSendBeachDanceDrag", value);
        }
    }

    public static bool HasSendBeachDanceDragCircle
    {
        get
        {
            return PartyDataTool.GetBool("HasSendBeachDanceDragCircle");
        }
        set
        {
            PartyDataTool.SetBool("HasSendBeachDanceDragCircle", value);
        }
    }

    public static bool HasSendHalloweenDanceClick
    {
        get
        {
            return PartyDataTool.GetBool("HasSendHalloweenDanceClick");
        }
        set
        {
            PartyDataTool.SetBool("HasSendHalloweenDanceClick", value);
        }
    }

    public static bool HasSendHalloweenDanceDrag
    {
        get
        {
            return PartyDataTool.GetBool("HasSendHalloweenDanceDrag");
        }
        set
        {
            PartyDataTool.SetBool("HasSendHalloweenDanceDrag", value);
        }
    }

    public static bool IsUnlockBeachItemLoop
    {
        get
        {
            return PartyDataTool.GetBool("IsUnlockBeachItemLoop");
        }
        set
        {
            PartyDataTool.SetBool("IsUnlockBeachItemLoop", value);
        }
    }

    public static bool IsUnlockHalloweenItemLoop
    {
        get
        {
            return PartyDataTool.GetBool("IsUnlockHalloweenItemLoop");
        }
        set
        {
            PartyDataTool.SetBool("IsUnlockHalloweenItemLoop", value);
        }
    }

    public static bool HasSendHalloweenDanceDragCircle
    {
        get
        {
            return PartyDataTool.GetBool("HasSendHalloweenDanceDragCircle");
        }
        set
        {
            PartyDataTool.SetBool("HasSendHalloweenDanceDragCircle", value);
        }
    }

    #region FirstUnlockBeachPartyProgress

    /// <summary>
    /// String ids recorded by FistPlayUnlockBeachBuilding; unlike the play lists, nothing in this
    /// class empties it.
    /// </summary>
    private static List<string> firstUnlockBeachPartyProgress;
    public static List<string> FirstUnlockBeachPartyProgress
    {
        get
        {
            if (firstUnlockBeachPartyProgress == null)
            {
                firstUnlockBeachPartyProgress = PartyDataTool.GetObject("FirstUnlockBeachPartyProgress", new List<string>()) as List<string>;
            }
            return firstUnlockBeachPartyProgress;
        }
    }

    public static void FistPlayUnlockBeachBuilding(string building)
    {
        if (firstUnlockBeachPartyProgress == null)
        {
            firstUnlockBeachPartyProgress = PartyDataTool.GetObject("FirstUnlockBeachPartyProgress", new List<string>()) as List<string>;
        }
        if (!firstUnlockBeachPartyProgress.Contains(building))
        {
            firstUnlockBeachPartyProgress.Add(building);
        }

        // Saved on every call, whether or not the id was new.
        PartyDataTool.SetObject("FirstUnlockBeachPartyProgress", firstUnlockBeachPartyProgress);
    }

    /// <summary>
    /// Stored separately; nothing in this class links it to the contents of the progress list.
    /// </summary>
    public static bool HasSendFirstUnlockBeachPartyProgress
    {
        get
        {
            return PartyDataTool.GetBool("HasSendFirstUnlockBeachPartyProgress");
        }
        set
        {
            PartyDataTool.SetBool("HasSendFirstUnlockBeachPartyProgress", value);
        }
    }

    #endregion FirstUnlockBeachPartyProgress

    #region FirstUnlockHalloweenPartyProgress

    /// <summary>
    /// Halloween version of the first-unlock list, following the same pattern and key handling.
    /// </summary>
    private static List<string> firstUnlockHalloweenPartyProgress;
    public static List<string> FirstUnlockHalloweenPartyProgress
    {
        get
        {
            if (firstUnlockHalloweenPartyProgress == null)
            {
                firstUnlockHalloweenPartyProgress = PartyDataTool.GetObject("FirstUnlockHalloweenPartyProgress", new List<string>()) as List<string>;
            }
            return firstUnlockHalloweenPartyProgress;
        }
    }

    public static void FistPlayUnlockHalloweenBuilding(string building)
    {
        if (firstUnlockHalloweenPartyProgress == null)
        {
            firstUnlockHalloweenPartyProgress = PartyDataTool.GetObject("FirstUnlockHalloweenPartyProgress", new List<string>()) as List<string>;
        }
        if (!firstUnlockHalloweenPartyProgress.Contains(building))
        {
            firstUnlockHalloweenPartyProgress.Add(building);
        }

        PartyDataTool.SetObject("FirstUnlockHalloweenPartyProgress", firstUnlockHalloweenPartyProgress);
    }

    public static bool HasSendFirstUnlockHalloweenPartyProgress
    {
        get
        {
            return PartyDataTool.GetBool("HasSendFirstUnlockHalloweenPartyProgress");
        }
        set
        {
            PartyDataTool.SetBool("HasSendFirstUnlockHalloweenPartyProgress", value);
        }
    }

    #endregion FirstUnlockHalloweenPartyProgress

    /// <summary>
    /// Parties entered at least once, kept in first-entry order because new entries are appended.
    /// </summary>
    private static List<PartyTypeEnum> enteredParty;
    public static List<PartyTypeEnum> EnteredParty
    {
        get
        {
            if (enteredParty == null)
            {
                enteredParty = PartyDataTool.GetObject("EnteredParty", new List<PartyTypeEnum>()) as List<PartyTypeEnum>;
            }
            return enteredParty;
        }
    }

    public static void EnterParty(PartyTypeEnum partyType)
    {
        if (enteredParty == null)
        {
            enteredParty = PartyDataTool.GetObject("EnteredParty", new List<PartyTypeEnum>()) as List<PartyTypeEnum>;
        }

        // Storage is written only for a newly entered party, so a repeat entry causes no save.
        if (!enteredParty.Contains(partyType))
        {
            enteredParty.Add(partyType);

            PartyDataTool.SetObject("EnteredParty", enteredParty);
        }
    }

    public static string CurrentGameEnterParty
    {
        get
        {
            // Passes string.Empty as the fallback when nothing has been stored.
            return PartyDataTool.GetString("CurrentGameEnterParty", string.Empty);
        }
        set
        {
            PartyDataTool.SetString("CurrentGameEnterParty", value);
        }
    }
}
