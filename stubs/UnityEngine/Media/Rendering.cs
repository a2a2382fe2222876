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

        /// <summary>Whether the renderer draws.</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>Enabled on an active object (the stand-in has no cameras to be visible in).</summary>
        public bool isVisible
        {
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }

        /// <summary>The first material as shared with other renderers.</summary>
        public Material sharedMaterial
        {
            get { return m_Shared.Length > 0 ? m_Shared[0] : null; }
            set
            {
                EnsureSlots(1);
                m_Shared[0] = value;
                m_Instanced[0] = false;
            }
        }

        /// <summary>All materials as shared.</summary>
        public Material[] sharedMaterials
        {
            get { return (Material[])m_Shared.Clone(); }
            set
            {
                m_Shared = value != null ? (Material[])value.Clone() : new Material[0];
                m_Instanced = new bool[m_Shared.Length];
            }
        }

        /// <summary>This renderer's own copy of the first material (made on first access, as Unity).</summary>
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

        /// <summary>This renderer's own copies of all its materials.</summary>
        public Material[] materials
        {
            get
            {
                Material[] list = new Material[m_Shared.Length];
                for (int i = 0; i < list.Length; i++)
                {
                    list[i] = Instance(i);
                }
                return list;
            }
            set
            {
                m_Shared = value != null ? (Material[])value.Clone() : new Material[0];
                m_Instanced = new bool[m_Shared.Length];
                for (int i = 0; i < m_Instanced.Length; i++)
                {
                    m_Instanced[i] = true;
                }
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

        /// <summary>A clone shares the original's materials and makes its own copies on first access.</summary>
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

        /// <summary>The mesh drawn.</summary>
        public Mesh sharedMesh;

        /// <summary>A blend shape's weight (0 unless set).</summary>
        public float GetBlendShapeWeight(int index)
        {
            float w;
            return m_Weights.TryGetValue(index, out w) ? w : 0f;
        }

        /// <summary>Sets a blend shape's weight.</summary>
        public void SetBlendShapeWeight(int index, float value)
        {
            m_Weights[index] = value;
        }

        /// <summary>The clone has its own blend shape weights.</summary>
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

        /// <summary>The shader of that name (the same object for the same name).</summary>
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

        /// <summary>A number standing for a property name (the same number for the same name).</summary>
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

        /// <summary>A new material using a shader.</summary>
        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        /// <summary>A copy of another material (shader and all property values).</summary>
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

        /// <summary>The shader.</summary>
        public Shader shader { get; set; }

        /// <summary>Render queue (kept, has no effect here).</summary>
        public int renderQueue { get; set; }

        /// <summary>The "_Color" property (white unless set).</summary>
        public Color color
        {
            get { return GetColor(ColorId); }
            set { SetColor(ColorId, value); }
        }

        /// <summary>The "_MainTex" texture.</summary>
        public Texture mainTexture
        {
            get { return GetTexture(MainTexId); }
            set { SetTexture(MainTexId, value); }
        }

        /// <summary>The "_MainTex" offset.</summary>
        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset(MainTexId); }
            set { SetTextureOffset(MainTexId, value); }
        }

        /// <summary>The "_MainTex" scale (1,1 unless set).</summary>
        public Vector2 mainTextureScale
        {
            get { return GetTextureScale(MainTexId); }
            set { SetTextureScale(MainTexId, value); }
        }

        /// <summary>True if the property has been given a value (the stand-in has no shader property lists).</summary>
        public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }

        /// <summary>True if the property has been given a value.</summary>
        public bool HasProperty(int nameID)
        {
            return m_Floats.ContainsKey(nameID) || m_Colors.ContainsKey(nameID) || m_Vectors.ContainsKey(nameID) || m_Textures.ContainsKey(nameID);
        }

        /// <summary>Sets a float property.</summary>
        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
        /// <summary>Sets a float property.</summary>
        public void SetFloat(int nameID, float value) { m_Floats[nameID] = value; }
        /// <summary>A float property (0 unless set).</summary>
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        /// <summary>A float property (0 unless set).</summary>
        public float GetFloat(int nameID)
        {
            float v;
            return m_Floats.TryGetValue(nameID, out v) ? v : 0f;
        }

        /// <summary>Sets an int property (kept as a float, as Unity).</summary>
        public void SetInt(string name, int value) { SetFloat(name, value); }
        /// <summary>An int property.</summary>
        public int GetInt(string name) { return (int)GetFloat(name); }

        /// <summary>Sets a color property.</summary>
        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
        /// <summary>Sets a color property.</summary>
        public void SetColor(int nameID, Color value) { m_Colors[nameID] = value; }
        /// <summary>A color property (white for "_Color", clear for others, unless set).</summary>
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
        /// <summary>A color property.</summary>
        public Color GetColor(int nameID)
        {
            Color c;
            if (m_Colors.TryGetValue(nameID, out c))
            {
                return c;
            }
            return nameID == ColorId ? Color.white : Color.clear;
        }

        /// <summary>Sets a vector property.</summary>
        public void SetVector(string name, Vector4 value) { m_Vectors[Shader.PropertyToID(name)] = value; }
        /// <summary>A vector property (zero unless set).</summary>
        public Vector4 GetVector(string name)
        {
            Vector4 v;
            return m_Vectors.TryGetValue(Shader.PropertyToID(name), out v) ? v : Vector4.zero;
        }

        /// <summary>Sets a texture property.</summary>
        public void SetTexture(string name, Texture value) { SetTexture(Shader.PropertyToID(name), value); }
        /// <summary>Sets a texture property.</summary>
        public void SetTexture(int nameID, Texture value) { m_Textures[nameID] = value; }
        /// <summary>A texture property (null unless set).</summary>
        public Texture GetTexture(string name) { return GetTexture(Shader.PropertyToID(name)); }
        /// <summary>A texture property.</summary>
        public Texture GetTexture(int nameID)
        {
            Texture t;
            return m_Textures.TryGetValue(nameID, out t) ? t : null;
        }

        /// <summary>Sets a texture's offset.</summary>
        public void SetTextureOffset(string name, Vector2 value) { SetTextureOffset(Shader.PropertyToID(name), value); }
        /// <summary>Sets a texture's offset.</summary>
        public void SetTextureOffset(int nameID, Vector2 value) { m_Offsets[nameID] = value; }
        /// <summary>A texture's offset.</summary>
        public Vector2 GetTextureOffset(string name) { return GetTextureOffset(Shader.PropertyToID(name)); }
        /// <summary>A texture's offset.</summary>
        public Vector2 GetTextureOffset(int nameID)
        {
            Vector2 v;
            return m_Offsets.TryGetValue(nameID, out v) ? v : Vector2.zero;
        }

        /// <summary>Sets a texture's scale.</summary>
        public void SetTextureScale(string name, Vector2 value) { SetTextureScale(Shader.PropertyToID(name), value); }
        /// <summary>Sets a texture's scale.</summary>
        public void SetTextureScale(int nameID, Vector2 value) { m_Scales[nameID] = value; }
        /// <summary>A texture's scale.</summary>
        public Vector2 GetTextureScale(string name) { return GetTextureScale(Shader.PropertyToID(name)); }
        /// <summary>A texture's scale.</summary>
        public Vector2 GetTextureScale(int nameID)
        {
            Vector2 v;
            return m_Scales.TryGetValue(nameID, out v) ? v : Vector2.one;
        }
    }
}
