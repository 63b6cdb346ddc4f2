// Stand-in for UnityEngine.Random: only named by a using alias, no member is used.
namespace UnityEngine
{
    public static class Random
    {
    }
}
