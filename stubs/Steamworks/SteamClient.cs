// Stand-in for the Steam client API: the warning message hook.
using System.Text;

namespace Steamworks
{
    public delegate void SteamAPIWarningMessageHook_t(int nSeverity, StringBuilder pchDebugText);

    public static class SteamClient
    {
        private static SteamAPIWarningMessageHook_t warningHook;

        public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t pFunction)
        {
            warningHook = pFunction;
        }
    }
}
