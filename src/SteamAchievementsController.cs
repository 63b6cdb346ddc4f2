/*
 * Keeps achievements and a fixed list of global statistics in step between the game and Steam user
 * stats; AchievementsStatics holds that list. Update drives the work. Once the platform is
 * initialised it registers Steam callbacks, requests current stats until a request is accepted,
 * and writes nothing until OnUserStatsReceived marks stats valid. After that, whenever an unlock
 * or RegisterStats sets m_bStoreStats, it writes every listed stat and calls StoreStats, trying
 * again the next frame on failure. Received stats copy achievement completion into the game's
 * achievement data and overwrite or create the local global statistics.
 */
using UnityEngine;
using JetBrains.Annotations;
using System.Linq;
using Steamworks;
using NetworkCode;


public static class AchievementsStatics
{
    /// <summary>
    /// Each entry's enum name is the Steam stat name used for both upload and download.
    /// </summary>
    public static StatisticType[] GlobalStatsToSave =
    {
        StatisticType.N_MINUTES_PLAYED,
        StatisticType.N_DAYS_PASSED,
        StatisticType.N_EVENTS_PREVENTED,
        StatisticType.N_EVENTS_PREDICTED,
        StatisticType.N_RESOURCES_PRODUCED,
        StatisticType.N_PIP_DEATHS
    };
}

public class SteamAchievementsController : MonoBehaviour
{
    
    /// <summary>
    /// True once RequestCurrentStats has been accepted; RequestStats clears it so that Update asks
    /// again.
    /// </summary>
    private bool m_bRequestedStats;
    /// <summary>
    /// Set only by a successful OnUserStatsReceived; until then Update returns before any write.
    /// </summary>
    private bool m_bStatsValid;
    /// <summary>
    /// Set by UnlockAchievement and RegisterStats, and cleared only when StoreStats returns true.
    /// </summary>
    private bool m_bStoreStats;
    

    public static bool VERBOSE => HighscoreHandler.VERBOSE;
    #region - debug public -

    /// <summary>
    /// The callback objects are held in fields so their registrations last as long as the
    /// component.
    /// </summary>
    [UsedImplicitly]
    protected Callback<UserStatsReceived_t> m_UserStatsReceived;
    [UsedImplicitly]
    protected Callback<UserStatsStored_t> m_UserStatsStored;
    [UsedImplicitly]
    protected Callback<UserAchievementStored_t> m_UserAchievementStored;

    public void RequestStats()
    {
        m_bRequestedStats = false;
    }


    /// <summary>
    /// Runs its body once. It returns without marking itself done while the platform is
    /// uninitialised, so a call made from SteamPlatform.Initialise, before the flag is set, is
    /// completed later by Update.
    /// </summary>
    public void Initialise()
    {
        if (initialised) return;
        if (!PlatformManager.Initialized) return;
        initialised = true;

        if (VERBOSE) Debug.LogError("[Steam] Initialising Steam Achievements Controller");

        m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
        m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
        m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

        // These need to be reset to get the stats upon an Assembly reload in the Editor.
        m_bRequestedStats = false;
        m_bStatsValid = false;
    }

    private bool initialised;
    
    

    

    void Update()
    {
        if(!PlatformManager.Initialized)
        {
            if (VERBOSE) Debug.LogError("[Steam] Platform not initialised yet");
            return;
        }
        
        // Calling Initialise every frame is harmless; after the first successful run it returns
        // immediately.
        Initialise();

        if (!m_bRequestedStats)
        {
            if (VERBOSE) Debug.LogError("[STEAM] Requesting current stats.");
            // Stays false when the request is not accepted, so the request is retried the next
            // frame.
            m_bRequestedStats = SteamUserStats.RequestCurrentStats();
        }

        if (!m_bStatsValid)
        {
            if (VERBOSE) Debug.LogError("[STEAM] Stats not valid");
            return;
        }
        

        // Write to Steam after an Achievement has been triggered.
        if (m_bStoreStats)
        {
            if (VERBOSE) Debug.LogError("[STEAM] Triggering Stats storing");
            // Values come from the game's statistics handler at Global scope.
            StatisticsHandler statisticsHandler = MonoSingleton<Game>.I.statisticsHandler;
            foreach (StatisticType stat in AchievementsStatics.GlobalStatsToSave)
            {
                // A stat that fails to set is logged and the loop carries on with the rest.
                if (!SteamUserStats.SetStat(stat.ToString(), statisticsHandler.GetValue(StatisticScope.Global, stat)))
                {
                    Debug.LogError($"[STEAM] Could not store stat {stat} with value " + statisticsHandler.GetValue(StatisticScope.Global,stat));
                }
                else
                {
                    Debug.Log($"[STEAM] Stored stat {stat} with value " + statisticsHandler.GetValue(StatisticScope.Global,stat));
                }
                
                
            }
            
            // Every listed stat is set again on each retry, so a retry uploads the current local
            // values, not the ones from the failed attempt.
            bool bSuccess = SteamUserStats.StoreStats();
            m_bStoreStats = !bSuccess;
        }
    }

    public void UnlockAchievement(AchievementData achievementData)
    {
        if (VERBOSE) Debug.Log("[STEAM] Unlocking achievement " + achievementData.Key);
        // This only marks the achievement; it is committed by the StoreStats call Update makes
        // once stats are valid.
        SteamUserStats.SetAchievement(achievementData.Key);
        m_bStoreStats = true;
    }

    public void RegisterStats()
    {
        m_bStoreStats = true;
    }

    public void ResetAllStats()
    {
        // Passing true clears achievements as well as stats on Steam; local statistics and
        // completion flags are left as they are.
        SteamUserStats.ResetAllStats(true);
    }
    


    /// <summary>
    /// Ignored when achievements are disabled in config, when the platform is uninitialised, or
    /// when the callback is for another game id.
    /// </summary>
    void OnUserStatsReceived(UserStatsReceived_t pCallback)
    {
        if (!GConfig.I.EnableAchievements)
            return;

        if (!PlatformManager.Initialized)
        {
            if (VERBOSE) Debug.Log("OnUserStatsReceived: Platform not initialized yet");
            return;
        }

        if (VERBOSE) Debug.Log("Request OnUserStatsReceived for game result  " + pCallback.m_eResult);
        if (!SteamPlatform.IsMyGame(pCallback.m_nGameID))
        {
            if (VERBOSE) Debug.Log($"OnUserStatsReceived: Wrong game ID (received {pCallback.m_nGameID}");
            return;
        }

        if (EResult.k_EResultOK == pCallback.m_eResult)
        {
            if (VERBOSE) Debug.Log("Received stats and achievements from Steam\n");

            m_bStatsValid = true;

            // Evaluate achievements
            foreach (var achievementData in MonoSingleton<Game>.I.achievementsHandler.achievementDatas)
            {
                // Writes Steam's completion state straight into the achievement data's
                // alreadyComplete field.
                if (SteamUserStats.GetAchievement(achievementData.Key, out achievementData.alreadyComplete))
                {
                    if (VERBOSE) Debug.Log($"SteamUserStats.GetAchievement success for Achievement " + achievementData.Key);
                }
                else
                {
                    if (VERBOSE) Debug.LogWarning($"SteamUserStats.GetAchievement failed for Achievement " + achievementData.Key + "\nIs it registered in the Steam Partner site?");
                }
            }
            

            StatisticsHandler statisticsHandler = MonoSingleton<Game>.I.statisticsHandler;
            // Remote stats are only copied when the handler's dictionary exists.
            if (statisticsHandler.statisticsDict != null)
            {
                foreach (StatisticType stat in AchievementsStatics.GlobalStatsToSave)
                {
                    // Stats Steam does not return are skipped. For the others the remote value
                    // wins: an existing local instance is overwritten, and a missing one is
                    // registered with the remote value.
                    if (SteamUserStats.GetStat(stat.ToString(), out int iResult))
                    {
                        var stat_inst = statisticsHandler.GetStatisticInstance(StatisticScope.Global, stat);
                        if (stat_inst == null)
                        {
                            Debug.LogError($"[STEAM] Could not get local stat {stat}. Generating it from remote with {iResult}.");
                            statisticsHandler.Register(stat,iResult,true);
                        }
                        else
                        {
                            stat_inst.SetValue(iResult);
                            Debug.LogWarning($"[STEAM] Updating stat {stat} from remote with value {iResult}");
                        }
                    }
                }
            }
            
        }
        else
        {
            if (VERBOSE) Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
        }
    }

    void OnUserStatsStored(UserStatsStored_t pCallback)
    {
        if (!SteamPlatform.IsMyGame(pCallback.m_nGameID))
            return;

        if (EResult.k_EResultOK == pCallback.m_eResult)
        {
            if (VERBOSE) Debug.Log("StoreStats - success");
        }
        else if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
        {
            if (VERBOSE) Debug.Log("StoreStats - some failed to validate");
            // One or more stats we set broke a constraint. They've been reverted,
            // and we should re-iterate the values now to keep in sync.
            UserStatsReceived_t callback = new UserStatsReceived_t();
            // Builds a fake OK callback carrying this game's id so it passes the IsMyGame check,
            // then reuses OnUserStatsReceived to read back the reverted values.
            callback.m_eResult = EResult.k_EResultOK;
            callback.m_nGameID = (ulong) SteamPlatform.GameId;
            OnUserStatsReceived(callback);
        }
        else
        {
            if (VERBOSE) Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
        }
    }

    void OnAchievementStored(UserAchievementStored_t pCallback)
    {
        if (!SteamPlatform.IsMyGame(pCallback.m_nGameID))
            return;

        // A maximum progress of zero marks a full unlock; any other value is a progress
        // notification.
        if (pCallback.m_nMaxProgress == 0)
        {
            if (VERBOSE) Debug.Log($"Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
        }
        else
        {
            if (VERBOSE) Debug.Log($"Achievement '{pCallback.m_rgchAchievementName}' progress callback, ({pCallback.m_nCurProgress},{pCallback.m_nMaxProgress})");
        }
    }
    #endregion

    
}
