using System;

namespace Party
{
    /// <summary>
    /// A locked building and the hearts that open it.
    /// </summary>
    [Serializable]
    public class PartyHeartProgressUnlockBuildingData
    {
        public PartyBuildingItem Building;
        public PartyBuildingEnum BuildingType;
        public int HeartNumber;
    }
}
