// Plain stand-in for part of Unity's engine (Texture, Texture2D, RenderTexture, Sprite, Mesh), written for this project.
// Images hold no pixels: only their sizes and names are kept.

namespace UnityEngine
{
    /// <summary>Pixel formats (only names are kept).</summary>
    public enum TextureFormat
    {
        ARGB32 = 5
    }

    /// <summary>Base of textures: a size.</summary>
    public class Texture : Object
    {
        private int m_Width;
        private int m_Height;

        /// <summary>A texture with no size.</summary>
        protected Texture()
        {
        }

        internal Texture(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        public virtual int width
        {
            get => m_Width;
            set => m_Width = value;
        }

        public virtual int height
        {
            get => m_Height;
            set => m_Height = value;
        }
    }

    /// <summary>An image texture (no pixels are kept).</summary>
    public class Texture2D : Texture
    {
        private Texture2D()
            : base(128, 128)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
            : base(width, height) => format = textureFormat;

        public TextureFormat format { get; private set; }

        /// <summary>Copies pixels from the active render target (nothing to copy here).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        /// <summary>Uploads pixel changes (nothing to upload here).</summary>
        public void Apply()
        {
        }
    }

    /// <summary>A texture a camera can render into (nothing is rendered).</summary>
    public class RenderTexture : Texture
    {
        private RenderTexture()
            : base(256, 256)
        {
        }

        public RenderTexture(int width, int height, int depth)
            : base(width, height) => this.depth = depth;

        /// <summary>The render target ReadPixels reads (kept, has no effect here).</summary>
        public static RenderTexture active { get; set; }

        public int depth { get; set; }
    }

    /// <summary>A 2D image cut from a texture, as Unity's Sprite.</summary>
    public sealed class Sprite : Object
    {
        private Rect m_Rect = new Rect(0f, 0f, 100f, 100f);
        private Vector2 m_Pivot = new Vector2(50f, 50f);
        private float m_PixelsPerUnit = 100f;
        private Texture2D m_Texture;

        private Sprite()
        {
        }

        /// <summary>The sprite's rectangle in its texture, in pixels (100x100 for a blank placeholder).</summary>
        public Rect rect => m_Rect;

        public Texture2D texture => m_Texture;

        public float pixelsPerUnit => m_PixelsPerUnit;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.m_PixelsPerUnit = pixelsPerUnit > 0f ? pixelsPerUnit : 100f;
            s.name = texture != null ? texture.name : "";
            return s;
        }
    }

    /// <summary>Mesh data: vertices and triangles only.</summary>
    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];

        public Mesh()
        {
        }

        public Vector3[] vertices
        {
            get => (Vector3[])m_Vertices.Clone();
            set => m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0];
        }

        public Bounds bounds
        {
            get
            {
                if (m_Vertices.Length == 0)
                {
                    return new Bounds(Vector3.zero, Vector3.zero);
                }
                Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
                foreach (Vector3 v in m_Vertices)
                {
                    b.Encapsulate(v);
                }
                return b;
            }
        }
    }
}
