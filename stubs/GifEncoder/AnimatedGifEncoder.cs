// Stand-in for GifEncoder.AnimatedGifEncoder: collects frames and delays, and writes an animated GIF file.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SdcbGif = Sdcb.SimdCodecs.Gif;

namespace GifEncoder
{
    public class AnimatedGifEncoder
    {
        private readonly string file;
        private readonly List<SdcbGif.GifAnimationFrame> frames = new List<SdcbGif.GifAnimationFrame>();
        private int delay;
        private int width;
        private int height;

        public AnimatedGifEncoder(string file)
        {
            this.file = file;
        }

        public void SetDelay(int ms) => delay = ms;

        // Keeps an RGB copy, rows top-down, on a canvas the size of the first frame.
        public void AddFrame(Texture2D frame)
        {
            if (frames.Count == 0)
            {
                width = frame.width;
                height = frame.height;
            }
            var rgb = new byte[width * height * 3];
            for (int y = 0; y < Math.Min(height, frame.height); y++)
                for (int x = 0; x < Math.Min(width, frame.width); x++)
                    Array.Copy(frame.pixels, ((frame.height - 1 - y) * frame.width + x) * 4, rgb, (y * width + x) * 3, 3);
            frames.Add(new SdcbGif.GifAnimationFrame(rgb, TimeSpan.FromMilliseconds(delay)));
        }

        public void Finish()
        {
            if (frames.Count == 0) return;
            byte[] gif = SdcbGif.GifEncoder.EncodeAnimation(frames, width, height, 3, new SdcbGif.GifEncodeOptions { LoopCount = 0 });
            string dir = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllBytes(file, gif);
        }
    }
}
