// Stand-in for UnityEngine.Texture: a width x height block of RGBA32 pixels, bottom row first.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal byte[] pixels = Array.Empty<byte>();

        public int width { get; private set; }

        public int height { get; private set; }

        internal void Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        internal void Fill(Color c)
        {
            byte r = ToByte(c.r), g = ToByte(c.g), b = ToByte(c.b), a = ToByte(c.a);
            for (int i = 0; i < pixels.Length; i += 4)
            {
                pixels[i] = r;
                pixels[i + 1] = g;
                pixels[i + 2] = b;
                pixels[i + 3] = a;
            }
        }

        internal static byte ToByte(float f) => (byte)MathF.Round(Mathf.Clamp01(f) * 255f);
    }
}
