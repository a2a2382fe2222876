/*
 * Keeps one guide path object in the scene and points it at a new agent and target each time a
 * character is sent somewhere.
 */
using UnityEngine;

namespace Party
{
    public class PartyGuidePathManager : Singleton<PartyGuidePathManager>
    {
        public PartyGuidePathItem PathItemPrefab;

        private PartyCharacter lastCharacter;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }

        public void CreatePath(NavMeshAgent agent, PartyCharacter character, Vector3 target)
        {
            // Only the first call uses Init, since lastCharacter is never cleared. Later calls
            // stop the previous character's move and restart the path.
            if (lastCharacter != null)
            {
                lastCharacter.StopMoveToBillboardBuilding();
                PathItemPrefab.gameObject.SetActive(true);
                PathItemPrefab.ResetPath(agent, target);
            }
            else
            {
                PathItemPrefab.gameObject.SetActive(true);
                PathItemPrefab.Init(agent, target);
            }

            lastCharacter = character;
        }

        public void RemovePath(PartyCharacter character)
        {
            // Deactivating the object also stops its path coroutine.
            PathItemPrefab.gameObject.SetActive(false);
        }
    }
}
