using System;
using UnityEngine;

namespace Party
{
    /// <summary>
    /// The characters of the character list, in their order, each in its outfit.
    /// </summary>
    public class PartyPlayerOrderData : ScriptableObject
    {
        /// <summary>
        /// One card of the list: a character and its outfit.
        /// </summary>
        [Serializable]
        public class PlayerWithCloth
        {
            public CharactersEnum CharacterType;
            public CharacterClothesEnum CharacterCloth;
        }

        public PlayerWithCloth[] PlayerOrder;
    }
}
