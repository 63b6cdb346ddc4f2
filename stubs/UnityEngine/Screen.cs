// Stand-in for UnityEngine.Screen: the window size, and the pixels a camera without a target renders to.
namespace UnityEngine
{
    public static class Screen
    {
        private static RenderTexture buffer;

        public static int width { get; private set; } = 1920;

        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static Texture Buffer
        {
            get
            {
                if (buffer == null || buffer.width != width || buffer.height != height) buffer = new RenderTexture(width, height, 24);
                return buffer;
            }
        }
    }
}
