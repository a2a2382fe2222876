// A plain stand-in for part of Unity's engine (Canvas, RenderMode), written for this project.
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>How a canvas is placed.</summary>
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    /// <summary>The root of a UI hierarchy.</summary>
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        private float m_ScaleFactor = 1f;

        static Canvas() => Host.FrameUpdate += ForceUpdateCanvases;

        public RenderMode renderMode
        {
            get => m_RenderMode;
            set
            {
                m_RenderMode = value;
                DriveRoot();
            }
        }

        public Camera worldCamera;

        public float planeDistance = 100f;

        public int sortingOrder;

        public bool overrideSorting;

        public int sortingLayerID;

        public string sortingLayerName = "Default";

        public float referencePixelsPerUnit = 100f;

        public bool pixelPerfect;

        public float scaleFactor
        {
            get => m_ScaleFactor;
            set => m_ScaleFactor = value > 0f ? value : 1f;
        }

        public bool isRootCanvas => ParentCanvas() == null;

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

        public Rect pixelRect
        {
            get
            {
                Camera camera = rootCanvas.m_RenderMode == RenderMode.ScreenSpaceCamera ? rootCanvas.worldCamera : null;
                return camera != null ? camera.pixelRect : new Rect(0f, 0f, Screen.width, Screen.height);
            }
        }

        /// <summary>The camera a pointer raycast goes through.</summary>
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

        /// <summary>
        /// Unlike Unity, where this forces pending canvas layout and geometry updates, here it only
        /// re-places each root screen space canvas; the static constructor also runs it on every
        /// frame update.
        /// </summary>
        public static void ForceUpdateCanvases()
        {
            foreach (Canvas canvas in Object.FindObjectsOfType<Canvas>())
            {
                canvas.DriveRoot();
            }
        }

        private void Awake() => DriveRoot();

        private void OnEnable() => DriveRoot();

        /// <summary>Places a root screen space canvas: its rectangle, position, rotation and scale.</summary>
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

        private static float Divide(float a, float b) => Mathf.Abs(b) > 1e-9f ? a / b : a;
    }
}
