using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cat;
using Unity.Services.Analytics;
using Unity.Services.Core;
using Unity.Services.UserReporting;
using Unity.Services.UserReporting.Client;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Wraps the analytics and user-reporting services behind one scene singleton. SetupAnalytics
/// starts a coroutine that waits for the services to initialise, then configures user reporting and
/// subscribes to session changes. Send adds gameplay fields to an event and forwards it, but only
/// when the game config allows it. The opt-in, opt-out and quit methods share collectionIsEnabled,
/// so data collection is started or stopped at most once per change of state.
/// </summary>
public class AnalyticsHelper : MonoSingleton<AnalyticsHelper>
{
    public const bool ENABLE_OPT_IN = true;
    /// <summary>
    /// True only between a StartDataCollection call and the next StopDataCollection call made
    /// through this class.
    /// </summary>
    private bool collectionIsEnabled;

    public bool SetupAnalytics()
    {
        StartCoroutine(SetupAnalyticsCO());
        // Returns before initialisation has finished, so callers cannot use the result to tell
        // whether the services are ready.
        return true;
    }

    private IEnumerator SetupAnalyticsCO()
    {
        Task t = UnityServices.InitializeAsync();
        // Polls the task once per frame, so initialisation does not block the main thread.
        while (!t.IsCompleted)
            yield return null;

        // On a failed or cancelled initialisation, user reporting stays unconfigured and no
        // session handler is added.
        if (t.IsCompletedSuccessfully)
        {
            UserReportingService.Instance.Configure(new UserReportingClientConfiguration(1, 1, 5, 1,
                        MetricsGatheringMode.Disabled), null);
            
            AnalyticsSessionInfo.sessionStateChanged += OnSessionStateChanged;
        }
    }

    void OnSessionStateChanged(AnalyticsSessionState sessionState, long sessionId, long sessionElapsedTime, bool sessionChanged)
    {
        Cat.Debug.Log($"Call    {AnalyticsSessionInfo.userId} {sessionState} {sessionId} {sessionElapsedTime} {sessionChanged}");
    }

    public static void Send(string customEventName, Dictionary<string, object> dictionary, bool addGameplayData = true)
    {
        if (!GConfig.I.sendAnalytics)
            return;

        // Adds the fields to the caller's own dictionary. Dictionary.Add throws if a key is
        // already present, so the dictionary must not already hold turn, difficulty, mastery or
        // uniqueVersion.
        if (addGameplayData)
        {
            dictionary.Add("turn", Game.CurrentTurn);
            dictionary.Add("difficulty", (int)Game.I.difficultyHandler.GetCurrentDifficultyChoice());
            dictionary.Add("mastery", Game.I.difficultyHandler.CurrentMasteryLevel());
            dictionary.Add("uniqueVersion", VersionChecker.GameUniqueVersion);
        }
        AnalyticsService.Instance.CustomData(customEventName, dictionary);
    }

    public void OnQuit()
    {
        // For some reason, this collector has to be turned off, 

        if (collectionIsEnabled)
        {
            AnalyticsService.Instance.StopDataCollection();
            collectionIsEnabled = false;
        }
    }

    public void AnalyticsOptIn()
    {
        // The preference is saved even when collection is already running.
        OConfig.Instance.analyticsOptedIn = true;
        if (!collectionIsEnabled)
        {
            AnalyticsService.Instance.StartDataCollection();
            collectionIsEnabled = true;
        }
    }

    public void AnalyticsOptOut()
    {
        // Collection is stopped before the preference is cleared, the reverse of the order used in
        // AnalyticsOptIn.
        if (collectionIsEnabled)
        {
            AnalyticsService.Instance.StopDataCollection();
            collectionIsEnabled = false;
        }
        OConfig.Instance.analyticsOptedIn = false;
    }
}
