// Stand-in for the Steam client API: persona name, avatar and rich presence.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public static class SteamFriends
    {
        private const uint AvatarSize = 32;
        private static readonly Dictionary<string, string> richPresence = new Dictionary<string, string>();
        private static int avatar;

        public static string GetPersonaName()
        {
            return Environment.UserName;
        }

        public static string GetFriendPersonaName(CSteamID steamIDFriend)
        {
            return steamIDFriend.m_SteamID == SteamUser.GetSteamID().m_SteamID ? GetPersonaName() : $"Player {steamIDFriend.m_SteamID}";
        }

        public static int GetSmallFriendAvatar(CSteamID steamIDFriend)
        {
            if (avatar == 0)
            {
                byte[] grey = Enumerable.Repeat(new byte[] { 128, 128, 128, 255 }, (int)(AvatarSize * AvatarSize)).SelectMany(p => p).ToArray();
                avatar = SteamUtils.AddImage(AvatarSize, AvatarSize, grey);
            }
            return avatar;
        }

        public static bool SetRichPresence(string pchKey, string pchValue)
        {
            richPresence[pchKey] = pchValue ?? "";
            return true;
        }

        public static string GetFriendRichPresence(CSteamID steamIDFriend, string pchKey)
        {
            if (steamIDFriend.m_SteamID != SteamUser.GetSteamID().m_SteamID)
                return "";
            return richPresence.TryGetValue(pchKey, out string value) ? value : "";
        }
    }
}
