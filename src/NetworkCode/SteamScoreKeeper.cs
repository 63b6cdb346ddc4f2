using System.Collections.Generic;
using Steamworks;

namespace NetworkCode
{
    /// <summary>
    /// High scores on the Steam leaderboard. Steam answers through callbacks: the board is found
    /// first, then the pending post and request go out, and downloaded scores wait for
    /// TryRetrieveScores.
    /// </summary>
    public class SteamScoreKeeper : IScoreKeeper
    {
        public const string LEADERBOARD_NAME = "Highscores";

        /// <summary>
        /// Nothing in this class resets it, so once set, every later post and request is dropped.
        /// </summary>
        public bool FoundError { get; set; }

        private SteamLeaderboard_t leaderboard;
        private bool leaderboardFound;
        private HighScore pendingScore;
        private HighscoreFilter pendingFilter;
        private int pendingMaxScores;
        private List<HighScore> downloadedScores;

        /// <summary>
        /// Held in fields so the callbacks stay registered as long as the keeper lives.
        /// </summary>
        private Callback<LeaderboardFindResult_t> m_LeaderboardFound;
        private Callback<LeaderboardScoreUploaded_t> m_ScoreUploaded;
        private Callback<LeaderboardScoresDownloaded_t> m_ScoresDownloaded;

        public SteamScoreKeeper()
        {
            m_LeaderboardFound = Callback<LeaderboardFindResult_t>.Create(OnLeaderboardFound);
            m_ScoreUploaded = Callback<LeaderboardScoreUploaded_t>.Create(OnScoreUploaded);
            m_ScoresDownloaded = Callback<LeaderboardScoresDownloaded_t>.Create(OnScoresDownloaded);
        }

        public void DoPostScore(HighScore highscore)
        {
            if (!SteamIsUp())
                return;
            // Only one score waits: a second post before the board is found replaces the first.
            pendingScore = highscore;
            SendWhenFound();
        }

        public void DoGetScores(HighscoreFilter filter, int maxScoresToShow)
        {
            if (!SteamIsUp())
                return;
            // Cleared so TryRetrieveScores reports false until this request's download arrives.
            downloadedScores = null;
            // A later request before the board is found overwrites both filter and count.
            pendingFilter = filter;
            pendingMaxScores = maxScoresToShow;
            SendWhenFound();
        }

        public bool TryRetrieveScores(HighscoreResult result)
        {
            // Scores stay after retrieval, so repeat calls return the same list.
            if (downloadedScores == null)
                return false;
            result.scores = downloadedScores;
            return true;
        }

        private bool SteamIsUp()
        {
            // A missing platform marks an error, which then blocks every later call too.
            if (!PlatformManager.Initialized)
                FoundError = true;
            return !FoundError;
        }

        private void SendWhenFound()
        {
            // Each call before the board is found asks Steam again; OnLeaderboardFound sends what
            // is pending.
            if (!leaderboardFound)
            {
                SteamUserStats.FindOrCreateLeaderboard(LEADERBOARD_NAME);
                return;
            }

            if (pendingScore != null)
            {
                SteamUserStats.UploadLeaderboardScore(leaderboard, pendingScore.score);
                pendingScore = null;
            }

            if (pendingFilter != null)
            {
                switch (pendingFilter.source)
                {
                    case HighscoreSource.Personal:
                        // Centred on the player: for 10 scores the range is -5 to 4, and for 7 it
                        // is -3 to 3, always that many entries.
                        SteamUserStats.DownloadLeaderboardEntries(leaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser, -(pendingMaxScores / 2), pendingMaxScores - 1 - pendingMaxScores / 2);
                        break;
                    case HighscoreSource.Friends:
                        // Friend and global ranges start at rank 1, so they take the top entries.
                        SteamUserStats.DownloadLeaderboardEntries(leaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends, 1, pendingMaxScores);
                        break;
                    default:
                        SteamUserStats.DownloadLeaderboardEntries(leaderboard, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal, 1, pendingMaxScores);
                        break;
                }
                pendingFilter = null;
            }
        }

        private void OnLeaderboardFound(LeaderboardFindResult_t result)
        {
            // A failed find sets FoundError, so the pending score and request are never sent.
            if (result.m_bLeaderboardFound == 0)
            {
                FoundError = true;
                return;
            }
            leaderboard = result.m_hSteamLeaderboard;
            leaderboardFound = true;
            SendWhenFound();
        }

        private void OnScoreUploaded(LeaderboardScoreUploaded_t result)
        {
            // Only failure is recorded; a success needs no state change.
            if (result.m_bSuccess == 0)
                FoundError = true;
        }

        private void OnScoresDownloaded(LeaderboardScoresDownloaded_t result)
        {
            List<HighScore> scores = new List<HighScore>();
            // Capped by the latest request's count; entries Steam cannot read are skipped, so
            // fewer may come back.
            for (int i = 0; i < result.m_cEntryCount && i < pendingMaxScores; i++)
            {
                if (SteamUserStats.GetDownloadedLeaderboardEntry(result.m_hSteamLeaderboardEntries, i, out LeaderboardEntry_t entry))
                {
                    scores.Add(new HighScore
                    {
                        score = entry.m_nScore,
                        rank = entry.m_nGlobalRank,
                        playerName = SteamFriends.GetFriendPersonaName(entry.m_steamIDUser)
                    });
                }
            }
            downloadedScores = scores;
        }
    }
}
