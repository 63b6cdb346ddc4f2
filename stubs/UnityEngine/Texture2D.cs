// Stand-in for UnityEngine.Texture2D: a readable, writable image.
using System;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        internal TextureFormat format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Resize(width, height);
        }

        // Copies from RenderTexture.active, else from the screen; parts outside either texture are skipped.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            Texture from = RenderTexture.active != null ? RenderTexture.active : Screen.Buffer;
            int sx = (int)source.x, sy = (int)source.y, w = (int)source.width, h = (int)source.height;
            for (int y = 0; y < h; y++)
            {
                int fy = sy + y, ty = destY + y;
                if (fy < 0 || fy >= from.height || ty < 0 || ty >= height) continue;
                for (int x = 0; x < w; x++)
                {
                    int fx = sx + x, tx = destX + x;
                    if (fx < 0 || fx >= from.width || tx < 0 || tx >= width) continue;
                    Array.Copy(from.pixels, (fy * from.width + fx) * 4, pixels, (ty * width + tx) * 4, 4);
                }
            }
        }

        /// <summary>
        /// Out-of-range coordinates always clamp here; Unity clamps or repeats by the wrap mode,
        /// which defaults to repeat.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            int i = (Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)) * 4;
            float a = format == TextureFormat.RGB24 ? 1f : pixels[i + 3] / 255f;
            return new Color(pixels[i] / 255f, pixels[i + 1] / 255f, pixels[i + 2] / 255f, a);
        }

        // RGBA32 bytes, taken row for row as given.
        public void LoadRawTextureData(byte[] data)
        {
            if (data == null || data.Length < pixels.Length) throw new ArgumentException("LoadRawTextureData: not enough data provided (will result in overread).");
            Array.Copy(data, pixels, pixels.Length);
        }

        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
        }
    }
}
