// Stand-in for the engine's renderers and materials (UnityEngine Renderer, MeshRenderer, SkinnedMeshRenderer, LineRenderer, TrailRenderer, Material, Gradient): keeps the state the game sets and reads; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Material
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] int m_RenderQueue = 2000;

        public Material() { }

        /// <summary>
        /// Copies only the name, color and render queue, while Unity's copy constructor takes the
        /// source's shader and all of its properties.
        /// </summary>
        public Material(Material source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            name = source.name;
            m_Color = source.m_Color;
            m_RenderQueue = source.m_RenderQueue;
        }

        public Color color { get => m_Color; set => m_Color = value; }

        public int renderQueue { get => m_RenderQueue; set => m_RenderQueue = value; }
    }

    // `material`/`materials` hand out this renderer's own copies of the shared materials, made on
    // first access, as the engine does; `sharedMaterial` is the slot as assigned.
    public partial class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        [SerializeField] int m_SortingOrder;

        [NonSerialized] List<Material> mOwnInstances;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }

        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set => SetSlot0(value);
        }

        public Material material
        {
            get => OwnInstance(0);
            set => SetSlot0(value);
        }

        public Material[] materials
        {
            get
            {
                var result = new Material[m_Materials.Length];
                for (int i = 0; i < result.Length; i++) result[i] = OwnInstance(i);
                return result;
            }
            set => m_Materials = value?.ToArray() ?? new Material[0];
        }

        void SetSlot0(Material value)
        {
            Material[] slots = m_Materials.Length > 0 ? m_Materials.ToArray() : new Material[1];
            slots[0] = value;
            m_Materials = slots;
        }

        Material OwnInstance(int index)
        {
            if (index >= m_Materials.Length)
            {
                if (index > 0) return null;
                m_Materials = new Material[1];
            }
            mOwnInstances ??= new List<Material>();
            Material current = m_Materials[index];
            if (current != null && mOwnInstances.Any(m => ReferenceEquals(m, current))) return current;
            Material copy = current != null
                ? new Material(current) { name = current.name + " (Instance)" }
                : new Material { name = "Default-Material (Instance)" };
            mOwnInstances.Add(copy);
            m_Materials[index] = copy;
            return copy;
        }
    }

    public partial class MeshRenderer : Renderer { }

    public partial class SkinnedMeshRenderer : Renderer { }

    public partial class LineRenderer : Renderer
    {
        // A new line has the engine's two default points.
        [SerializeField] Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };
        [SerializeField] float m_WidthMultiplier = 1f;

        public float widthMultiplier { get => m_WidthMultiplier; set => m_WidthMultiplier = value; }

        public int positionCount
        {
            get => m_Positions.Length;
            set
            {
                var points = new Vector3[Math.Max(0, value)];
                Array.Copy(m_Positions, points, Math.Min(points.Length, m_Positions.Length));
                m_Positions = points;
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            m_Positions[index] = position;
        }

        public int GetPositions(Vector3[] positions)
        {
            int n = Math.Min(positions.Length, m_Positions.Length);
            Array.Copy(m_Positions, positions, n);
            return n;
        }

        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, m_Positions, Math.Min(positions.Length, m_Positions.Length));
        }
    }

    public partial class TrailRenderer : Renderer
    {
        [SerializeField] float m_Time = 5f;
        [SerializeField] bool m_Emitting = true;
        [SerializeField] Gradient m_ColorGradient = new Gradient();

        public float time { get => m_Time; set => m_Time = value; }

        public bool emitting { get => m_Emitting; set => m_Emitting = value; }

        // Read and written as a copy, as the engine does.
        public Gradient colorGradient
        {
            get => (m_ColorGradient ?? new Gradient()).Copy();
            set => m_ColorGradient = (value ?? new Gradient()).Copy();
        }
    }

    [Serializable]
    public partial struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public partial struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    // A new gradient runs from opaque white to opaque white.
    [Serializable]
    public partial class Gradient
    {
        [SerializeField] GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        [SerializeField] GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public GradientColorKey[] colorKeys
        {
            get => m_ColorKeys.ToArray();
            set => m_ColorKeys = value?.ToArray() ?? new GradientColorKey[0];
        }

        public GradientAlphaKey[] alphaKeys
        {
            get => m_AlphaKeys.ToArray();
            set => m_AlphaKeys = value?.ToArray() ?? new GradientAlphaKey[0];
        }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        internal Gradient Copy() => new Gradient { m_ColorKeys = m_ColorKeys.ToArray(), m_AlphaKeys = m_AlphaKeys.ToArray() };
    }
}
