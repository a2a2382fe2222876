// A plain stand-in for part of Unity's engine (UnityEngine.UI.CanvasScaler), written for this project.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Works out the scale factor of the canvas on its object.</summary>
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        /// <summary>How the scale factor is chosen.</summary>
        public enum ScaleMode
        {
            ConstantPixelSize = 0,
            ScaleWithScreenSize = 1,
        }

        /// <summary>How the reference resolution is fitted.</summary>
        public enum ScreenMatchMode
        {
            MatchWidthOrHeight = 0,
            Expand = 1,
            Shrink = 2
        }

        public ScaleMode uiScaleMode = ScaleMode.ConstantPixelSize;

        public float scaleFactor = 1f;

        public Vector2 referenceResolution = new Vector2(800f, 600f);

        public ScreenMatchMode screenMatchMode = ScreenMatchMode.MatchWidthOrHeight;

        public float matchWidthOrHeight;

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
