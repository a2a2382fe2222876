using System;
using UnityEngine;

namespace Party
{
    /// <summary>
    /// One outfit of one character: the cloth model and whether the hat hides under it.
    /// </summary>
    [Serializable]
    public class PartyPlayerClothItem
    {
        public CharactersEnum PlayerType;
        public CharacterClothesEnum ClothType;
        public GameObject Cloth;
        public bool IsNeedHideHat;
    }
}
