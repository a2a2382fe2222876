using SavingData;
using UnityEngine;

namespace Party
{
    /// <summary>
    /// 有衣服切換的角色
    /// </summary>
    public class PartyCharacterClothManager : Singleton<PartyCharacterClothManager>
    {
        /// <summary>
        /// Lookup table for cloth prefabs; every getter below reads it, so it must be assigned
        /// before any call.
        /// </summary>
        public PartyPlayerClothesData ClothesData;

        /// <summary>
        /// 取得角色UI用的衣服Prefab
        /// </summary>
        /// <param name="character"></param>
        /// <param name="cloth"></param>
        /// <returns></returns>
        public GameObject GetUICloth(CharactersEnum character, CharacterClothesEnum cloth)
        {
            // The high variant is used for UI, the low variant for characters placed in the scene.
            return ClothesData.GetHighCloth(character, cloth);
        }

        /// <summary>
        /// 取得角色場景用的衣服Prefab
        /// </summary>
        /// <param name="character"></param>
        /// <param name="cloth"></param>
        /// <returns></returns>
        public GameObject GetSceneCloth(CharactersEnum character, CharacterClothesEnum cloth)
        {
            return ClothesData.GetLowCloth(character, cloth);
        }

        /// <summary>
        /// 取得角色UI用的衣服Prefab
        /// </summary>
        /// <param name="character"></param>
        /// <param name="cloth"></param>
        /// <returns></returns>
        public PartyPlayerClothItem GetUIClothItem(CharactersEnum character, CharacterClothesEnum cloth)
        {
            return ClothesData.GetHighClothItem(character, cloth);
        }

        /// <summary>
        /// 取得角色場景用的衣服Prefab
        /// </summary>
        /// <param name="character"></param>
        /// <param name="cloth"></param>
        /// <returns></returns>
        public PartyPlayerClothItem GetSceneClothItem(CharactersEnum character, CharacterClothesEnum cloth)
        {
            // Returns the item rather than the prefab, so callers can also read flags such as
            // whether the hat must hide.
            return ClothesData.GetLowClothItem(character, cloth);
        }
    }
}
