// A plain stand-in for part of Unity's engine (Camera), written for this project.

namespace UnityEngine
{
    /// <summary>What a camera clears before drawing.</summary>
    public enum CameraClearFlags
    {
        /// <summary>
        /// Only Skybox is defined in this stub; Unity's enum also has SolidColor, Depth and
        /// Nothing.
        /// </summary>
        Skybox = 1,
    }

    /// <summary>A camera: nothing is rendered, but its projection is real.</summary>
    public class Camera : Behaviour
    {
        private float m_Aspect;
        private bool m_AspectSet;

        public bool orthographic;

        public float orthographicSize = 5f;

        public float fieldOfView = 60f;

        public float nearClipPlane = 0.3f;

        public float farClipPlane = 1000f;

        public float depth;

        public int cullingMask = -1;

        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 1f);

        public RenderTexture targetTexture;

        public Rect rect = new Rect(0f, 0f, 1f, 1f);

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
        private float TargetWidth => targetTexture != null ? targetTexture.width : Screen.width;

        /// <summary>Height of what the camera renders to: its target texture, or the screen.</summary>
        private float TargetHeight => targetTexture != null ? targetTexture.height : Screen.height;

        public int pixelWidth => Mathf.RoundToInt(pixelRect.width);

        public int pixelHeight => Mathf.RoundToInt(pixelRect.height);

        /// <summary>Renders the camera once.</summary>
        public void Render()
        {
        }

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

        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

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

        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));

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
