/*
 * While isFollow is set, keeps this object at a fixed world offset from playerTransform and
 * detaches it from any parent.
 */
using UnityEngine;
namespace Shopping
{
    public class FollowCamera : MonoBehaviour
    {
        public bool isFollow;
        public Transform playerTransform = null;
        private Vector3 offset;
        private Vector3 rotateOffset;
        private bool isHasRecord = false;

        void Start()
        {
            // The offset is measured from SubSceneManager's current player, not from
            // playerTransform, when Start runs.
            offset = transform.position - SubSceneManager.Instance.m_playerControl.m_currentPlayer.transform.position;

            rotateOffset = transform.localEulerAngles;
        }
        public void LateUpdate()
        {

            if (isFollow == true)
            {
                transform.parent = null;
                transform.position = playerTransform.position + offset;
            }

        }



    }

}
