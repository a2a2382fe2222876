// Plain stand-in for part of Unity's engine (Renderer, MeshRenderer, SkinnedMeshRenderer, Material, Shader), written for this project.
// Nothing is drawn: renderers and materials keep the values the game sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Draws an object with materials, as Unity's Renderer.</summary>
    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material[] m_Shared = new Material[0];
        private bool[] m_Instanced = new bool[0];

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }

        public Material material
        {
            get
            {
                EnsureSlots(1);
                return Instance(0);
            }
            set
            {
                EnsureSlots(1);
                m_Shared[0] = value;
                m_Instanced[0] = true;
            }
        }

        private void EnsureSlots(int count)
        {
            if (m_Shared.Length < count)
            {
                Array.Resize(ref m_Shared, count);
                Array.Resize(ref m_Instanced, count);
            }
        }

        private Material Instance(int index)
        {
            if (!m_Instanced[index])
            {
                Material source = m_Shared[index];
                Material copy = source != null ? new Material(source) : new Material((Shader)null);
                copy.name = (source != null ? source.name : "Default-Material") + " (Instance)";
                m_Shared[index] = copy;
                m_Instanced[index] = true;
            }
            return m_Shared[index];
        }

        protected internal override void OnCloned(Component source, Func<Object, Object> map)
        {
            base.OnCloned(source, map);
            m_Shared = (Material[])m_Shared.Clone();
            m_Instanced = new bool[m_Shared.Length];
        }
    }

    /// <summary>Renders a mesh, as Unity's MeshRenderer.</summary>
    public class MeshRenderer : Renderer
    {
    }

    /// <summary>Renders a skinned mesh with blend shapes, as Unity's SkinnedMeshRenderer.</summary>
    public class SkinnedMeshRenderer : Renderer
    {
        private Dictionary<int, float> m_Weights = new Dictionary<int, float>();

        public Mesh sharedMesh;

        public float GetBlendShapeWeight(int index)
        {
            float w;
            return m_Weights.TryGetValue(index, out w) ? w : 0f;
        }

        public void SetBlendShapeWeight(int index, float value) => m_Weights[index] = value;

        protected internal override void OnCloned(Component source, Func<Object, Object> map)
        {
            base.OnCloned(source, map);
            m_Weights = new Dictionary<int, float>(m_Weights);
        }
    }

    /// <summary>A shader, known by name only.</summary>
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        private static readonly List<string> idNames = new List<string>();

        private Shader()
        {
        }

        /// <summary>
        /// Unity's Shader.Find returns null when no shader has the name, but this stub makes a new
        /// Shader for any non-null name and caches it, so a misspelt name still gives a working
        /// shader here. A cached shader that has been destroyed fails the `!s` check and is
        /// replaced.
        /// </summary>
        public static Shader Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            Shader s;
            if (!byName.TryGetValue(name, out s) || !s)
            {
                s = new Shader();
                s.name = name;
                byName[name] = s;
            }
            return s;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!ids.TryGetValue(name, out id))
            {
                id = idNames.Count;
                ids[name] = id;
                idNames.Add(name);
            }
            return id;
        }
    }

    /// <summary>Shader property values, as Unity's Material.</summary>
    public class Material : Object
    {
        private Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private Dictionary<int, Color> m_Colors = new Dictionary<int, Color>();
        private Dictionary<int, Vector4> m_Vectors = new Dictionary<int, Vector4>();
        private Dictionary<int, Texture> m_Textures = new Dictionary<int, Texture>();
        private Dictionary<int, Vector2> m_Offsets = new Dictionary<int, Vector2>();
        private Dictionary<int, Vector2> m_Scales = new Dictionary<int, Vector2>();

        private static readonly int ColorId = Shader.PropertyToID("_Color");
        private static readonly int MainTexId = Shader.PropertyToID("_MainTex");

        private Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            if (source == null)
            {
                return;
            }
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            m_Floats = new Dictionary<int, float>(source.m_Floats);
            m_Colors = new Dictionary<int, Color>(source.m_Colors);
            m_Vectors = new Dictionary<int, Vector4>(source.m_Vectors);
            m_Textures = new Dictionary<int, Texture>(source.m_Textures);
            m_Offsets = new Dictionary<int, Vector2>(source.m_Offsets);
            m_Scales = new Dictionary<int, Vector2>(source.m_Scales);
        }

        public Shader shader { get; set; }

        /// <summary>Render queue (kept, has no effect here).</summary>
        public int renderQueue { get; set; }

        public Vector2 mainTextureOffset
        {
            get => GetTextureOffset(MainTexId);
            set => SetTextureOffset(MainTexId, value);
        }

        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int nameID, float value) => m_Floats[nameID] = value;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int nameID)
        {
            float v;
            return m_Floats.TryGetValue(nameID, out v) ? v : 0f;
        }

        public void SetColor(string name, Color value) => SetColor(Shader.PropertyToID(name), value);
        public void SetColor(int nameID, Color value) => m_Colors[nameID] = value;
        public void SetTextureOffset(int nameID, Vector2 value) => m_Offsets[nameID] = value;
        public Vector2 GetTextureOffset(int nameID)
        {
            Vector2 v;
            return m_Offsets.TryGetValue(nameID, out v) ? v : Vector2.zero;
        }
    }
}
