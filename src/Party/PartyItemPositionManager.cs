/*
 * Holds inspector-assigned spawn points in the party scene, grouped by category, and hands them
 * out as lists. Decorations are looked up by DecorateType. Food, toy, fruit and drink lookups
 * ignore each group's type list and merge the positions of all groups into one new list.
 */
using DataCenter;
using LorleVo.BaseDataV2;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Party
{
    [Serializable]
    public class PartyDecorationPosition
    {
        public DecorateType DecorationType;
        public List<GameObject> Positions;
    }

    [Serializable]
    public class PartyFoodPosition
    {
        public List<SnackType> FoodType;
        public List<GameObject> Positions;
    }

    [Serializable]
    public class PartyItemPosition
    {
        public List<ToyType> ItemType;
        public List<GameObject> Positions;
    }

    [Serializable]
    public class PartyFruitPosition
    {
        public List<FruitType> FuiteType;
        public List<GameObject> Positions;
    }

    [Serializable]
    public class PartyDrinkPosition
    {
        public List<Beverage> DrinkType;
        public List<GameObject> Positions;
    }

    public class PartyItemPositionManager : Singleton<PartyItemPositionManager>
    {
        public List<PartyDecorationPosition> DecorationPositions;
        public List<PartyFoodPosition> FoodPositions;
        public List<PartyItemPosition> ItemPositions;
        public List<PartyFruitPosition> FruitPositions;
        public List<PartyDrinkPosition> DrinkPositions;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Returns the first group with a matching type. List.Find returns null when nothing
        /// matches, so reading Positions then throws a NullReferenceException. The configured list
        /// itself is returned, so changes made by a caller affect it.
        /// </summary>
        public List<GameObject> GetDecorationPosition(DecorateType type)
        {
            return DecorationPositions.Find(x => x.DecorationType == type).Positions;
        }

        /// <summary>
        /// Concatenates the groups' positions in inspector order into a fresh list, so callers can
        /// change the result without touching the configuration; with no groups the result is
        /// empty.
        /// </summary>
        public List<GameObject> GetFoodPosition()
        {
            List<GameObject> result = new List<GameObject>();
            for (int i = 0; i < FoodPositions.Count; i++)
            {
                result.AddRange(FoodPositions[i].Positions);
            }

            return result;
        }

        public List<GameObject> GetItemPosition()
        {
            List<GameObject> result = new List<GameObject>();
            for (int i = 0; i < ItemPositions.Count; i++)
            {
                result.AddRange(ItemPositions[i].Positions);
            }

            return result;
        }

        public List<GameObject> GetFruitPosition()
        {
            List<GameObject> result = new List<GameObject>();
            for (int i = 0; i < FruitPositions.Count; i++)
            {
                result.AddRange(FruitPositions[i].Positions);
            }

            return result;
        }

        public List<GameObject> GetDrinkPosition()
        {
            List<GameObject> result = new List<GameObject>();
            for (int i = 0; i < DrinkPositions.Count; i++)
            {
                result.AddRange(DrinkPositions[i].Positions);
            }

            return result;
        }
    }
}
