/*
 * Stand-in for the Unity renderer's textures (UnityEngine.RenderTexture, Texture2D): nothing is
 * drawn, so a texture's pixels stay blank, but EncodeToPNG and EncodeToJPG really encode them.
 */
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class RenderTexture : Object
    {
        public static RenderTexture active { get; set; }

        /// <summary>
        /// The width, height and depth are ignored.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
        }

        public bool Create() { return true; }
    }

    public class Texture2D : Object
    {
        private readonly int _channels;
        private readonly byte[] _pixels;

        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            // Every format except ARGB32 is treated as three-byte RGB. Unity gives formats such as
            // Alpha8 or RGBA32 their own layouts.
            _channels = format == TextureFormat.ARGB32 ? 4 : 3;
            _pixels = new byte[width * height * _channels];
        }

        /// <summary>Copies from the active render texture, which the renderer leaves blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        public byte[] EncodeToPNG() { return Encode((w, s) => w.WritePng(_pixels, width, height, Components, s)); }

        public byte[] EncodeToJPG() { return Encode((w, s) => w.WriteJpg(_pixels, width, height, Components, s, 75)); }

        private ColorComponents Components
        {
            get { return _channels == 4 ? ColorComponents.RedGreenBlueAlpha : ColorComponents.RedGreenBlue; }
        }

        private static byte[] Encode(System.Action<ImageWriter, Stream> write)
        {
            using (var s = new MemoryStream())
            {
                write(new ImageWriter(), s);
                return s.ToArray();
            }
        }
    }
}
