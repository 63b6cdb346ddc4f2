// Stand-in for UnityEngine.Sprite: an image resource, named after its file.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
    }
}
