// Stand-in for the Steam client API: stats, achievements and leaderboards, kept in memory.
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public static class SteamUserStats
    {
        private static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
        private static readonly HashSet<string> achieved = new HashSet<string>();
        private static readonly List<string> unlockedSinceStore = new List<string>();
        private static readonly List<(string name, Dictionary<ulong, int> scores)> boards = new List<(string, Dictionary<ulong, int>)>();
        private static readonly List<LeaderboardEntry_t[]> downloads = new List<LeaderboardEntry_t[]>();

        // Host/test: the result of the next StoreStats; back to OK after one use.
        public static EResult NextStoreResult = EResult.k_EResultOK;

        public static bool RequestCurrentStats()
        {
            SteamAPI.Queue(new UserStatsReceived_t { m_nGameID = SteamAPI.GameId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        public static bool SetStat(string pchName, int nData)
        {
            stats[pchName] = nData;
            return true;
        }

        public static bool GetStat(string pchName, out int pData)
        {
            stats.TryGetValue(pchName, out pData);
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            if (achieved.Add(pchName))
                unlockedSinceStore.Add(pchName);
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achieved.Contains(pchName);
            return true;
        }

        public static bool StoreStats()
        {
            EResult result = NextStoreResult;
            NextStoreResult = EResult.k_EResultOK;
            SteamAPI.Queue(new UserStatsStored_t { m_nGameID = SteamAPI.GameId, m_eResult = result });
            if (result != EResult.k_EResultOK)
                return true;
            foreach (string name in unlockedSinceStore)
                SteamAPI.Queue(new UserAchievementStored_t { m_nGameID = SteamAPI.GameId, m_rgchAchievementName = name });
            unlockedSinceStore.Clear();
            return true;
        }

        public static bool ResetAllStats(bool bAchievementsToo)
        {
            stats.Clear();
            if (bAchievementsToo)
            {
                achieved.Clear();
                unlockedSinceStore.Clear();
            }
            return true;
        }

        public static void FindOrCreateLeaderboard(string pchLeaderboardName)
        {
            SteamAPI.Queue(new LeaderboardFindResult_t { m_hSteamLeaderboard = BoardOf(pchLeaderboardName), m_bLeaderboardFound = 1 });
        }

        public static void UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, int nScore)
        {
            var result = new LeaderboardScoreUploaded_t { m_hSteamLeaderboard = hSteamLeaderboard, m_nScore = nScore };
            Dictionary<ulong, int> scores = ScoresOf(hSteamLeaderboard);
            if (scores != null)
            {
                ulong user = SteamUser.GetSteamID().m_SteamID;
                if (!scores.TryGetValue(user, out int best) || nScore > best)
                    scores[user] = nScore;
                result.m_bSuccess = 1;
                result.m_nGlobalRankNew = Ranked(scores).First(e => e.m_steamIDUser.m_SteamID == user).m_nGlobalRank;
            }
            SteamAPI.Queue(result);
        }

        public static void DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
        {
            Dictionary<ulong, int> scores = ScoresOf(hSteamLeaderboard);
            LeaderboardEntry_t[] ranked = scores == null ? new LeaderboardEntry_t[0] : Ranked(scores);
            ulong user = SteamUser.GetSteamID().m_SteamID;
            int userRank = ranked.Where(e => e.m_steamIDUser.m_SteamID == user).Select(e => e.m_nGlobalRank).FirstOrDefault();
            LeaderboardEntry_t[] entries;
            if (eLeaderboardDataRequest == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal)
                entries = ranked.Where(e => e.m_nGlobalRank >= nRangeStart && e.m_nGlobalRank <= nRangeEnd).ToArray();
            else if (eLeaderboardDataRequest == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser && userRank > 0)
                entries = ranked.Where(e => e.m_nGlobalRank >= userRank + nRangeStart && e.m_nGlobalRank <= userRank + nRangeEnd).ToArray();
            else
                entries = ranked.Where(e => e.m_nGlobalRank == userRank).ToArray();
            downloads.Add(entries);
            SteamAPI.Queue(new LeaderboardScoresDownloaded_t
            {
                m_hSteamLeaderboard = hSteamLeaderboard,
                m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t { m_SteamLeaderboardEntries = (ulong)downloads.Count },
                m_cEntryCount = entries.Length
            });
        }

        public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry)
        {
            ulong handle = hSteamLeaderboardEntries.m_SteamLeaderboardEntries;
            LeaderboardEntry_t[] entries = handle > 0 && handle <= (ulong)downloads.Count ? downloads[(int)handle - 1] : new LeaderboardEntry_t[0];
            bool inRange = index >= 0 && index < entries.Length;
            pLeaderboardEntry = inRange ? entries[index] : default;
            return inRange;
        }

        // Host/test: puts a player's score on a board (made if missing).
        public static void AddLeaderboardEntry(string board, ulong steamId, int score)
        {
            ScoresOf(BoardOf(board))[steamId] = score;
        }

        private static SteamLeaderboard_t BoardOf(string name)
        {
            int index = boards.FindIndex(b => b.name == name);
            if (index < 0)
            {
                boards.Add((name, new Dictionary<ulong, int>()));
                index = boards.Count - 1;
            }
            return new SteamLeaderboard_t { m_SteamLeaderboard = (ulong)index + 1 };
        }

        private static Dictionary<ulong, int> ScoresOf(SteamLeaderboard_t board)
        {
            ulong handle = board.m_SteamLeaderboard;
            return handle > 0 && handle <= (ulong)boards.Count ? boards[(int)handle - 1].scores : null;
        }

        // Best score first; equal scores keep the order they were first posted in.
        private static LeaderboardEntry_t[] Ranked(Dictionary<ulong, int> scores)
        {
            return scores.OrderByDescending(s => s.Value)
                .Select((s, i) => new LeaderboardEntry_t { m_steamIDUser = new CSteamID(s.Key), m_nGlobalRank = i + 1, m_nScore = s.Value })
                .ToArray();
        }
    }
}
