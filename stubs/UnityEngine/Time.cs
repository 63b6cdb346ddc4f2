// Stand-in for UnityEngine.Time: a fixed frame time, advanced by the host's frames.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 1f / 60f;

        public static float time { get; internal set; }

        public static int frameCount { get; internal set; }
    }
}
