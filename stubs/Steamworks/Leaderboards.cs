// Stand-in for the Steam client API: leaderboard handles, entries and callback results.
namespace Steamworks
{
    public struct SteamLeaderboard_t
    {
        public ulong m_SteamLeaderboard;
    }

    public struct SteamLeaderboardEntries_t
    {
        public ulong m_SteamLeaderboardEntries;
    }

    public enum ELeaderboardDataRequest
    {
        k_ELeaderboardDataRequestGlobal,
        k_ELeaderboardDataRequestGlobalAroundUser,
        k_ELeaderboardDataRequestFriends
    }

    public struct LeaderboardEntry_t
    {
        public CSteamID m_steamIDUser;
        public int m_nGlobalRank;
        public int m_nScore;
    }

    public struct LeaderboardFindResult_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public byte m_bLeaderboardFound;
    }

    public struct LeaderboardScoreUploaded_t
    {
        public byte m_bSuccess;
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public int m_nScore;
        public int m_nGlobalRankNew;
    }

    public struct LeaderboardScoresDownloaded_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
        public int m_cEntryCount;
    }
}
