using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace MainScene
{
    /// <summary>
    /// 车: carries the scene character along a path.
    /// </summary>
    public class MainSceneCar : MonoBehaviour
    {
        /// <summary>
        /// Driving speed in units per second.
        /// </summary>
        public float Speed = 2f;

        /// <summary>
        /// Puts the car at the first point with the character on it, drives along the points and
        /// calls back on arrival.
        /// </summary>
        public void Init(List<Transform> pathPoints, Transform character, TweenCallback callback)
        {
            Vector3[] _points = new Vector3[pathPoints.Count];
            float _length = 0;
            for (int i = 0; i < pathPoints.Count; i++)
            {
                _points[i] = pathPoints[i].position;
                if (i > 0)
                {
                    _length += Vector3.Distance(_points[i - 1], _points[i]);
                }
            }

            transform.position = _points[0];
            character.SetParent(transform);
            character.localPosition = Vector3.zero;

            transform.DOKill();
            transform.DOPath(_points, _length / Speed, PathType.Linear, PathMode.Full3D, 10, Color.red)
                .SetEase(Ease.Linear)
                .SetLookAt(0.01f)
                .OnComplete(callback);
        }
    }
}
