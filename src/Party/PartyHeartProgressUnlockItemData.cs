using System;
using UnityEngine;

namespace Party
{
    /// <summary>
    /// A reward given for hearts once every building is open: one dance effect, bowling toy or
    /// bowling buff, shown as RewardItem.
    /// </summary>
    [Serializable]
    public class PartyHeartProgressUnlockItemData
    {
        public int HeartNumber;
        public PartyDanceEffectEnum DanceEffect;
        public BowlingToys BowlingToy;
        public BowlingBUFFType BowlingBallBuff;
        public GameObject RewardItem;
    }
}
