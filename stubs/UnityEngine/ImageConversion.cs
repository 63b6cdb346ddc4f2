// Stand-in for UnityEngine.ImageConversion: PNG encoding and decoding of textures.
using System;
using Sdcb.SimdCodecs.Png;

namespace UnityEngine
{
    public static class ImageConversion
    {
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            bool rgb = tex.format == TextureFormat.RGB24;
            int channels = rgb ? 3 : 4, w = tex.width, h = tex.height;
            var rows = new byte[w * h * channels];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    Array.Copy(tex.pixels, ((h - 1 - y) * w + x) * 4, rows, (y * w + x) * channels, channels);
            return rgb ? PngWriter.EncodeRgb8(rows, w, h, ReadOnlySpan<byte>.Empty) : PngWriter.Encode(rows, w, h);
        }

        // Reads a PNG, resizing the texture to it.
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            // Only PNG is read; Unity's LoadImage also takes JPG.
            if (data == null || !PngImageDecoder.TryDecodeRgba8(data, out byte[] rgba, out int w, out int h)) return false;
            tex.format = TextureFormat.RGBA32;
            tex.Resize(w, h);
            for (int y = 0; y < h; y++) Array.Copy(rgba, (h - 1 - y) * w * 4, tex.pixels, y * w * 4, w * 4);
            return true;
        }
    }
}
