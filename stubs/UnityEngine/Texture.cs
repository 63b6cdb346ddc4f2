// Stand-in for UnityEngine.Texture: a width x height block of RGBA32 pixels, bottom row first.
using System;
using System.Runtime.InteropServices;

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
            byte[] pixel = { ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a) };
            MemoryMarshal.Cast<byte, uint>(pixels.AsSpan()).Fill(BitConverter.ToUInt32(pixel));
        }

        internal static byte ToByte(float f) => (byte)MathF.Round(Mathf.Clamp01(f) * 255f);
    }
}
