// Stand-in for UnityEngine.FullScreenMode: the window modes.
namespace UnityEngine
{
    public enum FullScreenMode
    {
        ExclusiveFullScreen = 0,
        FullScreenWindow = 1
    }
}
