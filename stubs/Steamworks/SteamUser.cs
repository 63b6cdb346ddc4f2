// Stand-in for the Steam client API: the local user.
namespace Steamworks
{
    public static class SteamUser
    {
        private static readonly CSteamID localUser = new CSteamID(76561198000000001UL);

        public static CSteamID GetSteamID()
        {
            return localUser;
        }
    }
}
