// Stand-in for UnityEngine.Camera: an orthographic camera; rendering clears its target to the background colour.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        public RenderTexture targetTexture { get; set; }

        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 1f);

        private Texture Target => targetTexture != null ? targetTexture : Screen.Buffer;

        /// <summary>
        /// Only fills the background; Unity also draws the scene.
        /// </summary>
        public void Render() => Target.Fill(backgroundColor);

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Texture t = Target;
            return new Vector3(position.x / t.width, position.y / t.height, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Texture t = Target;
            float w = t.width, h = t.height;
            var offset = new Vector3((position.x / w - 0.5f) * 2f * orthographicSize * w / h, (position.y / h - 0.5f) * 2f * orthographicSize, position.z);
            return transform.position + offset;
        }
    }
}
