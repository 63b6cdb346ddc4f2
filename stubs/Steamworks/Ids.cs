// Stand-in for the Steam client API: app, game and user ids.
namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }
    }

    public struct CGameID
    {
        public ulong m_GameID;

        public CGameID(AppId_t nAppID)
        {
            m_GameID = nAppID.m_AppId;
        }

        public static explicit operator ulong(CGameID that)
        {
            return that.m_GameID;
        }
    }

    public struct CSteamID
    {
        public ulong m_SteamID;

        public CSteamID(ulong id)
        {
            m_SteamID = id;
        }
    }
}
