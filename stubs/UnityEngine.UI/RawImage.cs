// Stand-in for UnityEngine.UI.RawImage: a UI picture showing a texture.
namespace UnityEngine.UI
{
    public class RawImage : MonoBehaviour
    {
        public Texture texture { get; set; }
    }
}
