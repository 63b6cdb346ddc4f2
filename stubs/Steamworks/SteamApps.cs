// Stand-in for the Steam client API: the game's language.
namespace Steamworks
{
    public static class SteamApps
    {
        public static string GetCurrentGameLanguage()
        {
            return "english";
        }
    }
}
