/*
 * Draws a dotted guide line along a NavMeshAgent's current path, with an arrow at the end that
 * faces the target. Init or ResetPath starts a coroutine. About once a second it turns the agent's
 * path corners into evenly spaced points, places pooled dot objects on all but the last point, and
 * puts the arrow on the last one. Init must run before ResetPath, because only Init creates the
 * dot pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Party
{
    public class PartyGuidePathItem : MonoBehaviour
    {
        public GameObject PointPrefab;
        public GameObject ArrowPrefab;

        /// <summary>
        /// World distance between neighbouring dots, and the step used to walk each path segment.
        /// </summary>
        private float pointSpacing = 0.6f;
        private GameObject arrowItem;
        /// <summary>
        /// Pool of dot objects. It only grows, and dots it does not need are deactivated rather
        /// than destroyed.
        /// </summary>
        private List<GameObject> pointItem;
        /// <summary>
        /// Handle of the running path loop, kept so ResetPath can stop it before starting a new
        /// one.
        /// </summary>
        private Coroutine updatePathCoroutine;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
        }

        public void Init(NavMeshAgent agent, Vector3 target)
        {
            if (pointItem == null)
            {
                pointItem = new List<GameObject>();
            }
            updatePathCoroutine = StartCoroutine(UpdatePath(agent, target));
        }

        public void ResetPath(NavMeshAgent agent, Vector3 target)
        {
            if (updatePathCoroutine != null)
            {
                StopCoroutine(updatePathCoroutine);
            }

            updatePathCoroutine = StartCoroutine(UpdatePath(agent, target));
        }

        private IEnumerator UpdatePath(NavMeshAgent agent, Vector3 target)
        {
            yield return null;

            if (arrowItem == null)
            {
                arrowItem = Utility.InstantiateGO(ArrowPrefab, transform);
            }

            while (true)
            {
                // Reads agent.path again on every pass, so the dots follow the path as it changes.
                List<Vector3> _points = CalculatePathPoints(agent.path.corners);

                // Dots cover every point except the last, which belongs to the arrow. Example: 5
                // points and an empty pool give 4 > 0, so 6 dots are created; 4 are placed and 2
                // are hidden.
                if ((_points.Count - 1) > pointItem.Count)
                {
                    int _offset = _points.Count - pointItem.Count + 1;
                    for (int i = 0; i < _offset; i++)
                    {
                        pointItem.Add(Utility.InstantiateGO(PointPrefab, transform));
                    }
                }
                for (int i = 0; i < pointItem.Count; i++)
                {
                    if (i < _points.Count - 1)
                    {
                        pointItem[i].SetActive(true);
                        pointItem[i].transform.position = _points[i];
                    }
                    else
                    {
                        pointItem[i].SetActive(false);
                    }
                }

                // With no path corners the list is empty, so all dots are hidden and the arrow
                // stays where it was.
                if (_points.Count > 0)
                {
                    arrowItem.transform.position = _points[_points.Count - 1];
                    arrowItem.transform.LookAt(target);

                    // Keeping only the yaw holds the arrow upright even when the target is higher
                    // or lower than the end of the path.
                    Vector3 _angle = arrowItem.transform.eulerAngles;
                    _angle.x = 0;
                    _angle.z = 0;
                    arrowItem.transform.eulerAngles = _angle;
                }

                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// Walks the corners backwards from the destination, carrying over how far past the last
        /// dot each corner lies. It then reverses the list so it runs from the agent's end to the
        /// destination, which is always last. Example with spacing 0.6 and one segment of length
        /// 1.5 from S to D: dots land at D, D, D+0.6u and D+1.2u (u points towards S). The
        /// duplicate is dropped, and the reversed result is D+1.2u, D+0.6u, D.
        /// </summary>
        private List<Vector3> CalculatePathPoints(Vector3[] points)
        {
            List<Vector3> resultPoints = new List<Vector3>();
            Vector3 _directionVector = Vector3.zero;
            float _totalLength = 0;
            int _pointCount = 0;
            // The count starts one spacing behind the destination, so the first dot lies on the
            // destination itself and the check below drops it.
            float _lastOffset = pointSpacing;

            if (points.Length > 0)
            {
                resultPoints.Add(points[points.Length - 1]);
                for (int i = points.Length - 1; i > 0; i--)
                {
                    _directionVector = points[i - 1] - points[i];
                    _totalLength = _directionVector.magnitude + _lastOffset;
                    _pointCount = (int)(_totalLength / pointSpacing);
                    if (_pointCount > 0)
                    {
                        // Nearest first, each one spacing past the last dot, measured along the path.
                        for (int j = 1; j <= _pointCount; j++)
                        {
                            Vector3 result = points[i] + _directionVector.normalized * (j * pointSpacing - _lastOffset);
                            resultPoints.Add(result);
                        }
                    }

                    // Carries the distance already walked since the last dot into the next
                    // segment, so spacing stays even across corners. In the example above, 2.1 %
                    // 0.6 leaves about 0.3.
                    _lastOffset = _totalLength % pointSpacing;
                }
            }

            if (resultPoints.Count > 1)
            {
                if (Vector3.Distance(resultPoints[0], resultPoints[1]) < pointSpacing)
                {
                    resultPoints.RemoveAt(1);
                }
            }

            resultPoints.Reverse();

            return resultPoints;
        }
    }
}
