// A plain stand-in for part of Unity's engine (UnityEngine.UI Graphic, MaskableGraphic, Image, RawImage, Text), written for this project.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Base of the UI elements that would be drawn: a colour, a material, and whether pointer raycasts stop on it.</summary>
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

        public virtual Color color
        {
            get => m_Color;
            set => m_Color = value;
        }

        public virtual bool raycastTarget
        {
            get => m_RaycastTarget;
            set => m_RaycastTarget = value;
        }

        public virtual Material material
        {
            get => m_Material;
            set => m_Material = value;
        }

        public virtual Texture mainTexture => null;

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

        public RectTransform rectTransform => transform as RectTransform;

        public virtual void SetNativeSize()
        {
        }
    }

    /// <summary>A graphic that a Mask could clip; the same as Graphic here.</summary>
    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    /// <summary>A sprite on the UI: its sprite, how it fills, and its colour.</summary>
    public class Image : MaskableGraphic
    {
        /// <summary>How the sprite is laid out.</summary>
        public enum Type
        {
            Simple = 0,
        }

        /// <summary>How a filled image fills.</summary>
        public enum FillMethod
        {
            Radial360 = 4
        }

        [SerializeField]
        private Sprite m_Sprite;

        [SerializeField]
        private float m_FillAmount = 1f;

        private Sprite m_OverrideSprite;

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }

        public Sprite overrideSprite
        {
            get => m_OverrideSprite != null ? m_OverrideSprite : m_Sprite;
            set => m_OverrideSprite = value;
        }

        public Type type = Type.Simple;

        public bool preserveAspect;

        public bool fillCenter = true;

        public FillMethod fillMethod = FillMethod.Radial360;

        public int fillOrigin;

        public bool fillClockwise = true;

        public float alphaHitTestMinimumThreshold;

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }

        public override Texture mainTexture
        {
            get
            {
                Sprite shown = overrideSprite;
                return shown != null ? shown.texture : null;
            }
        }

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
        public Texture texture;

        public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

        public override Texture mainTexture => texture;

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

        public virtual string text
        {
            get => m_Text;
            set => m_Text = value ?? string.Empty;
        }

        public int fontSize = 14;

        public bool supportRichText = true;
    }
}
