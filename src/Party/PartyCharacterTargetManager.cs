using System.Collections.Generic;
using UnityEngine;

namespace Party
{
    /// <summary>
    /// Chooses the buildings characters want to go to and makes the pictures their billboards
    /// show.
    /// </summary>
    public class PartyCharacterTargetManager : MonoBehaviour
    {
        /// <summary>
        /// A random building of the party that is open and has places to play.
        /// </summary>
        public PartyBuildingEnum GetATarget()
        {
            List<PartyBuildingItem> _buildings = new List<PartyBuildingItem>(Singleton<PartySceneManager>.Instance.BuildingsInParty);
            _buildings.RemoveAll(x => !x.gameObject.activeSelf || x.PlayPosition.Count == 0);
            return _buildings.Count > 0 ? _buildings[Random.Range(0, _buildings.Count)].BuildingType : PartyBuildingEnum.None;
        }

        /// <summary>
        /// A picture of the building, named after it.
        /// </summary>
        public RenderTexture ShowTarget(PartyBuildingEnum type)
        {
            RenderTexture _texture = new RenderTexture(256, 256, 16);
            _texture.name = type.ToString();
            return _texture;
        }

        public void CloseTarget(RenderTexture texture)
        {
            if (texture != null)
            {
                Destroy(texture);
            }
        }
    }
}
