using UnityEngine;

namespace Party
{
    /// <summary>
    /// The sign over a character showing the building it wants, always turned to the camera.
    /// </summary>
    public class PartyCharacterBillboard : MonoBehaviour
    {
        /// <summary>
        /// The picture of the building, from PartyCharacterTargetManager.ShowTarget.
        /// </summary>
        public RenderTexture CurrentTexture { get; set; }

        void LateUpdate()
        {
            transform.rotation = Camera.main.transform.rotation;
        }
    }
}
