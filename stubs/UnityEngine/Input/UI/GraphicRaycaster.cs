// A plain stand-in for part of Unity's engine (UnityEngine.UI.GraphicRaycaster), written for this project.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Finds the UI graphics under a pointer.</summary>
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        public bool ignoreReversedGraphics = true;

        public override Camera eventCamera
        {
            get
            {
                Canvas canvas = GetComponent<Canvas>();
                return canvas != null ? canvas.EventCamera : null;
            }
        }

        public override int sortOrderPriority
        {
            get
            {
                Canvas canvas = GetComponent<Canvas>();
                return canvas != null && canvas.rootCanvas.renderMode == RenderMode.ScreenSpaceOverlay ? canvas.sortingOrder : int.MinValue;
            }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                return;
            }
            List<Hit> hits = new List<Hit>();
            Collect(canvas.rootCanvas, eventData.position, hits, canvas);
            Append(hits, eventData.position, resultAppendList);
        }

        /// <summary>A graphic under the pointer and how it sorts.</summary>
        private struct Hit
        {
            public Graphic Graphic;
            public Canvas Root;
            public Camera Camera;
            public int Depth;
            public int SortingOrder;
            public float Distance;
            public Vector3 Point;
            public int Order;
        }

        /// <summary>Adds the graphics of every enabled canvas under the pointer, sorted as Unity sorts them.</summary>
        internal static void RaycastCanvases(PointerEventData eventData, List<RaycastResult> results)
        {
            List<Hit> hits = new List<Hit>();
            foreach (Canvas canvas in Object.FindObjectsOfType<Canvas>())
            {
                if (canvas.enabled && canvas.isRootCanvas)
                {
                    canvas.DriveRoot();
                    Collect(canvas, eventData.position, hits, null);
                }
            }
            Append(hits, eventData.position, results);
        }

        /// <summary>Walks a root canvas's hierarchy in draw order and keeps the graphics hit.</summary>
        private static void Collect(Canvas root, Vector2 position, List<Hit> hits, Canvas only)
        {
            int depth = 0;
            Walk(root.transform, root, root, position, hits, only, ref depth);
        }

        private static void Walk(Transform t, Canvas root, Canvas canvas, Vector2 position, List<Hit> hits, Canvas only, ref int depth)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            Canvas own = t.GetComponent<Canvas>();
            if (own != null && own.enabled)
            {
                canvas = own;
            }
            GraphicRaycaster raycaster = canvas.GetComponent<GraphicRaycaster>();
            bool blocked = raycaster != null && !raycaster.enabled;
            foreach (Graphic graphic in t.GetComponents<Graphic>())
            {
                if (!graphic.isActiveAndEnabled)
                {
                    continue;
                }
                int order = depth++;
                if (blocked || !graphic.raycastTarget || (only != null && canvas != only))
                {
                    continue;
                }
                Camera camera = canvas.EventCamera;
                if (camera != null && !camera.pixelRect.Contains(position))
                {
                    continue;
                }
                RectTransform rt = graphic.rectTransform;
                if (rt == null)
                {
                    continue;
                }
                Ray ray = RectTransformUtility.ScreenPointToRay(camera, position);
                float distance;
                if (!RectTransformUtility.RayToPlane(rt, ray, out distance))
                {
                    continue;
                }
                Vector3 point = ray.GetPoint(distance);
                Vector3 local = rt.InverseTransformPoint(point);
                if (!rt.rect.Contains(new Vector2(local.x, local.y)))
                {
                    continue;
                }
                Hit hit = new Hit();
                hit.Graphic = graphic;
                hit.Root = root;
                hit.Camera = camera;
                hit.Depth = order;
                hit.SortingOrder = canvas.overrideSorting || canvas == root ? canvas.sortingOrder : root.sortingOrder;
                hit.Distance = camera != null ? Vector3.Distance(camera.transform.position, point) : 0f;
                hit.Point = point;
                hit.Order = hits.Count;
                hits.Add(hit);
            }
            for (int i = 0; i < t.childCount; i++)
            {
                Walk(t.GetChild(i), root, canvas, position, hits, only, ref depth);
            }
        }

        private static void Append(List<Hit> hits, Vector2 position, List<RaycastResult> results)
        {
            hits.Sort(Compare);
            foreach (Hit hit in hits)
            {
                RaycastResult result = new RaycastResult();
                result.gameObject = hit.Graphic.gameObject;
                result.module = hit.Root.GetComponent<GraphicRaycaster>();
                result.distance = hit.Distance;
                result.depth = hit.Depth;
                result.sortingOrder = hit.SortingOrder;
                result.worldPosition = hit.Point;
                result.worldNormal = hit.Graphic.transform.rotation * Vector3.back;
                result.screenPosition = position;
                result.eventCamera = hit.Camera;
                results.Add(result);
            }
        }

        private static int Compare(Hit a, Hit b)
        {
            if (a.Root != b.Root)
            {
                if (a.Camera != null && b.Camera != null && a.Camera != b.Camera && a.Camera.depth != b.Camera.depth)
                {
                    return b.Camera.depth.CompareTo(a.Camera.depth);
                }
                bool overlayA = a.Root.renderMode == RenderMode.ScreenSpaceOverlay || a.Camera == null;
                bool overlayB = b.Root.renderMode == RenderMode.ScreenSpaceOverlay || b.Camera == null;
                int priorityA = overlayA ? a.Root.sortingOrder : int.MinValue;
                int priorityB = overlayB ? b.Root.sortingOrder : int.MinValue;
                if (priorityA != priorityB)
                {
                    return priorityB.CompareTo(priorityA);
                }
            }
            if (a.SortingOrder != b.SortingOrder)
            {
                return b.SortingOrder.CompareTo(a.SortingOrder);
            }
            if (a.Root == b.Root && a.Depth != b.Depth)
            {
                return b.Depth.CompareTo(a.Depth);
            }
            if (a.Distance != b.Distance)
            {
                return a.Distance.CompareTo(b.Distance);
            }
            return a.Order.CompareTo(b.Order);
        }
    }
}
