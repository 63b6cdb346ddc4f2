// Stand-in for UnityEngine.Canvas: the UI root, drawn through its world camera.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }
}
