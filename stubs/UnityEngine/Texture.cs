// Stand-in for the Unity engine (UnityEngine.Texture, Texture2D): keeps size and image bytes; no pixels are drawn.
using System;
using System.Threading;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        DXT1 = 10,
        DXT5 = 12,
        RGBA4444 = 13,
        BGRA32 = 14,
        ETC_RGB4 = 34,
        ETC2_RGBA8 = 47,
    }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class Texture : Object
    {
        static int nextNativeId;

        IntPtr nativeId;
        Texture idOwner;
        int m_Width;
        int m_Height;

        public Texture()
        {
            NewNativeId();
        }

        void NewNativeId()
        {
            nativeId = new IntPtr(Interlocked.Increment(ref nextNativeId));
            idOwner = this;
        }

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;

        // A stable id per texture, standing in for the graphics driver's handle.
        // A memberwise copy (Instantiate) gets its own id on first use.
        public IntPtr GetNativeTexturePtr()
        {
            if (!ReferenceEquals(idOwner, this)) NewNativeId();
            return nativeId;
        }
    }

    public class Texture2D : Texture
    {
        static Texture2D s_Black;
        static Texture2D s_White;

        byte[] imageBytes;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            mipmapCount = mipmap ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(width, height)), 2)) : 1;
        }

        public TextureFormat format { get; private set; }
        public int mipmapCount { get; private set; }

        // Shared 4x4 textures, the same object on every call.
        public static Texture2D blackTexture
        {
            get
            {
                if (s_Black == null) s_Black = new Texture2D(4, 4, TextureFormat.RGBA32, false) { name = "BlackTexture" };
                return s_Black;
            }
        }

        public static Texture2D whiteTexture
        {
            get
            {
                if (s_White == null) s_White = new Texture2D(4, 4, TextureFormat.RGBA32, false) { name = "WhiteTexture" };
                return s_White;
            }
        }

        public void Apply() { }

        // Keeps the bytes and takes the size from a PNG or JPEG header. Other data fails and leaves
        // an 8x8 texture, as the engine does.
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }

        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            int w, h;
            if (data != null && (ReadPngSize(data, out w, out h) || ReadJpegSize(data, out w, out h)))
            {
                imageBytes = data;
                width = w;
                height = h;
                format = data[0] == 0x89 ? TextureFormat.ARGB32 : TextureFormat.RGB24;
                return true;
            }
            imageBytes = null;
            width = 8;
            height = 8;
            return false;
        }

        static bool ReadPngSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length < 24 || d[0] != 0x89 || d[1] != 'P' || d[2] != 'N' || d[3] != 'G') return false;
            // The IHDR chunk follows the 8-byte signature; width and height are big-endian at 16 and 20.
            w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
            h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
            return w > 0 && h > 0;
        }

        static bool ReadJpegSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
            int i = 2;
            while (i + 3 < d.Length)
            {
                if (d[i] != 0xFF) return false;
                byte marker = d[i + 1];
                if (marker == 0xFF) { i++; continue; }
                if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { i += 2; continue; }
                int length = (d[i + 2] << 8) | d[i + 3];
                // Start-of-frame markers C0..CF, except C4 (DHT), C8 (JPG) and CC (DAC), hold the size.
                bool isFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (isFrame)
                {
                    if (i + 8 >= d.Length) return false;
                    h = (d[i + 5] << 8) | d[i + 6];
                    w = (d[i + 7] << 8) | d[i + 8];
                    return w > 0 && h > 0;
                }
                if (marker == 0xD9 || marker == 0xDA) return false;
                i += 2 + length;
            }
            return false;
        }
    }
}
