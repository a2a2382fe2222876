using UnityEngine;

namespace Party {
    /// <summary>
    /// Holds no behaviour.
    /// </summary>
    public class PartyBuildingManager : MonoBehaviour {
        // Use this for initialization
        void Start() {

        }

        // Update is called once per frame
        void Update() {

        }
    }
}
