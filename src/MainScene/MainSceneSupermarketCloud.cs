/*
 * Slides a cloud between two local positions with two-second DOTween moves, calling an optional
 * callback when each move ends. SetCloudMoveAway jumps straight to the end position with no tween.
 */
using DG.Tweening;
using UnityEngine;

namespace MainScene
{
    public class MainSceneSupermarketCloud : MonoBehaviour
    {
        public Vector3 CloudEndPosition;

        public Vector3 CloudStartPosition;

        void Start()
        {

        }

        void Update()
        {

        }

        public void MoveAway(TweenCallback callback = null)
        {
            transform.DOLocalMove(CloudEndPosition, 2f).OnComplete(callback);
        }

        public void MoveBack(TweenCallback callback = null)
        {
            transform.DOLocalMove(CloudStartPosition, 2f).OnComplete(callback);
        }

        public void SetCloudMoveAway()
        {
            transform.localPosition = CloudEndPosition;
        }
    }
}
