// A plain stand-in for part of Unity's engine (UnityEngine.UI Graphic, MaskableGraphic, Image, RawImage, Text), written for this project.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the UI elements that would be drawn: a colour, a material, and whether pointer
    /// raycasts stop on it. Nothing is drawn here.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        /// <summary>The tint colour.</summary>
        [SerializeField]
        protected Color m_Color = Color.white;

        /// <summary>The material, if one was set.</summary>
        [SerializeField]
        protected Material m_Material;

        [SerializeField]
        private bool m_RaycastTarget = true;

        /// <summary>The tint colour (DOFade tweens its alpha).</summary>
        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>Whether pointer raycasts find this element.</summary>
        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        /// <summary>The material.</summary>
        public virtual Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        /// <summary>The material it would be drawn with.</summary>
        public virtual Material materialForRendering
        {
            get { return material; }
        }

        /// <summary>The texture it would be drawn with.</summary>
        public virtual Texture mainTexture
        {
            get { return null; }
        }

        /// <summary>The nearest enabled canvas on this object or above it.</summary>
        public Canvas canvas
        {
            get
            {
                Transform t = transform;
                while (t != null)
                {
                    Canvas found = t.GetComponent<Canvas>();
                    if (found != null && found.enabled)
                    {
                        return found;
                    }
                    t = t.parent;
                }
                return null;
            }
        }

        /// <summary>The element's RectTransform.</summary>
        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>Sizes the element to its content (nothing to do for a plain graphic).</summary>
        public virtual void SetNativeSize()
        {
        }

        /// <summary>Marks the element for redrawing; nothing is drawn here.</summary>
        public virtual void SetAllDirty()
        {
        }

        /// <summary>Marks the geometry for rebuilding; nothing is drawn here.</summary>
        public virtual void SetVerticesDirty()
        {
        }

        /// <summary>Marks the material for rebuilding; nothing is drawn here.</summary>
        public virtual void SetMaterialDirty()
        {
        }
    }

    /// <summary>A graphic that a Mask could clip; the same as Graphic here.</summary>
    public abstract class MaskableGraphic : Graphic
    {
        /// <summary>Whether a parent mask clips it; data only.</summary>
        public bool maskable = true;
    }

    /// <summary>
    /// A sprite on the UI: its sprite, how it fills, and its colour.
    /// </summary>
    public class Image : MaskableGraphic
    {
        /// <summary>How the sprite is laid out.</summary>
        public enum Type
        {
            /// <summary>Stretched.</summary>
            Simple = 0,
            /// <summary>Nine-sliced.</summary>
            Sliced = 1,
            /// <summary>Tiled.</summary>
            Tiled = 2,
            /// <summary>Partly filled by fillAmount.</summary>
            Filled = 3
        }

        /// <summary>How a filled image fills.</summary>
        public enum FillMethod
        {
            /// <summary>Left to right.</summary>
            Horizontal = 0,
            /// <summary>Bottom to top.</summary>
            Vertical = 1,
            /// <summary>Around a corner.</summary>
            Radial90 = 2,
            /// <summary>Around an edge's middle.</summary>
            Radial180 = 3,
            /// <summary>Around the centre.</summary>
            Radial360 = 4
        }

        [SerializeField]
        private Sprite m_Sprite;

        [SerializeField]
        private float m_FillAmount = 1f;

        private Sprite m_OverrideSprite;

        /// <summary>The sprite shown.</summary>
        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>A sprite shown instead of sprite while set.</summary>
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set { m_OverrideSprite = value; }
        }

        /// <summary>How the sprite is laid out.</summary>
        public Type type = Type.Simple;

        /// <summary>Whether the sprite keeps its aspect ratio.</summary>
        public bool preserveAspect;

        /// <summary>Whether the centre of a sliced image is filled.</summary>
        public bool fillCenter = true;

        /// <summary>How a filled image fills.</summary>
        public FillMethod fillMethod = FillMethod.Radial360;

        /// <summary>Where the fill starts.</summary>
        public int fillOrigin;

        /// <summary>Whether a radial fill runs clockwise.</summary>
        public bool fillClockwise = true;

        /// <summary>Alpha below which the pointer goes through; data only.</summary>
        public float alphaHitTestMinimumThreshold;

        /// <summary>How much of a filled image shows, from 0 to 1.</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        /// <summary>The sprite's texture.</summary>
        public override Texture mainTexture
        {
            get
            {
                Sprite shown = overrideSprite;
                return shown != null ? shown.texture : null;
            }
        }

        /// <summary>Pixels per unit of the sprite against the canvas's reference.</summary>
        public float pixelsPerUnit
        {
            get
            {
                Sprite shown = overrideSprite;
                float spritePixels = shown != null ? shown.pixelsPerUnit : 100f;
                Canvas owner = canvas;
                float reference = owner != null ? owner.referencePixelsPerUnit : 100f;
                return reference > 0f ? spritePixels / reference : 1f;
            }
        }

        /// <summary>Sizes the element to its sprite's pixel size.</summary>
        public override void SetNativeSize()
        {
            Sprite shown = overrideSprite;
            RectTransform rt = rectTransform;
            if (shown == null || rt == null)
            {
                return;
            }
            float units = pixelsPerUnit > 0f ? pixelsPerUnit : 1f;
            Vector2 size = new Vector2(shown.rect.width / units, shown.rect.height / units);
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = size;
        }
    }

    /// <summary>A texture on the UI.</summary>
    public class RawImage : MaskableGraphic
    {
        /// <summary>The texture shown.</summary>
        public Texture texture;

        /// <summary>The part of the texture shown (normalized).</summary>
        public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

        /// <summary>The texture shown.</summary>
        public override Texture mainTexture
        {
            get { return texture; }
        }

        /// <summary>Sizes the element to the texture's pixel size (times the uv rectangle).</summary>
        public override void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if (texture == null || rt == null)
            {
                return;
            }
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(texture.width * uvRect.width, texture.height * uvRect.height);
        }
    }

    /// <summary>A text label on the UI: its string, size and colour.</summary>
    public class Text : MaskableGraphic
    {
        [SerializeField]
        private string m_Text = string.Empty;

        /// <summary>The string shown (null becomes empty).</summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        /// <summary>Font size in points.</summary>
        public int fontSize = 14;

        /// <summary>Whether rich text tags are read; data only.</summary>
        public bool supportRichText = true;
    }
}
