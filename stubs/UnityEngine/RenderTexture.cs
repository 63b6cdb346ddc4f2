// Stand-in for UnityEngine.RenderTexture: a texture a camera renders into.
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            Resize(width, height);
        }

        public static RenderTexture active { get; set; }
    }
}
