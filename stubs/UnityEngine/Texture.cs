// Stand-in for the Unity engine's Texture, Texture2D and TextureFormat: image sizes and pixels kept in memory, nothing drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected int m_Width = 1;
        protected int m_Height = 1;

        public virtual int width { get { return m_Width; } }
        public virtual int height { get { return m_Height; } }
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;

        /// <summary>A blank 1x1 texture (the placeholder for art that is not here).</summary>
        public Texture2D() : this(1, 1) { }

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_Width && y < m_Height)
                m_Pixels[y * m_Width + x] = color;
        }

        /// <summary>Sets every pixel, row by row from the bottom left.</summary>
        public void SetPixels(Color[] colors)
        {
            System.Array.Copy(colors, m_Pixels, System.Math.Min(colors.Length, m_Pixels.Length));
        }

        /// <summary>Uploads to the graphics card in the engine; nothing to do here.</summary>
        public void Apply() { }
    }

    public enum TextureFormat
    {
        ARGB32
    }
}
