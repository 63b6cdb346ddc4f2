// Stand-in for UnityEngine.UI.Image: a UI picture showing a sprite.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }
}
