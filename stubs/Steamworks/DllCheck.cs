// Stand-in for the Steam client API: the check that the native binaries match.
namespace Steamworks
{
    public static class DllCheck
    {
        public static bool Test()
        {
            return true;
        }
    }
}
