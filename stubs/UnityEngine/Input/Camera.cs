// A plain stand-in for part of Unity's engine (Camera), written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// What a camera clears before drawing. Nothing is drawn here; kept as data.
    /// </summary>
    public enum CameraClearFlags
    {
        /// <summary>Clear with the skybox.</summary>
        Skybox = 1,
        /// <summary>Clear with the background colour.</summary>
        SolidColor = 2,
        /// <summary>Clear only the depth.</summary>
        Depth = 3,
        /// <summary>Clear nothing.</summary>
        Nothing = 4
    }

    /// <summary>
    /// A camera: nothing is rendered, but its projection is real. The camera looks along its
    /// transform's +Z, screen pixels start at the bottom left, and the z of a screen or viewport
    /// point is the distance in front of the camera along its forward axis.
    /// </summary>
    public class Camera : Behaviour
    {
        private float m_Aspect;
        private bool m_AspectSet;

        /// <summary>True for an orthographic projection, false for perspective.</summary>
        public bool orthographic;

        /// <summary>Half the vertical size of the view in world units (orthographic).</summary>
        public float orthographicSize = 5f;

        /// <summary>Vertical field of view in degrees (perspective).</summary>
        public float fieldOfView = 60f;

        /// <summary>Distance of the near clipping plane.</summary>
        public float nearClipPlane = 0.3f;

        /// <summary>Distance of the far clipping plane.</summary>
        public float farClipPlane = 1000f;

        /// <summary>Draw order among cameras: higher draws later (on top).</summary>
        public float depth;

        /// <summary>Layers the camera sees (also the layers its pointer raycasts hit).</summary>
        public int cullingMask = -1;

        /// <summary>What the camera clears; data only.</summary>
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        /// <summary>Background colour; data only.</summary>
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 1f);

        /// <summary>The texture the camera renders into instead of the screen; data only.</summary>
        public RenderTexture targetTexture;

        /// <summary>Normalized viewport rectangle on the screen (0..1).</summary>
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        /// <summary>
        /// The first enabled camera on an active GameObject tagged "MainCamera", or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera[] cameras = Object.FindObjectsOfType<Camera>();
                for (int i = 0; i < cameras.Length; i++)
                {
                    Camera camera = cameras[i];
                    if (camera != null && camera.enabled && camera.gameObject.activeInHierarchy && camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>Every enabled camera on an active GameObject.</summary>
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> result = new List<Camera>();
                Camera[] cameras = Object.FindObjectsOfType<Camera>();
                for (int i = 0; i < cameras.Length; i++)
                {
                    if (cameras[i] != null && cameras[i].enabled && cameras[i].gameObject.activeInHierarchy)
                    {
                        result.Add(cameras[i]);
                    }
                }
                return result.ToArray();
            }
        }

        /// <summary>Number of enabled cameras.</summary>
        public static int allCamerasCount
        {
            get { return allCameras.Length; }
        }

        /// <summary>
        /// Width divided by height; the pixel rectangle's ratio unless set explicitly.
        /// </summary>
        public float aspect
        {
            get
            {
                if (m_AspectSet)
                {
                    return m_Aspect;
                }
                float height = pixelHeight;
                return height > 0f ? pixelWidth / height : 1f;
            }
            set
            {
                m_Aspect = value;
                m_AspectSet = true;
            }
        }

        /// <summary>Goes back to the aspect computed from the screen.</summary>
        public void ResetAspect()
        {
            m_AspectSet = false;
        }

        /// <summary>The camera's rectangle on the screen (or its target texture), in pixels.</summary>
        public Rect pixelRect
        {
            get
            {
                float width = TargetWidth;
                float height = TargetHeight;
                return new Rect(rect.x * width, rect.y * height, rect.width * width, rect.height * height);
            }
            set
            {
                float width = TargetWidth;
                float height = TargetHeight;
                rect = new Rect(value.x / width, value.y / height, value.width / width, value.height / height);
            }
        }

        /// <summary>Width of what the camera renders to: its target texture, or the screen.</summary>
        private float TargetWidth
        {
            get { return targetTexture != null ? targetTexture.width : Screen.width; }
        }

        /// <summary>Height of what the camera renders to: its target texture, or the screen.</summary>
        private float TargetHeight
        {
            get { return targetTexture != null ? targetTexture.height : Screen.height; }
        }

        /// <summary>Width of the camera's pixel rectangle.</summary>
        public int pixelWidth
        {
            get { return Mathf.RoundToInt(pixelRect.width); }
        }

        /// <summary>Height of the camera's pixel rectangle.</summary>
        public int pixelHeight
        {
            get { return Mathf.RoundToInt(pixelRect.height); }
        }

        /// <summary>Renders the camera once. Nothing is drawn in this stand-in.</summary>
        public void Render()
        {
        }

        /// <summary>World point to viewport space (0..1 across the view, z = distance ahead).</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfHeight;
            float halfWidth;
            if (orthographic)
            {
                halfHeight = orthographicSize;
            }
            else
            {
                float z = Mathf.Abs(local.z) < 1e-6f ? 1e-6f : local.z;
                halfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
            }
            halfWidth = halfHeight * aspect;
            return new Vector3(0.5f + 0.5f * local.x / halfWidth, 0.5f + 0.5f * local.y / halfHeight, local.z);
        }

        /// <summary>Viewport point (z = distance ahead of the camera) to world space.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float halfHeight = orthographic
                ? orthographicSize
                : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
            float halfWidth = halfHeight * aspect;
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * halfWidth, (position.y - 0.5f) * 2f * halfHeight, position.z);
            return t.position + t.rotation * local;
        }

        /// <summary>World point to screen pixels (z = distance ahead of the camera).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        /// <summary>Screen pixels (z = distance ahead of the camera) to a world point.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        /// <summary>Screen pixels to viewport space; z is kept.</summary>
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect pixels = pixelRect;
            float width = pixels.width > 0f ? pixels.width : 1f;
            float height = pixels.height > 0f ? pixels.height : 1f;
            return new Vector3((position.x - pixels.x) / width, (position.y - pixels.y) / height, position.z);
        }

        /// <summary>Viewport space to screen pixels; z is kept.</summary>
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect pixels = pixelRect;
            return new Vector3(pixels.x + position.x * pixels.width, pixels.y + position.y * pixels.height, position.z);
        }

        /// <summary>
        /// The ray from the near clipping plane through a screen point (z ignored).
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }

        /// <summary>
        /// The ray from the near clipping plane through a viewport point (z ignored).
        /// </summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            Transform t = transform;
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 direction;
            if (orthographic)
            {
                direction = t.rotation * Vector3.forward;
            }
            else
            {
                direction = (ViewportToWorldPoint(new Vector3(position.x, position.y, 1f)) - t.position).normalized;
            }
            return new Ray(origin, direction);
        }
    }
}
