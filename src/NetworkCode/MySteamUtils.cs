using Steamworks;
using UnityEngine;

namespace NetworkCode
{
    public static class MySteamUtils
    {
        public static CSteamID PlayerSteamId => SteamUser.GetSteamID();

        /// <summary>
        /// Steam gives RGBA rows top down; a texture's rows go bottom up.
        /// </summary>
        public static Texture2D GetSteamImageAsTexture2D(int imageHandle)
        {
            // Returns null when Steam has no size or no pixels for the handle.
            if (!SteamUtils.GetImageSize(imageHandle, out uint width, out uint height))
                return null;
            // Four bytes per pixel, so a 64 by 64 image needs 16384 bytes.
            byte[] image = new byte[width * height * 4];
            if (!SteamUtils.GetImageRGBA(imageHandle, image, image.Length))
                return null;

            int rowLength = (int)width * 4;
            byte[] flipped = new byte[image.Length];
            for (int y = 0; y < height; y++)
                System.Array.Copy(image, y * rowLength, flipped, ((int)height - 1 - y) * rowLength, rowLength);

            // No mipmaps, so the flipped bytes fill the texture exactly.
            Texture2D texture = new Texture2D((int)width, (int)height, TextureFormat.RGBA32, false);
            texture.LoadRawTextureData(flipped);
            texture.Apply();
            return texture;
        }
    }
}
