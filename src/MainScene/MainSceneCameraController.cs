/*
 * Drives the main-scene orthographic camera. Awake places it horizontally by screen aspect and
 * saves that position and size as the home view. CameraFollowTarget makes LateUpdate pan toward a
 * target whenever it leaves a central box. ZoomInCameraToTarget stops following and tweens
 * position and size over 2 s, and ZoomOutCameraToNormal tweens back to the saved home view.
 */
using DG.Tweening;
using UnityEngine;

namespace MainScene
{
    /// <summary>
    /// 主场景相机控制
    /// </summary>
    public class MainSceneCameraController : MonoBehaviour
    {
        //屏幕比例
        private float aspect;
        //相机组件
        private Camera mainCamera;

        //短屏幕（4:3）的x轴位置
        public float ShortCameraXPos = -3.34f;
        //长屏幕（16:9）的x轴位置
        public float LongCameraXPos = -1.74f;

        //相机聚焦的缩放大小
        public float ZoomInValue = 4;

        /// <summary>
        /// While true, LateUpdate pans toward followTarget, which must then be non-null.
        /// </summary>
        private bool isFollow;
        //跟踪的目标
        private Transform followTarget;
        //跟踪的目标屏幕坐标
        private Vector3 followTargetPosition;

        //原始位置
        private Vector3 cameraOriginalPosition;
        //原始大小
        private float originalOrthoSize;

        /// <summary>
        /// Aspect ratios at which the Inspector x positions apply exactly; other aspects are
        /// interpolated or extrapolated from them.
        /// </summary>
        private float longScreenRate = 16 / 9f;
        private float shortScreenRate = 4 / 3f;

        private void Awake()
        {
            mainCamera = GetComponent<Camera>();
            aspect = mainCamera.aspect;

            //计算y=ax+b变化
            float _rateSpan = longScreenRate - shortScreenRate;
            float _xPosSpan = LongCameraXPos - ShortCameraXPos;
            float _xPosPerRate = _xPosSpan / _rateSpan;

            originalOrthoSize = mainCamera.orthographicSize;
            cameraOriginalPosition = transform.position;
            // Linear in aspect. With the default values, the 4/9 aspect span maps to 1.6 x units,
            // 3.6 per unit of aspect: 4:3 gives -3.34, 16:9 gives -1.74, 3:2 gives -3.34 + 0.167 ×
            // 3.6 = -2.74, and 2:1 extrapolates to -0.94.
            cameraOriginalPosition.x = (aspect - shortScreenRate) * _xPosPerRate + ShortCameraXPos;
            transform.position = cameraOriginalPosition;
        }

        private void LateUpdate()
        {
            if (isFollow)
            {
                //获取相机当前位置
                followTargetPosition = transform.position;

                //获取目标在屏幕上的位置
                Vector3 _viewportPoint = mainCamera.WorldToViewportPoint(followTarget.position);

                //跟踪配置:保持目标在相机视野可视范围20%以内
                if (Mathf.Abs(0.5f - _viewportPoint.x) > 0.2f)
                {
                    //如果在x坐标小于30%或大于70%
                    if (_viewportPoint.x > 0.5f)
                    {
                        _viewportPoint.x = 0.7f;
                    }
                    else
                    {
                        _viewportPoint.x = 0.3f;
                    }

                    //计算差值
                    followTargetPosition.x -= mainCamera.ViewportToWorldPoint(_viewportPoint).x - followTarget.position.x;
                }

                //跟踪配置:保持目标在相机视野可视范围10%以内
                if (Mathf.Abs(0.5f - _viewportPoint.y) > 0.1f)
                {
                    //如果在y坐标小于40%或大于60%
                    if (_viewportPoint.y > 0.5f)
                    {
                        _viewportPoint.y = 0.6f;
                    }
                    else
                    {
                        _viewportPoint.y = 0.4f;
                    }

                    //计算差值
                    followTargetPosition.y -= mainCamera.ViewportToWorldPoint(_viewportPoint).y - followTarget.position.y;
                }

                //相机移动
                transform.position = Vector3.Lerp(transform.position, followTargetPosition, Time.deltaTime * 5.0f);
            }
        }

        /// <summary>
        /// 将镜头拉进
        /// </summary>
        /// <param name="targetPosition">目标位置</param>
        /// <param name="callback">结束方法</param>
        public void ZoomInCameraToTarget(Vector3 targetPosition, TweenCallback callback = null)
        {
            isFollow = false;
            // Keeps the camera's own depth so only x and y change.
            targetPosition.z = transform.position.z;
            transform.DOMove(targetPosition, 2);
            // Both tweens last 2 s, so the callback on the size tween also marks the end of the
            // move.
            mainCamera.DOOrthoSize(ZoomInValue, 2).OnComplete(callback);
        }

        /// <summary>
        /// 镜头拉出
        /// </summary>
        /// <param name="callback"></param>
        public void ZoomOutCameraToNormal(TweenCallback callback = null)
        {
            transform.DOMove(cameraOriginalPosition, 2);
            mainCamera.DOOrthoSize(originalOrthoSize, 2).OnComplete(callback);
        }

        /// <summary>
        /// 跟踪目标
        /// </summary>
        /// <param name="target"></param>
        public void CameraFollowTarget(Transform target)
        {
            followTarget = target;
            
            isFollow = true;

            followTargetPosition = transform.position;
        }

        public void CanceFollow()
        {
            isFollow = false;
        }

    }
}
