// Stand-in for UnityEngine.Space: the frame a rotation is given in.
namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }
}
