// Stand-in for the engine's textures and sprites (UnityEngine Texture, Texture2D, RenderTexture, Sprite): pixels kept in memory, bottom row first; JPG/PNG coding handed on to StbImageWriteSharp and StbImageSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

    public partial class Texture
    {
        // Every texture made since the last Player.Reset, for Resources.FindObjectsOfTypeAll.
        internal static readonly List<Texture> sMade = new List<Texture>();

        protected Texture() { sMade.Add(this); }

        [SerializeField] internal int m_Width;
        [SerializeField] internal int m_Height;

        public virtual int width => m_Width;
        public virtual int height => m_Height;
    }

    public partial class Texture2D
    {
        [SerializeField] TextureFormat m_Format = TextureFormat.RGBA32;
        [SerializeField] Color32[] m_Pixels = new Color32[0];

        // A blank placeholder, as Resources gives for an art file.
        public Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// mipChain is ignored and no mip levels are kept, unlike Unity, which allocates a full mip
        /// chain when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            if (width <= 0 || height <= 0) throw new ArgumentException("Texture dimensions must be positive.");
            m_Width = width;
            m_Height = height;
            m_Format = textureFormat;
            m_Pixels = new Color32[width * height];
        }

        public TextureFormat format => m_Format;

        int Index(int x, int y) => Mathf.Clamp(y, 0, m_Height - 1) * m_Width + Mathf.Clamp(x, 0, m_Width - 1);

        // Uploads to the graphics card in the engine; the pixels here are already current.
        public void Apply() { }

        // Copies a region of the active render target (the screen when none: blank) to (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            int srcW = rt != null ? rt.width : Screen.width, srcH = rt != null ? rt.height : Screen.height;
            Color32 blank = new Color32(0, 0, 0, 255);
            int x0 = (int)source.x, y0 = (int)source.y, w = (int)source.width, h = (int)source.height;
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int sx = x0 + x, sy = y0 + y, dx = destX + x, dy = destY + y;
                    // Pixels outside the source or this texture are skipped without a message,
                    // where Unity logs an out-of-bounds error for such a read.
                    if (sx < 0 || sy < 0 || sx >= srcW || sy >= srcH || dx < 0 || dy < 0 || dx >= m_Width || dy >= m_Height) continue;
                    m_Pixels[dy * m_Width + dx] = rt != null ? rt.PixelAt(sx, sy) : blank;
                }
            }
        }

        public byte[] EncodeToJPG() => EncodeToJPG(75);

        public byte[] EncodeToJPG(int quality)
        {
            using var stream = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WriteJpg(TopDownBytes(false), m_Width, m_Height,
                StbImageWriteSharp.ColorComponents.RedGreenBlue, stream, Mathf.Clamp(quality, 1, 100));
            return stream.ToArray();
        }

        // Replaces size and pixels with a decoded PNG or JPG; false (texture unchanged) when the data
        // is not an image.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            StbImageSharp.ImageResult image;
            try
            {
                image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            if (image == null || image.Width <= 0 || image.Height <= 0) return false;
            int w = image.Width, h = image.Height;
            var pixels = new Color32[w * h];
            for (int row = 0; row < h; row++)
            {
                int src = (h - 1 - row) * w * 4;   // the file's top row is the texture's last
                for (int x = 0; x < w; x++, src += 4)
                {
                    pixels[row * w + x] = new Color32(image.Data[src], image.Data[src + 1], image.Data[src + 2], image.Data[src + 3]);
                }
            }
            bool hasAlpha = image.SourceComp == StbImageSharp.ColorComponents.RedGreenBlueAlpha || image.SourceComp == StbImageSharp.ColorComponents.GreyAlpha;
            m_Width = w;
            m_Height = h;
            m_Pixels = pixels;
            m_Format = hasAlpha ? TextureFormat.RGBA32 : TextureFormat.RGB24;
            return true;
        }

        byte[] TopDownBytes(bool alpha)
        {
            int comps = alpha ? 4 : 3;
            var bytes = new byte[m_Width * m_Height * comps];
            int i = 0;
            for (int row = m_Height - 1; row >= 0; row--)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    Color32 p = m_Pixels[row * m_Width + x];
                    bytes[i++] = p.r; bytes[i++] = p.g; bytes[i++] = p.b;
                    if (alpha) bytes[i++] = p.a;
                }
            }
            return bytes;
        }
    }

    public partial class RenderTexture : Texture
    {
        [NonSerialized] Color32[] mPixels;

        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
        }

        public static RenderTexture active { get; set; }

        public int depth { get; set; }

        // What a camera drew into this target: a blank image.
        internal void FillBlank()
        {
            var pixels = new Color32[m_Width * m_Height];
            Array.Fill(pixels, new Color32(0, 0, 0, 255));
            mPixels = pixels;
        }

        internal Color32 PixelAt(int x, int y) => mPixels != null ? mPixels[y * m_Width + x] : new Color32(0, 0, 0, 255);
    }

    public partial class Sprite
    {
        [SerializeField] Texture2D m_Texture;
        [SerializeField] Rect m_Rect;
        [SerializeField] Vector2 m_Pivot;

        public Texture2D texture => m_Texture;
        public Rect rect => m_Rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = pivot };
    }
}
