// Stand-in for UnityEngine.Analytics.AnalyticsSessionState: the states of an analytics session.
namespace UnityEngine.Analytics
{
    public enum AnalyticsSessionState
    {
        kSessionStopped,
        kSessionStarted,
        kSessionPaused,
        kSessionResumed
    }
}
