// Plain stand-in for part of Unity's engine (Texture, Texture2D, RenderTexture, Sprite, Mesh), written for this project.
// Images hold no pixels: only their sizes and names are kept.
using System;

namespace UnityEngine
{
    /// <summary>Pixel formats (only names are kept).</summary>
    public enum TextureFormat
    {
        /// <summary>Alpha only.</summary>
        Alpha8 = 1,
        /// <summary>RGB, 8 bits each.</summary>
        RGB24 = 3,
        /// <summary>RGBA, 8 bits each.</summary>
        RGBA32 = 4,
        /// <summary>ARGB, 8 bits each.</summary>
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

        /// <summary>Width in pixels.</summary>
        public virtual int width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        /// <summary>Height in pixels.</summary>
        public virtual int height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }
    }

    /// <summary>An image texture (no pixels are kept).</summary>
    public class Texture2D : Texture
    {
        private Texture2D()
            : base(128, 128)
        {
        }

        /// <summary>A texture of that size.</summary>
        public Texture2D(int width, int height)
            : base(width, height)
        {
            format = TextureFormat.RGBA32;
        }

        /// <summary>A texture of that size and format.</summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
            : base(width, height)
        {
            format = textureFormat;
        }

        /// <summary>Pixel format.</summary>
        public TextureFormat format { get; private set; }

        /// <summary>Copies pixels from the active render target (nothing to copy here).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        /// <summary>Copies pixels from the active render target (nothing to copy here).</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        /// <summary>Uploads pixel changes (nothing to upload here).</summary>
        public void Apply()
        {
        }

        /// <summary>Uploads pixel changes (nothing to upload here).</summary>
        public void Apply(bool updateMipmaps)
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

        /// <summary>A render texture of that size and depth-buffer bits.</summary>
        public RenderTexture(int width, int height, int depth)
            : base(width, height)
        {
            this.depth = depth;
        }

        /// <summary>The render target ReadPixels reads (kept, has no effect here).</summary>
        public static RenderTexture active { get; set; }

        /// <summary>Depth-buffer bits.</summary>
        public int depth { get; set; }

        /// <summary>Creates the texture on the GPU (nothing to create here).</summary>
        public bool Create()
        {
            return true;
        }

        /// <summary>Releases the GPU texture (nothing to release here).</summary>
        public void Release()
        {
        }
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
        public Rect rect { get { return m_Rect; } }

        /// <summary>The texture the sprite is cut from.</summary>
        public Texture2D texture { get { return m_Texture; } }

        /// <summary>Pivot in pixels from the rectangle's bottom-left corner.</summary>
        public Vector2 pivot { get { return m_Pivot; } }

        /// <summary>Pixels per world unit.</summary>
        public float pixelsPerUnit { get { return m_PixelsPerUnit; } }

        /// <summary>Bounds in world units around the pivot.</summary>
        public Bounds bounds
        {
            get
            {
                Vector2 size = m_Rect.size / m_PixelsPerUnit;
                Vector2 center = (m_Rect.size * 0.5f - m_Pivot) / m_PixelsPerUnit;
                return new Bounds(new Vector3(center.x, center.y, 0f), new Vector3(size.x, size.y, 0f));
            }
        }

        /// <summary>A sprite from part of a texture; pivot is normalized (0.5,0.5 is the center).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        /// <summary>A sprite from part of a texture with a pixels-per-unit scale.</summary>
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
        private int[] m_Triangles = new int[0];

        /// <summary>An empty mesh.</summary>
        public Mesh()
        {
        }

        /// <summary>Vertex positions (a copy).</summary>
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        /// <summary>Triangle vertex indices (a copy).</summary>
        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            set { m_Triangles = value != null ? (int[])value.Clone() : new int[0]; }
        }

        /// <summary>Number of vertices.</summary>
        public int vertexCount { get { return m_Vertices.Length; } }

        /// <summary>Number of blend shapes (none are kept).</summary>
        public int blendShapeCount { get { return 0; } }

        /// <summary>Box around the vertices.</summary>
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

        /// <summary>Recomputes the bounds (they are always computed on demand here).</summary>
        public void RecalculateBounds()
        {
        }
    }
}
