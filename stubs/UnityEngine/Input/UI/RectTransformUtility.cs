// A plain stand-in for part of Unity's engine (RectTransformUtility), written for this project.
namespace UnityEngine
{
    /// <summary>Screen points against UI rectangles.</summary>
    public static class RectTransformUtility
    {
        public static Ray ScreenPointToRay(Camera cam, Vector2 screenPos)
        {
            if (cam != null)
            {
                return cam.ScreenPointToRay(screenPos);
            }
            return new Ray(new Vector3(screenPos.x, screenPos.y, -100f), Vector3.forward);
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector2.zero;
            float distance;
            Ray ray = ScreenPointToRay(cam, screenPoint);
            if (!RayToPlane(rect, ray, out distance))
            {
                return false;
            }
            worldPoint = ray.GetPoint(distance);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 worldPoint;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out worldPoint))
            {
                return false;
            }
            Vector3 local = rect.InverseTransformPoint(worldPoint);
            localPoint = new Vector2(local.x, local.y);
            return true;
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
            {
                return new Vector2(worldPoint.x, worldPoint.y);
            }
            Vector3 screen = cam.WorldToScreenPoint(worldPoint);
            return new Vector2(screen.x, screen.y);
        }

        /// <summary>Distance along the ray to the rectangle's plane; false if parallel or behind.</summary>
        internal static bool RayToPlane(RectTransform rect, Ray ray, out float distance)
        {
            distance = 0f;
            Vector3 normal = rect.rotation * Vector3.back;
            float facing = Vector3.Dot(normal, ray.direction);
            if (Mathf.Abs(facing) < 1e-6f)
            {
                return false;
            }
            distance = Vector3.Dot(rect.position - ray.origin, normal) / facing;
            return distance >= 0f;
        }
    }
}
