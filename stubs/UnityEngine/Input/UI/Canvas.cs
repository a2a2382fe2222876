// A plain stand-in for part of Unity's engine (Canvas, RenderMode), written for this project.
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>How a canvas is placed.</summary>
    public enum RenderMode
    {
        /// <summary>Over the screen: the canvas's world units are screen pixels.</summary>
        ScreenSpaceOverlay = 0,
        /// <summary>In front of a camera, at planeDistance, filling its view.</summary>
        ScreenSpaceCamera = 1,
        /// <summary>An object in the world, seen through a camera like any other.</summary>
        WorldSpace = 2
    }

    /// <summary>
    /// The root of a UI hierarchy. Nothing is drawn, but as in Unity a root canvas in a screen
    /// space mode drives its own RectTransform: overlay canvases cover the screen in pixels
    /// (origin bottom left), camera canvases fill their camera's view at planeDistance. The
    /// rectangle is screen size divided by scaleFactor (a CanvasScaler on the object sets it).
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        private float m_ScaleFactor = 1f;

        static Canvas()
        {
            Host.FrameUpdate += ForceUpdateCanvases;
        }

        /// <summary>How the canvas is placed.</summary>
        public RenderMode renderMode
        {
            get { return m_RenderMode; }
            set
            {
                m_RenderMode = value;
                DriveRoot();
            }
        }

        /// <summary>The camera of a screen space camera or world space canvas.</summary>
        public Camera worldCamera;

        /// <summary>Distance of a screen space camera canvas in front of its camera.</summary>
        public float planeDistance = 100f;

        /// <summary>Order among canvases: higher is drawn (and hit) first.</summary>
        public int sortingOrder;

        /// <summary>Whether a nested canvas uses its own sortingOrder.</summary>
        public bool overrideSorting;

        /// <summary>Sorting layer id; data only.</summary>
        public int sortingLayerID;

        /// <summary>Sorting layer name; data only.</summary>
        public string sortingLayerName = "Default";

        /// <summary>Pixels per unit of sprites at scale 1.</summary>
        public float referencePixelsPerUnit = 100f;

        /// <summary>Whether UI snaps to pixels; data only.</summary>
        public bool pixelPerfect;

        /// <summary>Scale of the canvas against screen pixels.</summary>
        public float scaleFactor
        {
            get { return m_ScaleFactor; }
            set { m_ScaleFactor = value > 0f ? value : 1f; }
        }

        /// <summary>Whether no canvas above this one in the hierarchy exists.</summary>
        public bool isRootCanvas
        {
            get { return ParentCanvas() == null; }
        }

        /// <summary>The top canvas of this canvas's hierarchy.</summary>
        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                Canvas parent = ParentCanvas();
                while (parent != null)
                {
                    root = parent;
                    parent = parent.ParentCanvas();
                }
                return root;
            }
        }

        /// <summary>The canvas's pixel rectangle on the screen (screen space canvases).</summary>
        public Rect pixelRect
        {
            get
            {
                Camera camera = rootCanvas.m_RenderMode == RenderMode.ScreenSpaceCamera ? rootCanvas.worldCamera : null;
                return camera != null ? camera.pixelRect : new Rect(0f, 0f, Screen.width, Screen.height);
            }
        }

        /// <summary>
        /// The camera a pointer raycast goes through: none for overlay canvases (or camera
        /// canvases without a camera), the world camera or else Camera.main for world canvases.
        /// </summary>
        internal Camera EventCamera
        {
            get
            {
                Canvas root = rootCanvas;
                if (root.m_RenderMode == RenderMode.ScreenSpaceOverlay)
                {
                    return null;
                }
                if (root.m_RenderMode == RenderMode.ScreenSpaceCamera)
                {
                    return root.worldCamera;
                }
                return root.worldCamera != null ? root.worldCamera : Camera.main;
            }
        }

        /// <summary>The nearest enabled canvas above this one, or null.</summary>
        private Canvas ParentCanvas()
        {
            Transform t = transform.parent;
            while (t != null)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    return canvas;
                }
                t = t.parent;
            }
            return null;
        }

        /// <summary>Places every root canvas for the current screen and cameras.</summary>
        public static void ForceUpdateCanvases()
        {
            foreach (Canvas canvas in Object.FindObjectsOfType<Canvas>())
            {
                canvas.DriveRoot();
            }
        }

        private void Awake()
        {
            DriveRoot();
        }

        private void OnEnable()
        {
            DriveRoot();
        }

        /// <summary>
        /// Places a root screen space canvas: its rectangle, position, rotation and scale.
        /// </summary>
        internal void DriveRoot()
        {
            if (this == null || !enabled || m_RenderMode == RenderMode.WorldSpace || !isRootCanvas)
            {
                return;
            }
            RectTransform rt = transform as RectTransform;
            if (rt == null)
            {
                return;
            }
            CanvasScaler scaler = GetComponent<CanvasScaler>();
            if (scaler != null && scaler.enabled)
            {
                scaleFactor = scaler.ComputeScaleFactor(this);
            }
            Camera camera = m_RenderMode == RenderMode.ScreenSpaceCamera ? worldCamera : null;
            Rect pixels = camera != null ? camera.pixelRect : new Rect(0f, 0f, Screen.width, Screen.height);
            Vector2 size = new Vector2(pixels.width / m_ScaleFactor, pixels.height / m_ScaleFactor);
            Vector3 position;
            Quaternion rotation;
            float scale;
            if (camera == null)
            {
                position = new Vector3(pixels.x + pixels.width * 0.5f, pixels.y + pixels.height * 0.5f, 0f);
                rotation = Quaternion.identity;
                scale = m_ScaleFactor;
            }
            else
            {
                Transform view = camera.transform;
                position = view.position + view.forward * planeDistance;
                rotation = view.rotation;
                float worldHeight = camera.orthographic
                    ? camera.orthographicSize * 2f
                    : 2f * planeDistance * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
                scale = size.y > 0f ? worldHeight / size.y : 1f;
            }
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = size;
            Transform parent = rt.parent;
            if (parent == null)
            {
                rt.localScale = new Vector3(scale, scale, scale);
            }
            else
            {
                Vector3 parentScale = parent.lossyScale;
                rt.localScale = new Vector3(Divide(scale, parentScale.x), Divide(scale, parentScale.y), Divide(scale, parentScale.z));
            }
            rt.rotation = rotation;
            rt.position = position;
        }

        private static float Divide(float a, float b)
        {
            return Mathf.Abs(b) > 1e-9f ? a / b : a;
        }
    }
}
