using System.Collections.Generic;
using Party;
using UnityEngine;

namespace SavingData
{
    /// <summary>
    /// The outfits of every character: high-poly ones for the UI, low-poly ones for the scene.
    /// </summary>
    public class PartyPlayerClothesData : ScriptableObject
    {
        public List<PartyPlayerClothItem> HighClothes;
        public List<PartyPlayerClothItem> LowClothes;

        /// <summary>
        /// The UI outfit, or null when there is none.
        /// </summary>
        public PartyPlayerClothItem GetHighClothItem(CharactersEnum character, CharacterClothesEnum cloth)
        {
            return HighClothes.Find(x => x.PlayerType == character && x.ClothType == cloth);
        }

        /// <summary>
        /// The scene outfit, or null when there is none.
        /// </summary>
        public PartyPlayerClothItem GetLowClothItem(CharactersEnum character, CharacterClothesEnum cloth)
        {
            return LowClothes.Find(x => x.PlayerType == character && x.ClothType == cloth);
        }

        public GameObject GetHighCloth(CharactersEnum character, CharacterClothesEnum cloth)
        {
            PartyPlayerClothItem _item = GetHighClothItem(character, cloth);
            return _item != null ? _item.Cloth : null;
        }

        public GameObject GetLowCloth(CharactersEnum character, CharacterClothesEnum cloth)
        {
            PartyPlayerClothItem _item = GetLowClothItem(character, cloth);
            return _item != null ? _item.Cloth : null;
        }
    }
}
