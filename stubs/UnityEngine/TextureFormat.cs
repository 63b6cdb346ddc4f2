// Stand-in for UnityEngine.TextureFormat: the pixel layouts in use.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }
}
