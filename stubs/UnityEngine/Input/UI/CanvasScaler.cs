// A plain stand-in for part of Unity's engine (UnityEngine.UI.CanvasScaler), written for this project.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Works out the scale factor of the canvas on its object: a constant one, or one that fits a
    /// reference resolution to the screen (matching width, height or a mix of both).
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        /// <summary>How the scale factor is chosen.</summary>
        public enum ScaleMode
        {
            /// <summary>scaleFactor as set.</summary>
            ConstantPixelSize = 0,
            /// <summary>Fit referenceResolution to the screen.</summary>
            ScaleWithScreenSize = 1,
            /// <summary>Physical size; treated as constant pixel size.</summary>
            ConstantPhysicalSize = 2
        }

        /// <summary>How the reference resolution is fitted.</summary>
        public enum ScreenMatchMode
        {
            /// <summary>Mix width and height by matchWidthOrHeight.</summary>
            MatchWidthOrHeight = 0,
            /// <summary>Grow the canvas so the reference fits inside.</summary>
            Expand = 1,
            /// <summary>Shrink the canvas so it fits inside the reference.</summary>
            Shrink = 2
        }

        /// <summary>How the scale factor is chosen.</summary>
        public ScaleMode uiScaleMode = ScaleMode.ConstantPixelSize;

        /// <summary>The scale factor in constant pixel size mode.</summary>
        public float scaleFactor = 1f;

        /// <summary>The resolution the UI was laid out for.</summary>
        public Vector2 referenceResolution = new Vector2(800f, 600f);

        /// <summary>How the reference resolution is fitted.</summary>
        public ScreenMatchMode screenMatchMode = ScreenMatchMode.MatchWidthOrHeight;

        /// <summary>0 matches width, 1 matches height.</summary>
        public float matchWidthOrHeight;

        /// <summary>Pixels per unit of sprites at scale 1.</summary>
        public float referencePixelsPerUnit = 100f;

        /// <summary>The scale factor for the canvas's current pixel size.</summary>
        internal float ComputeScaleFactor(Canvas canvas)
        {
            if (uiScaleMode != ScaleMode.ScaleWithScreenSize)
            {
                return scaleFactor;
            }
            Rect pixels = canvas.pixelRect;
            float width = Mathf.Max(1f, pixels.width) / Mathf.Max(1f, referenceResolution.x);
            float height = Mathf.Max(1f, pixels.height) / Mathf.Max(1f, referenceResolution.y);
            switch (screenMatchMode)
            {
                case ScreenMatchMode.Expand:
                    return Mathf.Min(width, height);
                case ScreenMatchMode.Shrink:
                    return Mathf.Max(width, height);
                default:
                    float logWidth = Mathf.Log(width, 2f);
                    float logHeight = Mathf.Log(height, 2f);
                    return Mathf.Pow(2f, Mathf.Lerp(logWidth, logHeight, matchWidthOrHeight));
            }
        }
    }
}
